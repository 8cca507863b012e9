// Stand-in for the game's server: the roles of each account, kept in memory while it runs.
using System;
using System.Collections.Generic;
using GNET.Common;
using GNET.Rpcdata;

namespace GameServer
{
    /// <summary>
    /// The roles of every account, in creation order; ids count up from FIRST_ROLE_ID (player ids
    /// lie above the id space start and carry no object kind bits).
    /// </summary>
    public class RoleStore
    {
        public const long FIRST_ROLE_ID = 8192;

        // syllables the random role names are made of
        private static readonly string[] msSyllables = { "ka", "ri", "mo", "ta", "len", "sa", "vo", "ni", "dar", "el", "ru", "shi" };

        private readonly object mLocker = new object();
        private readonly Dictionary<string, List<NetRoleInfo>> mRoles = new Dictionary<string, List<NetRoleInfo>>();
        private readonly System.Random mRandom = new System.Random();
        private long mNextId = FIRST_ROLE_ID;

        /// <summary>
        /// A copy of the account's list (empty for an account without roles).
        /// </summary>
        public List<NetRoleInfo> GetRoles(string account)
        {
            lock (mLocker)
            {
                List<NetRoleInfo> roles;
                return mRoles.TryGetValue(account, out roles) ? new List<NetRoleInfo>(roles) : new List<NetRoleInfo>();
            }
        }

        /// <summary>
        /// The account's role roleId, or null when the account has no such role.
        /// </summary>
        public NetRoleInfo GetRole(string account, long roleId)
        {
            return GetRoles(account).Find(r => r.id == roleId);
        }

        public NetRoleInfo Create(string account, string name, byte gender, byte prof, int worldTid)
        {
            NetRoleInfo role = new NetRoleInfo();
            role.name = new Octets(name);
            role.gender = gender;
            role.prof = prof;
            role.level = 1;
            role.create_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            role.world_tid = worldTid;
            lock (mLocker)
            {
                role.id = mNextId++;
                List<NetRoleInfo> roles;
                if (!mRoles.TryGetValue(account, out roles))
                {
                    roles = new List<NetRoleInfo>();
                    mRoles[account] = roles;
                }
                roles.Add(role);
            }
            return role;
        }

        /// <summary>
        /// Up to count made-up names that no role carries.
        /// </summary>
        public List<string> FreeNames(int count)
        {
            HashSet<string> used = new HashSet<string>();
            lock (mLocker)
            {
                foreach (List<NetRoleInfo> roles in mRoles.Values)
                    foreach (NetRoleInfo r in roles)
                        used.Add(r.name.getString());
            }
            List<string> names = new List<string>();
            for (int tries = 0; names.Count < count && tries < count * 10; tries++)
            {
                string name = string.Empty;
                int parts = 2 + mRandom.Next(2);
                for (int i = 0; i < parts; i++)
                    name += msSyllables[mRandom.Next(msSyllables.Length)];
                name = char.ToUpperInvariant(name[0]) + name.Substring(1);
                if (used.Add(name))
                    names.Add(name);
            }
            return names;
        }
    }
}
