/*
 * On awake, points the visitor component at its parent Player's GameObject transform, then
 * initializes it with the received visitor data.
 */
namespace ET
{
	[ObjectSystem]
	public class GameWorldVisitorComponentAwack:AwakeSystem<GameWorldVisitorComponent, ClientProtocol.UserVisitor>
	{
		public override void Awake(GameWorldVisitorComponent self, ClientProtocol.UserVisitor data)
		{
			var player = self.GetParent<Player>();
			// 角色挂点
			self.transform = player.GameObject.transform;
			//初始化角色数据对象
			self.Awake<ClientProtocol.UserVisitor>(data);
		}
	}
}
