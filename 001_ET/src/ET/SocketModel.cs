using LitJson;

/// <summary>
/// One message on the wire: type is a MsgType, command a LoginCmd or GameCmd ordinal, code 200 for
/// success or 400 for an error whose payload is a string, and message the payload as JSON text.
/// </summary>
public class SocketModel
{
    public byte type;
    public int command;
    public int code;
    public string message;

    public SocketModel()
    {
    }

    /// <summary>
    /// The payload is encoded to JSON text here, so a locally built model decodes like a received one.
    /// </summary>
    public SocketModel(byte type, int command, int code, object payload)
    {
        this.type = type;
        this.command = command;
        this.code = code;
        // Without validation LitJson also writes a bare string, number, bool or null.
        JsonWriter writer = new JsonWriter { Validate = false };
        JsonMapper.ToJson(payload, writer);
        message = writer.ToString();
    }

    /// <summary>
    /// LitJson only reads an object or an array at the top, so the payload is read as a member.
    /// </summary>
    public T Get<T>()
    {
        return JsonMapper.ToObject<Payload<T>>("{\"value\":" + message + "}").value;
    }

    private class Payload<T>
    {
        public T value;
    }
}
