using System;

namespace BelraVex
{
    /// <summary>
    /// Pre-loads a model (".mod") and the resources it names, then calls OnFinishedCallBack.
    /// </summary>
    public class UEModelData
    {
        string mName;

        public LOADPRIORITY LoadPriority = LOADPRIORITY.NORMAL;
        public ASSET_STAY_TYPE StayType = ASSET_STAY_TYPE.USE_LIFE;
        public Action OnFinishedCallBack;

        public bool LoadModel(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            mName = name;
            return BelraVexRoot.ResMgr.GetAsset(name, OnLoaded, LoadPriority, StayType, LOAD_ASYNC.ASYNC);
        }

        void OnLoaded(string name, object obj)
        {
            if (OnFinishedCallBack != null)
            {
                OnFinishedCallBack();
            }
        }

        /// <summary>
        /// Gives the model back and drops a pending callback.
        /// </summary>
        public void Release()
        {
            if (!string.IsNullOrEmpty(mName))
            {
                BelraVexRoot.ResMgr.ReleaseAssetCallback(mName, OnLoaded);
                BelraVexRoot.ResMgr.ReleaseAsset(mName);
                mName = null;
            }
        }
    }
}
