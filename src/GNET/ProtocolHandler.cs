/*
 * Routes incoming network protocols to their handlers. Handlers sit in a map keyed by protocol
 * type and are added through RegisterHandler, which RegisterPrtHandler drives by asking each
 * feature module to register. Process looks up the type, checks the handler's state mask against
 * the client state, and then calls the handler. The game-data type skips the map: its payload
 * starts with a ushort command number, which becomes a UEGSCmd passed to a UEGSCmdHandler.
 * Rejections and caught exceptions return 1.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace GNET
{
    // 协议处理

    internal class PrtclState
    {
        /// <summary>
        /// Bit flags that are OR-ed into a handler's LogicState; LOGIN|GAME = 0x3 lets a handler
        /// pass in both the login and the game client states.
        /// </summary>
        public const int NONE = 0;
        public const int LOGIN = 0x1;		// 非游戏服务器协议
        public const int GAME = 0x2;		// 游戏服务器协议
    }

    /// <summary>
    /// Result codes; the value 1 that Process and On_Protocol_GameDataSend return on rejection
    /// equals IGNORED.
    /// </summary>
    internal class PrtclRet
    {
        public const int DONE = 0;
        public const int IGNORED = 1;		// (ignored)		
        public const int POSTPONED = 2;		// postponed(buffered)	
        public const int RPCDONE = 3;
    }


    public class HandlerStub
    {
        // The handler state mask most game protocols register with.
        public static class ProcessStage { public const int DEFAULT = PrtclState.GAME; }

        // the mail and marriage handlers register without a state: the default game stage
        public HandlerStub(PrtclHandler h) : this(h, ProcessStage.DEFAULT) { }

        /// <summary>
        /// The state mask is tested bitwise in Process, so it may combine several PrtclState flags.
        /// </summary>
        public HandlerStub(PrtclHandler h, int state)
        {
            this.Handler = h;
            this.LogicState = state;
        }

        public PrtclHandler Handler
        {
            get;
            set;
        }

        public int LogicState
        {
            get;
            set;
        }
    }

    public class ProtocolHandler
    {
        private static GNET.Common.Octets identity_oct = new GNET.Common.Octets("demo_user");  
        private static GNET.Common.Octets passwd_oct = new GNET.Common.Octets("PASSWORD_PLACEHOLDER");    
        private static long roleid = 0;
        private static GNET.Common.Octets m_nonce = new GNET.Common.Octets();

        private HandlerStub mPrtclHandlerStub = null;
        private Dictionary<int, HandlerStub> mPrtclHandlerMap = new Dictionary<int, HandlerStub>();
        private UEGSCmdHandler mGSCmdHandler = new UEGSCmdHandler();

        public ProtocolHandler()
        {            
        }

        /// <summary>
        /// Keys HMAC-MD5 with the password, feeds it the nonce, and returns whatever Final produces
        /// with the key octets passed in.
        /// </summary>
        private static GNET.Common.Octets GenerateKey(GNET.Common.Octets password, GNET.Common.Octets nonce, GNET.Common.Octets key)
        {
            GNET.Common.Security.HMAC_MD5Hash hmac_md5 = new GNET.Common.Security.HMAC_MD5Hash();
            hmac_md5.SetParameter(password);
            hmac_md5.Update(nonce);
            return hmac_md5.Final(key);
        }

        /// <summary>
        /// Each module adds its own protocol ids; because RegisterHandler keeps the first stub for
        /// an id, this call order decides which module wins if two register the same id.
        /// </summary>
        public void RegisterPrtHandler()
        {
            UEPrtclLogin.RegisterPrtclLogin(this);
            UEPrtclChat.RegisterPrtclChat(this);
            UEPrtclFriend.RegisterPrtclFriend(this);
            UEPrtclLeague.RegisterPrtclLeague(this);
            UEPrtclMail.RegisterPrtclMail(this);
            UEPrtclTeam.RegisterPrtclTeam(this);
            UEPrtclMisc.RegisterPrtclMisc(this);
            UEPrtclTeamPlatform.RegisterPrtclPlatform(this);
            UEPrtclAuction.RegisterPrtclPlatform(this);
            UEPrtclLeagueActivity.RegisterLeagueActivity(this);
            UEPrtclMarry.RegisterPrtclMarry(this);
            UEPrtclCampBattle.RegisterPrtclMarry(this);
            UEPrtclHomeLand.RegisterPrtclHomeLand(this);
            UEPrtclRedPacket.RegisterPrtclRedPacket(this);
            UEPrtclWelfare.RegisterPrtclWelfare(this);
        }

        /// <summary>
        /// A duplicate id is dropped silently and the first stub stays; without this check
        /// Dictionary.Add would throw ArgumentException.
        /// </summary>
        public void RegisterHandler(int idPrtcl, HandlerStub handler)
        {
            HandlerStub h = null;
            this.GetHandler(idPrtcl, out h);
            // 已经有此协议号的话，就不再加入
            if (h != null) return;
            mPrtclHandlerMap.Add(idPrtcl, handler);
        }

        public void GetHandler(int id, out HandlerStub handler)
        {
            // Leaves handler null when the id was never registered, which is what callers test
            // for.
            handler = null;
            mPrtclHandlerMap.TryGetValue(id, out handler);
        }

        /// <summary>
        /// Handles the game-data protocol: reads the command number, creates the matching command
        /// object, unmarshals it and hands it to mGSCmdHandler, returning that result or 1.
        /// </summary>
        int On_Protocol_GameDataSend(Protocol protocol)
        {
            LineData gameData = protocol as LineData;
            ushort iCmdNo = 0;

            try
            {
                // An empty payload has no command number to read, so it is rejected before any
                // unmarshal.
                if (0 >= gameData.command_data.size())
                {
                    BelraVex.UELogMan.LogError("Fatal Error ! gameData.command_data.size() <= 0 , gameData.getProtocolType() == " + gameData.getProtocolType(), BelraVex.LoggerFile.LF_DEFAULT);
                    return 1;
                }

                // Rewinds so the ushort is read from the first byte, whatever position the buffer
                // was left at.
                gameData.command_data.position(0);
                iCmdNo = gameData.command_data.unmarshal_ushort();

                SyraTixRun gameRun = UEGlobal.GetGameRun();
                // Game-server commands are accepted only in the GAMEGAME state; in login or
                // reconnect they are logged and dropped.
                if (UEMainFrame.Get().ClientState != UEMainFrame.CLIENT_STATE.GAMEGAME)
                {
                    BelraVex.UELogMan.LogError("GS cmd(" + iCmdNo + ") appears in wrong logic state!", BelraVex.LoggerFile.LF_DEFAULT);
                    return 1;
                }

                UEGSCmd gsCmd = UEGSCmd.CreateS2CCmd(iCmdNo);
                if (null == gsCmd)
                {
                    // Unknown ids below 1000 log a warning; ids of 1000 and above are dropped
                    // without a log, and both return 1.
                    if (iCmdNo < 1000)
                    {
                        BelraVex.UELogMan.LogWarning("GS cmd(" + iCmdNo + ") is not found!", BelraVex.LoggerFile.LF_DEFAULT);
                    }
                    return 1;
                }

                // Rewinds again so UnMarshal reads the whole buffer, including the command number
                // read above.
                gameData.command_data.position(0);
                gsCmd.UnMarshal(gameData.command_data);

                return mGSCmdHandler.ProcessCmd(gsCmd);
            }
            catch (Exception objException)
            {
                // iCmdNo is still 0 here if the failure came before it was read, e.g. a protocol
                // that is not LineData makes the as-cast null and the size call throw.
                BelraVex.UELogMan.LogError(objException.ToString() + "\nGS cmd(" + iCmdNo + ") process exception!", BelraVex.LoggerFile.LF_DEFAULT);
            }
            return 1;
        }

        public int Process(Protocol protocol)
        {
            SyraTixRun gameRun = UEGlobal.GetGameRun();
            // Nothing is dispatched until a game run exists.
            if (null == gameRun)
            {
                return 1;
            }

            int type = protocol.getProtocolType();
            if ((int)UENetDef.ProtocolTypes.GAME_DATA_SEND == type)
            {
                // This type bypasses the handler map and the state mask; it does its own GAMEGAME
                // check.
                return On_Protocol_GameDataSend(protocol);
            }

            // mPrtclHandlerStub is a field, so it keeps the last looked-up stub between calls.
            mPrtclHandlerStub = null;
            this.GetHandler(type, out mPrtclHandlerStub);
            if ((null == mPrtclHandlerStub) || (null == mPrtclHandlerStub.Handler))
            {
                return 1;
            }

            // A stub registered with the default GAME mask (0x2) arriving in GAMELOGIN gives 0x2 &
            // 0x1 = 0 and is refused; client states other than these three skip the mask check
            // entirely.
            if ((UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMELOGIN && 0 == (mPrtclHandlerStub.LogicState & PrtclState.LOGIN))
                || (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT && 0 == (mPrtclHandlerStub.LogicState & PrtclState.LOGIN))
                || (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME && 0 == (mPrtclHandlerStub.LogicState & PrtclState.GAME)))
            {
                return 1;
            }

            try
            {
                // The handler's own return value is passed straight back to the caller.
                return mPrtclHandlerStub.Handler(protocol);
            }
            catch (Exception objException)
            {
                BelraVex.UELogMan.LogError(objException.ToString() + "\n Protocol (" + protocol.type + ") process exception!", BelraVex.LoggerFile.LF_DEFAULT);
            }
            return 1;
        }
    };
};
