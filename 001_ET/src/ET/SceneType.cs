/*
 * Scene kinds in two ranges, 0 to 6 and 30 to 33, with values 7 to 29 left unused.
 */
namespace ET
{
	public enum SceneType
	{
		Process = 0,
		Manager = 1,
		Realm = 2,
		Gate = 3,
		Http = 4,
		Location = 5,
		Map = 6,

		Client = 30,
		Zone = 31,
		Login = 32,
		Robot = 33,
	}
}
