/*
 * An empty class with no fields, methods or state.
 */
namespace ET
{
	public class CoroutineLock
	{
	}
}
