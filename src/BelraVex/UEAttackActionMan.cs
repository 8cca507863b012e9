using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// The attack actions playing in the scene, by the hash code AddAttackAction's caller keeps.
    /// </summary>
    public class UEAttackActionMan
    {
        Dictionary<int, UEAttackAction> mDicAction = new Dictionary<int, UEAttackAction>();

        public UEAttackAction AddAttackAction(UEAttackActionParam param)
        {
            throw new System.NotImplementedException();
        }

        public void PreLoad(UEAttackActionParam param)
        {
            throw new System.NotImplementedException();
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
            foreach (UEAttackAction action in mDicAction.Values)
            {
                action.Update();
            }
        }
    }
}
