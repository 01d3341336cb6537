namespace ET
{
    /// <summary>
    /// The machine a GStateBase belongs to; nothing drives states yet.
    /// </summary>
    public class GStateMachine
    {
    }
}
