using System;

namespace BelraVex
{
    /// <summary>
    /// A request to load one asset from a loaded bundle (UEAssetLoadingMan).
    /// </summary>
    public class UEAssetLoadParam
    {
        public string Name;
        public UEBundle Bundle;
        public UEAssetMan AssetMan;
        public Action<string, object> CallAction;
        public LOADPRIORITY Priority = LOADPRIORITY.NORMAL;
        public ASSET_STAY_TYPE StayType = ASSET_STAY_TYPE.USE_LIFE;
        public LOAD_ASYNC AsyncType = LOAD_ASYNC.ASYNC;
    }
}
