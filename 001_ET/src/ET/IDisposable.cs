/*
 * Inside namespace ET, the simple name IDisposable resolves to this interface rather than to
 * System.IDisposable.
 */
namespace ET
{
	public interface IDisposable
	{
		void Dispose();
	}

	public interface ISupportInitialize
	{
		void BeginInit();
		void EndInit();
	}
}
