namespace GNET
{
    /// <summary>
    /// The client link's stages: logging in, choosing a role, in the world exchanging data.
    /// </summary>
    public static class StateDef
    {
        public static readonly State State_LoginClient = new State("LoginClient");
        public static readonly State State_SelectRoleClient = new State("SelectRoleClient");
        public static readonly State State_DataExchgClient = new State("DataExchgClient");
    }
}
