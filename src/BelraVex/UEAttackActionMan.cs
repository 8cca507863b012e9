using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// The attack actions playing in the scene, by the hash code AddAttackAction's caller keeps.
    /// </summary>
    public class UEAttackActionMan
    {
        Dictionary<int, UEAttackAction> mDicAction = new Dictionary<int, UEAttackAction>();

        /// <summary>
        /// Starts an attack action: its data (AttName) loads through the resource manager and
        /// its components start when it has arrived.
        /// </summary>
        public UEAttackAction AddAttackAction(UEAttackActionParam param)
        {
            UEAttackAction action = new UEAttackAction(param);
            mDicAction[action.GetHashCode()] = action;
            if (!string.IsNullOrEmpty(param.AttName))
            {
                BelraVexRoot.ResMgr.GetAsset(param.AttName, action.OnLoadData, param.Priority, param.StayType, LOAD_ASYNC.ASYNC);
            }
            return action;
        }

        /// <summary>
        /// Loads an attack action's data ahead of use.
        /// </summary>
        public void PreLoad(UEAttackActionParam param)
        {
            if (param == null || string.IsNullOrEmpty(param.AttName))
            {
                return;
            }
            BelraVexRoot.ResMgrImp.PreloadAsset(param.AttName, null, param.Priority, param.StayType);
        }

        public void RemoveAttackAction(int guid)
        {
            UEAttackAction action;
            if (mDicAction.TryGetValue(guid, out action))
            {
                action.OnDestroy();
                mDicAction.Remove(guid);
            }
        }

        internal void Update()
        {
            if (mDicAction.Count == 0)
            {
                return;
            }
            List<UEAttackAction> actions = new List<UEAttackAction>(mDicAction.Values);
            for (int i = 0; i < actions.Count; i++)
            {
                actions[i].Update();
            }
        }
    }
}
