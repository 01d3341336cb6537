/*
 * Gives a World entity an AudioSource on its GameObject and plays a clip through it; AudioAwake
 * must set transform before Awake looks up or adds the source. A non-looping clip schedules
 * self-removal after its length, destroying the GameObject and disposing the entity.
 */
using System;
using UnityEngine;


namespace ET
{
    [ObjectSystem]
    public class AudioAwake : AwakeSystem<AudioComponent>
    {
        public override void Awake(AudioComponent self)
        {
            self.transform = self.GetParent<World>().GameObject.transform;

            self.Awake();
        }
    }
    public class AudioComponent : Entity
	{
		public Transform transform;
		private AudioSource source;
		public void Awake()
		{
			source = this.transform.gameObject.GetComponent<AudioSource>();
			if (source == null)
			{
				source = this.transform.gameObject.AddComponent<AudioSource>();
			}
		}

		public void SetClip(AudioClip clip,bool loop,float pitch =1 ,float volume=1)
		{
			source.loop = loop;
			source.clip = clip;
			source.pitch = pitch;
			source.volume = volume;
			source.Play();
			if (!loop)
            {
                // Clip length in seconds becomes milliseconds, so a 2.5 s clip waits 2500 before
                // removal.
                Remove((int)(clip.length*1000)).Coroutine();
            }
		}

		public async ETVoid Remove(int time)
        {
			await TimerComponent.Instance.WaitAsync(time);
			UnityEngine.Object.Destroy(this.transform.gameObject);
			if (this != null)
				Dispose();
		}
	}
}
