/*
 * Requires a readable and writable int Id on each config type.
 */
namespace ET
{
	public interface IConfig
	{
		int Id { get; set; }
	}
}
