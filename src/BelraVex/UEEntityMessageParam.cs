/*
 * Message payload with load type, path, hanger name and load result flags.
 */
using System.Runtime.CompilerServices;

namespace BelraVex
{
    public struct UEEntityMessageParam
    {
        public UEMODEL_TYPE LoadType;
        public string Path;
        public bool IsAllLoaded;
        public string HangerName;
        public bool LoadSuccess;
        /// <summary>
        /// new UEEntityMessageParam() without arguments gives the zeroed struct, not this
        /// constructor, so HangerName is then null rather than empty.
        /// </summary>
        public UEEntityMessageParam(UEMODEL_TYPE type = UEMODEL_TYPE.NONE)
        {
            this.LoadType = type;
            this.Path = null;
            this.IsAllLoaded = false;
            this.HangerName = string.Empty;
            this.LoadSuccess = false;
        }
    }
}
