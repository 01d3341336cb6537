/*
 * Binds UnlockBuildingComponent_01 through _13 to the ET framework's lifecycle. Each
 * [ObjectSystem] AwakeSystem forwards the Action<BaseUnlockBuilding> given at creation to that
 * component's own Awake, and each UpdateSystem forwards the framework's per-frame call to the
 * component's Update. Every method here only delegates, so the setup and per-frame logic live in
 * the component classes. Components 04, 05, 09 and 11 have only an Awake system, so nothing in
 * this file drives an Update for them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// The [ObjectSystem] attribute is what lets the framework find this class; without it,
    /// component 01 would not receive the callback through Awake.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_01 : AwakeSystem<UnlockBuildingComponent_01, Action<BaseUnlockBuilding>>
    {
        /// <summary>
        /// The callback is passed on unchanged, so a null argument reaches the component as null.
        /// </summary>
        public override void Awake(UnlockBuildingComponent_01 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    /// <summary>
    /// Called by the framework once per frame for each live UnlockBuildingComponent_01.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingUpdate_01 : UpdateSystem<UnlockBuildingComponent_01>
    {
        public override void Update(UnlockBuildingComponent_01 self)
        {
            self.Update();
        }
    }


    /// <summary>
    /// Same pair as for 01: Awake forwards the callback, and Update forwards each frame.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_02 : AwakeSystem<UnlockBuildingComponent_02, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_02 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    [ObjectSystem]
    public class UnlockBuildingUpdate_02 : UpdateSystem<UnlockBuildingComponent_02>
    {
        public override void Update(UnlockBuildingComponent_02 self)
        {
            self.Update();
        }
    }


    [ObjectSystem]
    public class UnlockBuildingAwake_03 : AwakeSystem<UnlockBuildingComponent_03, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_03 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    [ObjectSystem]
    public class UnlockBuildingUpdate_03 : UpdateSystem<UnlockBuildingComponent_03>
    {
        public override void Update(UnlockBuildingComponent_03 self)
        {
            self.Update();
        }
    }


    /// <summary>
    /// Component 04 has an Awake system only, so its instances get no per-frame call from this
    /// file.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_04 : AwakeSystem<UnlockBuildingComponent_04, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_04 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }


    /// <summary>
    /// Component 05 is likewise Awake-only.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_05 : AwakeSystem<UnlockBuildingComponent_05, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_05 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }


    /// <summary>
    /// Component 06 gets both the Awake and the Update forwarding.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_06 : AwakeSystem<UnlockBuildingComponent_06, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_06 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    [ObjectSystem]
    public class UnlockBuildingUpdate_06 : UpdateSystem<UnlockBuildingComponent_06>
    {
        public override void Update(UnlockBuildingComponent_06 self)
        {
            self.Update();
        }
    }


    [ObjectSystem]
    public class UnlockBuildingAwake_07 : AwakeSystem<UnlockBuildingComponent_07, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_07 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    [ObjectSystem]
    public class UnlockBuildingUpdate_07 : UpdateSystem<UnlockBuildingComponent_07>
    {
        public override void Update(UnlockBuildingComponent_07 self)
        {
            self.Update();
        }
    }


    [ObjectSystem]
    public class UnlockBuildingAwake_08 : AwakeSystem<UnlockBuildingComponent_08, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_08 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    [ObjectSystem]
    public class UnlockBuildingUpdate_08 : UpdateSystem<UnlockBuildingComponent_08>
    {
        public override void Update(UnlockBuildingComponent_08 self)
        {
            self.Update();
        }
    }


    /// <summary>
    /// Component 09 is Awake-only as well.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_09 : AwakeSystem<UnlockBuildingComponent_09, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_09 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }


    [ObjectSystem]
    public class UnlockBuildingAwake_10 : AwakeSystem<UnlockBuildingComponent_10, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_10 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    [ObjectSystem]
    public class UnlockBuildingUpdate_10 : UpdateSystem<UnlockBuildingComponent_10>
    {
        public override void Update(UnlockBuildingComponent_10 self)
        {
            self.Update();
        }
    }


    /// <summary>
    /// Component 11 is Awake-only, like 04, 05 and 09.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_11 : AwakeSystem<UnlockBuildingComponent_11, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_11 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }


    /// <summary>
    /// Component 12 gets both systems again.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingAwake_12 : AwakeSystem<UnlockBuildingComponent_12, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_12 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    [ObjectSystem]
    public class UnlockBuildingUpdate_12 : UpdateSystem<UnlockBuildingComponent_12>
    {
        public override void Update(UnlockBuildingComponent_12 self)
        {
            self.Update();
        }
    }


    [ObjectSystem]
    public class UnlockBuildingAwake_13 : AwakeSystem<UnlockBuildingComponent_13, Action<BaseUnlockBuilding>>
    {
        public override void Awake(UnlockBuildingComponent_13 self, Action<BaseUnlockBuilding> callback)
        {
            self.Awake(callback);
        }
    }

    /// <summary>
    /// Component 13 has the last pair of systems in the file; its Update is driven each frame like
    /// the others that have an UpdateSystem.
    /// </summary>
    [ObjectSystem]
    public class UnlockBuildingUpdate_13 : UpdateSystem<UnlockBuildingComponent_13>
    {
        public override void Update(UnlockBuildingComponent_13 self)
        {
            self.Update();
        }
    }
}
