using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// An attack action (".att" data) played between a caster and a target: its components,
    /// copied from the loaded data, start together and run until each has finished.
    /// </summary>
    public class UEAttackAction
    {
        List<UEAttackActionComponent> mLstComponent = new List<UEAttackActionComponent>();
        bool mDataLoaded;

        public UEAttackAction(UEAttackActionParam param)
        {
            Param = param;
        }

        public UEAttackActionParam Param { get; private set; }

        public UEEntity GetEmitterEntity()
        {
            return BelraVexRoot.Scene != null ? BelraVexRoot.Scene.GetEntity(Param.CastEntityID) : null;
        }

        public UEEntity GetTargetEntity()
        {
            return BelraVexRoot.Scene != null ? BelraVexRoot.Scene.GetEntity(Param.TargetEntityID) : null;
        }

        /// <summary>
        /// Reads the components from the ".att" asset.
        /// </summary>
        internal bool LoadDataFromBytes(string name, UnityEngine.Object obj)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The data asset has arrived: its components are copied into this action and started.
        /// Missing data leaves the action empty (logged).
        /// </summary>
        internal void OnLoadData(string name, object obj)
        {
            UEAttackAction data = obj as UEAttackAction;
            if (data == null)
            {
                UELogMan.LogError("attack action data missing: " + name, LoggerFile.LF_DEFAULT);
                return;
            }
            mDataLoaded = true;
            for (int i = 0; i < data.mLstComponent.Count; i++)
            {
                UEAttackActionComponent comp = CreateComponent(data.mLstComponent[i].Type);
                if (comp == null || !comp.CloneData(data.mLstComponent[i]))
                {
                    continue;
                }
                comp.AttackAction = this;
                mLstComponent.Add(comp);
            }
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                mLstComponent[i].BeginAction();
            }
        }

        static UEAttackActionComponent CreateComponent(UEAttackActionType type)
        {
            switch (type)
            {
                case UEAttackActionType.HitEffect: return new UEAttackHitComponent();
                case UEAttackActionType.FlyEffect: return new UEAttackFlyComponent();
                case UEAttackActionType.FlyBackEffect: return new UEAttackFlyBackComponent();
            }
            return null;
        }

        internal void Update()
        {
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                if (mLstComponent[i].Enable)
                {
                    mLstComponent[i].CheckTrigger();
                    mLstComponent[i].Update();
                }
            }
        }

        /// <summary>
        /// Stops the components and gives the data asset back.
        /// </summary>
        internal void OnDestroy()
        {
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                mLstComponent[i].OnDestroy();
            }
            mLstComponent.Clear();
            if (BelraVexRoot.ResMgr != null && !string.IsNullOrEmpty(Param.AttName))
            {
                if (mDataLoaded)
                {
                    BelraVexRoot.ResMgr.ReleaseAsset(Param.AttName);
                }
                else
                {
                    BelraVexRoot.ResMgr.ReleaseAssetCallback(Param.AttName, OnLoadData);
                }
            }
        }
    }
}
