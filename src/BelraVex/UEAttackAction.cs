using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// An attack action (".att" data): its components played between a caster and a target.
    /// </summary>
    public class UEAttackAction
    {
        List<UEAttackActionComponent> mLstComponent = new List<UEAttackActionComponent>();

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

        internal void OnDestroy()
        {
            for (int i = 0; i < mLstComponent.Count; i++)
            {
                mLstComponent[i].OnDestroy();
            }
            mLstComponent.Clear();
        }
    }
}
