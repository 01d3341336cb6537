// Stand-in for the DragonBones Unity runtime (as modified for this game: UnityArmatureComponent.anim, SetFlipX): armatures hold the animation state the code sets and reads; nothing is drawn.
using UnityEngine;

namespace DragonBones
{
    // The exported data asset (*_Data.asset).
    public class UnityDragonBonesData : ScriptableObject
    {
    }

    public class ArmatureData
    {
        public string name;
    }

    public class DragonBonesData
    {
        public string name;
        public ArmatureData stage;
    }

    public class AnimationData
    {
        public uint playTimes;
    }

    public class AnimationState
    {
        public string name;
        // The length of one run of the clip: clips are not loaded here, so each lasts one second.
        public float totalTime = 1;
    }

    public class Animation
    {
        public float timeScale = 1;
        AnimationState state;
        int times;
        float start;
        bool stopped = true;

        public string lastAnimationName => state?.name;

        // playTimes 0 or below (the data's default) loops; otherwise it plays that many runs of the clip.
        public bool isPlaying => !stopped && (times <= 0 || (Time.time - start) * timeScale < times * state.totalTime);

        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            state = new AnimationState { name = animationName ?? state?.name };
            times = playTimes;
            start = Time.time;
            stopped = false;
            return state;
        }

        public void Stop(string animationName = null)
        {
            stopped = true;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public bool flipX;

        public Animation anim { get; } = new Animation();

        public void SetFlipX(bool flip)
        {
            flipX = flip;
        }
    }

    public class UnityFactory
    {
        public static UnityFactory factory { get; } = new UnityFactory();

        // The data is named after the data asset (an asset that is not one gets an empty name).
        public DragonBonesData LoadData(UnityDragonBonesData data)
        {
            string name = data != null ? data.name : "";
            return new DragonBonesData { name = name, stage = new ArmatureData { name = name } };
        }

        public UnityArmatureComponent BuildArmatureComponent(string armatureName, string dragonBonesName = "", string skinName = "", string textureAtlasName = "", GameObject gameObject = null, bool isUGUI = false)
        {
            return (gameObject ?? new GameObject(armatureName)).AddComponent<UnityArmatureComponent>();
        }
    }
}
