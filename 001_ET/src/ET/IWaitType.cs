/*
 * Requires a readable and writable int Error property.
 */
namespace ET
{
    public interface IWaitType
    {
        int Error { get; set; }
    }
}
