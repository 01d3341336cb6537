/*
 * Spawns one sound object per clip: each call instantiates MusicPrefab under the bottom UI layer
 * and wraps it in a World child of Game.Scene. The World is created before AudioComponent so
 * AudioAwake can read its GameObject. Looping music is removed through RemoveBGMAction, and
 * effects remove themselves when the clip ends.
 */
using System;
using UnityEngine;

namespace ET
{
    public class MusicManager : SingleInstance<MusicManager>
    {
        public bool isPlayAcoustice = true;

        public Action RemoveBGMAction;
        public void PlayMusic(AudioClip clip)
        {
            GameObject go = EX.CreatePrefab(Game.Scene, BundleType.MusicPrefab);
            go.transform.SetParent(UIEventComponent.Instance.UILayers[UILayer.BOTTOM], false);
            
            var a= Game.Scene.AddChild<World,GameObject>(go).AddComponent<AudioComponent>();
            a.SetClip(clip, true);
            // Holds only the latest looping track; a second PlayMusic overwrites it, so the
            // earlier track can no longer be removed through this action.
            RemoveBGMAction = () =>
            {
                UnityEngine.Object.Destroy(a.transform.gameObject);
                a?.Dispose();
            };
        }

        public void PlayEffect(AudioClip clip, float pitch = 1,float volume=1)
        {
            // Setting isPlayAcoustice to false mutes effects only; PlayMusic never checks it.
            if (!isPlayAcoustice)
                return;
            GameObject go = EX.CreatePrefab(Game.Scene, BundleType.MusicPrefab);
            go.transform.SetParent(UIEventComponent.Instance.UILayers[UILayer.BOTTOM], false);

            var a = Game.Scene.AddChild<World, GameObject>(go).AddComponent<AudioComponent>();
            a.SetClip(clip, false, pitch, volume);
        }
    }
}
