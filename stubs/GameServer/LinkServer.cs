// Stand-in for the game's server: the link side of the GNET protocol, from the challenge to entering the world.
using System;
using System.Collections.Generic;
using GNET;
using GNET.Common;
using GNET.Common.Security;
using GNET.IO;
using GNET.Rpcdata;

namespace GameServer
{
    /// <summary>
    /// Accepts game clients on 127.0.0.1 and takes each through the login: Challenge, Response (or
    /// CommonResponse for an SDK sign-in), KeyExchange, OnlineAnnounce, the role list, role
    /// creation/deletion, SelectRole, EnterWorld, the line list and a change to its one line. Every
    /// other protocol is logged and not answered.
    /// Runs on the GNET poll thread.
    /// </summary>
    public class LinkServer : Manager
    {
        // no newer than the client's UEVersion.GameClientVersion, or the client refuses the link
        public const int SERVER_VERSION = 1;
        // the cluster of the shipped server list's row (Assets/Resources/ServerList/jymf.txt)
        public const int CLUSTER_ID = 1;
        // the world a role starts in, and the line it is put on when the client names none
        public const int START_WORLD = 1;
        public const int DEFAULT_LINE = 1;
        private const int NONCE_SIZE = 16;
        private const int RANDOM_NAME_COUNT = 10;
        // the host's run speed (metres a second) told on entering the world
        public const int RUN_SPEED = 5;
        // every function switch open (UEFunctionSwtich: one bit per FUNC_TYPE)
        public const long FUNC_MASK = -1L;
        // what a role holds on entering the world: money (and the most it may hold), diamonds, bound diamonds
        public const long START_MONEY = 10000;
        public const long MONEY_CAPACITY = 2000000000;
        public const long START_CASH = 0;
        public const int START_BIND_CASH = 0;
        // the couple info sync's reason at login (UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_LOGIN_ON)
        private const int COUPLE_SYNC_LOGIN = 6;

        // what the server knows of one connected client
        private class Link
        {
            public Octets nonce;        // the challenge sent
            public Octets response;     // the client's login answer: the key material of both directions
            public string account;      // null until logged in
            public bool keyed;          // the key exchange is done
            public long roleId;         // the role selected, 0 before
        }

        private readonly object mLocker = new object();
        private readonly Dictionary<Session, Link> mLinks = new Dictionary<Session, Link>();
        private readonly RoleStore mRoles = new RoleStore();
        // account name -> password; empty: every account name is let in (its answer not checked)
        private readonly Dictionary<string, string> mAccounts;
        private AcceptIO mAcceptor;

        public Action<string> Log = Console.WriteLine;

        public LinkServer(ushort port, Dictionary<string, string> accounts)
        {
            HostName = "127.0.0.1";
            Port = port;
            mAccounts = accounts ?? new Dictionary<string, string>();
        }

        public RoleStore Roles
        {
            get { return mRoles; }
        }

        /// <summary>
        /// Starts listening; returns the port bound (the real one when opened on port 0).
        /// </summary>
        public int Start()
        {
            RegisterProtocols();
            mAcceptor = Protocol.Server(this);
            PollIO.Init();
            return mAcceptor.LocalPort;
        }

        public void Stop()
        {
            if (mAcceptor != null)
                mAcceptor.Stop();
        }

        // the protocols the server reads; the others arrive as unregistered frames and are logged
        // by the link core
        private static void RegisterProtocols()
        {
            Protocol.Register(Response.PROTOCOL_TYPE, new Response());
            Protocol.Register(KeyExchange.PROTOCOL_TYPE, new KeyExchange());
            Protocol.Register(RoleList.PROTOCOL_TYPE, new RoleList());
            Protocol.Register(SelectRole.PROTOCOL_TYPE, new SelectRole());
            Protocol.Register(EnterWorld.PROTOCOL_TYPE, new EnterWorld());
            Protocol.Register(CreateRole.PROTOCOL_TYPE, new CreateRole());
            Protocol.Register(DeleteRole.PROTOCOL_TYPE, new DeleteRole());
            Protocol.Register(UndoDeleteRole.PROTOCOL_TYPE, new UndoDeleteRole());
            Protocol.Register(CommonResponse.PROTOCOL_TYPE, new CommonResponse());
            Protocol.Register(KeepAlive.PROTOCOL_TYPE, new KeepAlive());
            Protocol.Register(LineData.PROTOCOL_TYPE, new LineData());
            Protocol.Register(PingCounter.PROTOCOL_TYPE, new PingCounter());
            Protocol.Register(GetRandomRoleName.PROTOCOL_TYPE, new GetRandomRoleName());
            Protocol.Register(GetGameConfig.PROTOCOL_TYPE, new GetGameConfig());
            Protocol.Register(SetGameConfig.PROTOCOL_TYPE, new SetGameConfig());
            Protocol.Register(GetEnemyList.PROTOCOL_TYPE, new GetEnemyList());
            Protocol.Register(GetLineList.PROTOCOL_TYPE, new GetLineList());
            Protocol.Register(ReLogin.PROTOCOL_TYPE, new ReLogin());
        }

        protected override void OnAddSession(Session session)
        {
            Link link = new Link();
            link.nonce = NewNonce();
            lock (mLocker)
            {
                mLinks[session] = link;
            }
            Log("link " + session.getPeerAddress() + " opened");

            DateTime now = DateTime.Now;
            Challenge c = new Challenge();
            c.nonce = new Octets(link.nonce);
            c.server_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // minutes to add to local time to get GMT, as the client subtracts it
            c.timezone_bias = -(int)TimeZoneInfo.Local.GetUtcOffset(now).TotalMinutes;
            c.version = SERVER_VERSION;
            c.func_mask = FUNC_MASK;
            Send(session, c);
        }

        protected override void OnDelSession(Session session)
        {
            lock (mLocker)
            {
                mLinks.Remove(session);
            }
            Log("link " + session.getPeerAddress() + " closed");
        }

        protected override void OnAbortSession(Session session)
        {
        }

        public override string Identification()
        {
            return "GameServer";
        }

        public override void OnRecvProtocol(Session session, Protocol protocol)
        {
            Link link;
            lock (mLocker)
            {
                if (!mLinks.TryGetValue(session, out link))
                    return;
            }
            int type = protocol.getProtocolType();
            // before the key exchange only the login answers count
            if (!link.keyed && type != Response.PROTOCOL_TYPE && type != CommonResponse.PROTOCOL_TYPE
                && type != KeyExchange.PROTOCOL_TYPE)
            {
                Log("protocol " + type + " before the key exchange, ignored");
                return;
            }
            switch (type)
            {
                case Response.PROTOCOL_TYPE:
                    OnResponse(session, link, (Response)protocol);
                    break;
                case CommonResponse.PROTOCOL_TYPE:
                    OnCommonResponse(session, link, (CommonResponse)protocol);
                    break;
                case KeyExchange.PROTOCOL_TYPE:
                    OnKeyExchange(session, link, (KeyExchange)protocol);
                    break;
                case RoleList.PROTOCOL_TYPE:
                    OnRoleList(session, link, (RoleList)protocol);
                    break;
                case CreateRole.PROTOCOL_TYPE:
                    OnCreateRole(session, link, (CreateRole)protocol);
                    break;
                case DeleteRole.PROTOCOL_TYPE:
                    OnDeleteRole(session, link, (DeleteRole)protocol);
                    break;
                case UndoDeleteRole.PROTOCOL_TYPE:
                    OnUndoDeleteRole(session, link, (UndoDeleteRole)protocol);
                    break;
                case GetRandomRoleName.PROTOCOL_TYPE:
                    OnGetRandomRoleName(session, link, (GetRandomRoleName)protocol);
                    break;
                case SelectRole.PROTOCOL_TYPE:
                    OnSelectRole(session, link, (SelectRole)protocol);
                    break;
                case EnterWorld.PROTOCOL_TYPE:
                    OnEnterWorld(session, link, (EnterWorld)protocol);
                    break;
                case GetGameConfig.PROTOCOL_TYPE:
                    // the role's settings as the server keeps them: none kept, an empty blob
                    GetGameConfig_Re config = new GetGameConfig_Re();
                    config.roleid = link.roleId;
                    Send(session, config);
                    break;
                case GetLineList.PROTOCOL_TYPE:
                    OnGetLineList(session);
                    break;
                case ReLogin.PROTOCOL_TYPE:
                    OnReLogin(session, link, (ReLogin)protocol);
                    break;
                case KeepAlive.PROTOCOL_TYPE:
                case PingCounter.PROTOCOL_TYPE:
                    // echoed: the client measures its ping from the answer
                    Send(session, protocol);
                    break;
                case LineData.PROTOCOL_TYPE:
                    LineData data = (LineData)protocol;
                    int cmd = data.command_data.size() >= 2 ? data.command_data.buffer[0] | (data.command_data.buffer[1] << 8) : -1;
                    Log("game command " + cmd + " from role " + link.roleId + ", not answered: "
                        + BitConverter.ToString(data.command_data.buffer, 0, data.command_data.size()));
                    break;
                default:
                    Log("protocol " + type + " not answered");
                    break;
            }
        }

        // account and password: the answer is HMAC-MD5 keyed by MD5(name + password) over the
        // challenge, as GLinkClient.SetupResponse makes it (names and passwords as Octets of text)
        private void OnResponse(Session session, Link link, Response p)
        {
            string account = p.accountname.getString();
            string password;
            if (mAccounts.Count > 0)
            {
                if (!mAccounts.TryGetValue(account, out password) || !System.Linq.Enumerable.SequenceEqual(ExpectedResponse(p.accountname, password, link.nonce).getBytes(), p.response.getBytes()))
                {
                    Refuse(session, "invalid account or password: " + account);
                    return;
                }
            }
            Log("account " + account + " logs in");
            BeginKeyExchange(session, link, account, new Octets(p.response));
        }

        // SDK sign-in: the platform vouched for the uid; the client keys the link with its
        // (still empty) login answer
        private void OnCommonResponse(Session session, Link link, CommonResponse p)
        {
            string account = p.uid.getString();
            if (account.Length == 0)
            {
                Refuse(session, "SDK sign-in without a uid");
                return;
            }
            Log("SDK account " + account + " (channel " + p.channel_id + ") logs in");
            BeginKeyExchange(session, link, account, new Octets());
        }

        private static Octets ExpectedResponse(Octets name, string password, Octets nonce)
        {
            MD5Hash md5 = new MD5Hash();
            md5.Update(new Octets(name));
            md5.Update(new Octets(password));
            Octets hash = md5.Final(new Octets());
            HMAC_MD5Hash hmac = new HMAC_MD5Hash();
            hmac.SetParameter(hash);
            hmac.Update(new Octets(nonce));
            return hmac.Final(new Octets());
        }

        private static Octets Key(Octets response, Octets nonce)
        {
            HMAC_MD5Hash hmac = new HMAC_MD5Hash();
            hmac.SetParameter(response);
            hmac.Update(new Octets(nonce));
            return hmac.Final(new Octets());
        }

        // the client answers KeyExchange encrypted with the key of our nonce: the input is keyed
        // before the nonce goes out
        private void BeginKeyExchange(Session session, Link link, string account, Octets response)
        {
            link.account = account;
            link.response = response;
            KeyExchange k = new KeyExchange();
            k.nonce = NewNonce();
            SetISecurity(session, "ARCFOURSECURITY", Key(response, k.nonce));
            Send(session, k);
        }

        // the client's nonce keys what goes to it, compressed (the client decompresses its input)
        private void OnKeyExchange(Session session, Link link, KeyExchange p)
        {
            if (link.account == null || link.keyed)
            {
                Log("KeyExchange out of turn, ignored");
                return;
            }
            SetOSecurity(session, "COMPRESSARCFOURSECURITY", Key(link.response, p.nonce));
            link.keyed = true;

            OnlineAnnounce a = new OnlineAnnounce();
            a.accountid = new Octets(link.account);
            a.cluster_id = CLUSTER_ID;
            Send(session, a);
        }

        // one role a reply: a request's handle names the role sent last (-1: none yet); the
        // reply after the last role has handle -1
        private void OnRoleList(Session session, Link link, RoleList p)
        {
            List<NetRoleInfo> roles = mRoles.GetRoles(link.account);
            int next = p.handle < 0 ? 0 : p.handle + 1;
            RoleList_Re re = new RoleList_Re();
            re.result = (int)NET_ERROR.ERR_SUCCESS;
            re.accountid = new Octets(p.accountid);
            if (next < roles.Count)
            {
                re.handle = next;
                re.roleinfo = roles[next];
            }
            else
            {
                re.handle = -1;
            }
            Send(session, re);
        }

        private void OnCreateRole(Session session, Link link, CreateRole p)
        {
            CreateRole_Re re = new CreateRole_Re();
            string name = p.roleinfo.name.getString();
            if (name.Trim().Length == 0)
            {
                re.result = (int)NET_ERROR.NETERR_FAIL;
            }
            else
            {
                NetRoleInfo role = mRoles.Create(link.account, name, p.roleinfo.gender, p.roleinfo.prof, START_WORLD);
                re.result = (int)NET_ERROR.ERR_SUCCESS;
                re.roleid = role.id;
                re.roleinfo = role;
                Log("role " + role.id + " " + name + " created");
            }
            Send(session, re);
        }

        // a deleted role stays listed with its delete time until the deletion is undone
        private void OnDeleteRole(Session session, Link link, DeleteRole p)
        {
            NetRoleInfo role = mRoles.GetRole(link.account, p.roleid);
            DeleteRole_Re re = new DeleteRole_Re();
            re.roleid = p.roleid;
            if (role == null)
            {
                re.result = (int)NET_ERROR.NETERR_FAIL;
            }
            else
            {
                role.delete_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                re.result = (int)NET_ERROR.ERR_SUCCESS;
                re.delete_time = role.delete_time;
            }
            Send(session, re);
        }

        private void OnUndoDeleteRole(Session session, Link link, UndoDeleteRole p)
        {
            NetRoleInfo role = mRoles.GetRole(link.account, p.roleid);
            UndoDeleteRole_Re re = new UndoDeleteRole_Re();
            re.roleid = p.roleid;
            if (role == null)
            {
                re.result = (int)NET_ERROR.NETERR_FAIL;
            }
            else
            {
                role.delete_time = 0;
                re.result = (int)NET_ERROR.ERR_SUCCESS;
            }
            Send(session, re);
        }

        private void OnGetRandomRoleName(Session session, Link link, GetRandomRoleName p)
        {
            GetRandomRoleName_Re re = new GetRandomRoleName_Re();
            foreach (string name in mRoles.FreeNames(RANDOM_NAME_COUNT))
            {
                RandomRoleName n = new RandomRoleName();
                n.name = new Octets(name);
                re.names.Add(n);
            }
            Send(session, re);
        }

        private void OnSelectRole(Session session, Link link, SelectRole p)
        {
            NetRoleInfo role = mRoles.GetRole(link.account, p.roleid);
            SelectRole_Re re = new SelectRole_Re();
            if (role == null || role.delete_time > 0)
            {
                re.result = (int)NET_ERROR.NETERR_FAIL;
                Send(session, re);
                return;
            }
            link.roleId = role.id;
            role.last_login_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            re.result = (int)NET_ERROR.ERR_SUCCESS;
            re.world_tid = role.world_tid;
            re.x = role.posx;
            re.y = role.posy;
            re.z = role.posz;
            re.line_id = p.line_id > 0 ? p.line_id : DEFAULT_LINE;
            Log("role " + role.id + " selected");
            Send(session, re);
        }

        // the host enters the world: SelfInfo carries who it is (id, name, profession, gender,
        // level; the client's wait for the world ends with it), then its money, diamonds and bound
        // diamonds, and its marriage state (single, as the couple info sync at login gives it)
        private void OnEnterWorld(Session session, Link link, EnterWorld p)
        {
            if (link.roleId == 0 || p.roleid != link.roleId)
            {
                Log("EnterWorld of role " + p.roleid + " not selected, ignored");
                return;
            }
            NetRoleInfo role = mRoles.GetRole(link.account, link.roleId);
            if (role == null)
                return;
            Log("role " + role.id + " enters the world");
            UEGSS2CSelfInfo self = new UEGSS2CSelfInfo();
            self.cid = role.id;
            self.name = new Octets(role.name);
            self.prof = role.prof;
            self.gender = role.gender;
            self.level = role.level;
            SendCmd(session, self);
            UEGSS2CGetHostMoney money = new UEGSS2CGetHostMoney();
            money.amount = START_MONEY;
            money.capacity = MONEY_CAPACITY;
            SendCmd(session, money);
            UEGSS2CHostCash cash = new UEGSS2CHostCash();
            cash.amount = START_CASH;
            SendCmd(session, cash);
            UEGSS2CHostBindCash bindCash = new UEGSS2CHostBindCash();
            bindCash.amount = START_BIND_CASH;
            SendCmd(session, bindCash);
            SyncCoupleInfoToClient couple = new SyncCoupleInfoToClient();
            couple.roleid = role.id;
            couple.member.marry_status = (int)UEPlayerDef.MARRIAGE_STATE.SINGLE;
            couple.handle = COUPLE_SYNC_LOGIN;
            Send(session, couple);
            UEGSS2CUpdateSelfSpeed speed = new UEGSS2CUpdateSelfSpeed();
            speed.speed = RUN_SPEED;
            speed.mount_speed = RUN_SPEED;
            SendCmd(session, speed);
        }

        private void SendCmd(Session session, UEGSCmd cmd)
        {
            LineData data = new LineData();
            data.command_data = cmd.Marshal();
            Send(session, data);
        }

        // the server's one line
        private void OnGetLineList(Session session)
        {
            LineList list = new LineList();
            LineInfo line = new LineInfo();
            line.line_id = DEFAULT_LINE;
            line.name = new Octets(DEFAULT_LINE.ToString());
            list.linelist.Add(line);
            Send(session, list);
        }

        // a change of line: only the server's one line exists, and the role stays where it is
        private void OnReLogin(Session session, Link link, ReLogin p)
        {
            NetRoleInfo role = link.roleId == p.roleid ? mRoles.GetRole(link.account, p.roleid) : null;
            PlayerChangeLine_Re re = new PlayerChangeLine_Re();
            re.roleid = p.roleid;
            if (role == null || p.line_id != DEFAULT_LINE)
            {
                re.retcode = (int)NET_ERROR.NETERR_FAIL;
                Send(session, re);
                return;
            }
            re.retcode = (int)NET_ERROR.ERR_SUCCESS;
            re.line_id = DEFAULT_LINE;
            re.world_tid = role.world_tid;
            re.world_pos.x = role.posx;
            re.world_pos.y = role.posy;
            re.world_pos.z = role.posz;
            Log("role " + role.id + " changes to line " + re.line_id);
            Send(session, re);
        }

        private void Refuse(Session session, string why)
        {
            Log(why);
            ErrorInfo e = new ErrorInfo();
            e.errcode = (int)NET_ERROR.NETERR_FAIL;
            e.info = new Octets(why);
            Send(session, e);
        }

        private static Octets NewNonce()
        {
            Octets nonce = new Octets();
            nonce.resize(NONCE_SIZE);
            new GNET.Common.Security.Random().Update(nonce);
            return nonce;
        }
    }
}
