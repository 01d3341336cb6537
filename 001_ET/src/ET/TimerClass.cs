using System.Runtime.CompilerServices;
using Cysharp.Text;

namespace ET
{
    /// <summary>
    /// None is the default value, so an uninitialised timer class reads as None.
    /// </summary>
    public enum TimerClass
    {
        None,
        OnceWaitTimer,
        OnceTimer,
        RepeatedTimer,
    }
}
