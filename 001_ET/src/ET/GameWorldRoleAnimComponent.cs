using DragonBones;

namespace ET
{
    [ObjectSystem]
    public class GameWorldRoleAnimComponentAwake : AwakeSystem<GameWorldRoleAnimComponent>
    {
        public override void Awake(GameWorldRoleAnimComponent self)
        {
            // The armature sits under role/Anim (visitors get theirs put there), which is what hides off screen.
            self.armature = self.GetParent<Player>().GameObject.transform.Find("role/Anim").gameObject.GetComponentInChildren<UnityArmatureComponent>(true);
        }
    }

    /// <summary>
    /// The DragonBones armature of a map role.
    /// </summary>
    public class GameWorldRoleAnimComponent : Entity
    {
        public enum Angle
        {
            LEFT,
            RIGHT,
        }

        public UnityArmatureComponent armature;

        /// <summary>
        /// Loops the named animation; the one already playing is not restarted.
        /// </summary>
        public void PlayAnim(string name)
        {
            if (armature.anim.lastAnimationName != name)
            {
                armature.anim.Play(name);
            }
        }

        public void SetAnimSpeed(float speed)
        {
            armature.anim.timeScale = speed;
        }

        /// <summary>
        /// RIGHT shows the art as drawn, LEFT mirrors it.
        /// </summary>
        public void SetAngle(Angle angle)
        {
            armature.SetFlipX(angle == Angle.LEFT);
        }
    }
}
