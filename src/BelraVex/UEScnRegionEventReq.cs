namespace BelraVex
{
    /// <summary>
    /// What a player must meet for a region's events to fire (UEScnDataRegion.EventRequire).
    /// </summary>
    public class UEScnRegionEventReq
    {
        public bool Load(UEBinaryFile fs, uint version)
        {
            throw new System.NotImplementedException();
        }

        public bool Save(UEBinaryFile fs)
        {
            throw new System.NotImplementedException();
        }

        public void CloneData(UEScnRegionEventReq req)
        {
            throw new System.NotImplementedException();
        }
    }
}
