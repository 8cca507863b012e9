namespace GNET
{
    /// <summary>
    /// Protocol ids of the mail and marriage protocols, named after their classes.
    /// </summary>
    public enum ProtocalType
    {
        AnnounceNewMail = 401,
        GetMailList_Re = 403,
        GetMail_Re = 405,
        GetMailAttach_Re = 407,
        DeleteMail_Re = 409,
        PlayerSendMail_Re = 413,
        GetAllMailAttach_Re = 425,
        BlockPlayerMail_Re = 430,
        GetEngagedNotify = 872,
        GetEngagedResponse = 873,
        SyncCoupleInfoToClient = 882,
        GetMarriedNotify = 884,
        GetMarriedResponse = 887,
        Divorce_Re = 889
    }
}
