/*
 * Keeps one record per role id, holding the role's name and create time, in a single instance made
 * on first request; adding an id again replaces its record, and clearing drops them all.
 */
using System.Collections.Generic;

/// <summary>
/// Device notifications kept for the account's roles: the create time of each role, by role id.
/// </summary>
public class UELocalNotify
{
    public class RoleTimeInfo
    {
        public long RoleId;
        public string RoleName;
        public int CreateTime;
    }

    private static UELocalNotify msInstance = null;
    private Dictionary<long, RoleTimeInfo> mRoleTimeInfos = new Dictionary<long, RoleTimeInfo>();

    public static UELocalNotify Get()
    {
        if (msInstance == null)
        {
            msInstance = new UELocalNotify();
        }
        return msInstance;
    }

    public void ClearRoleTimeInfo()
    {
        mRoleTimeInfos.Clear();
    }

    public void AddRoleCreateTimeInfo(long roleId, string roleName, int createTime)
    {
        RoleTimeInfo info = new RoleTimeInfo();
        info.RoleId = roleId;
        info.RoleName = roleName;
        info.CreateTime = createTime;
        // Assigning by index rather than calling Add lets a repeated role id overwrite its earlier
        // record instead of throwing.
        mRoleTimeInfos[roleId] = info;
    }
}
