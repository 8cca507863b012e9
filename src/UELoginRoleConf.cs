/*
 * Reads the LoginRoleConf XML into one placement for the select-role screen and a list of role
 * entries for the create-role screen, then answers lookups on them. ParseData fills
 * mSelectRoleInfo from the first SelectRoleConf element and rebuilds mCreateRoleInfos from every
 * Player element under the first CreateRoleList. GetSelectRoleInfo and GetCreateRoleInfo only read
 * those two fields, so they return null until a parse has stored data. Every rotation attribute is
 * stored as a facing direction vector rather than as angles.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// 登录相关角色的配置数据
public class UELoginRoleConf : UEXmlConfigBase
{
    // 选择角色信息
    private SelectRoleInfo mSelectRoleInfo = null;

    // 文件供创建角色时用的角色配置
    private List<CreateRoleInfo> mCreateRoleInfos = new List<CreateRoleInfo>();

    public UELoginRoleConf()
        : base()
    {
    }

	/// <summary>
	/// 解析xml中的数据
	/// </summary>
	/// <param name="document"></param>
	protected override void ParseData(XmlDocument document)
	{
        XmlElement root = document["LoginRoleConf"];

        // GetElementsByTagName searches every descendant of root, not only direct children, and
        // only the first match is read.
        XmlNodeList xmlselectroles = root.GetElementsByTagName("SelectRoleConf");
        Vector3 tmp = Vector3.zero;
        if (xmlselectroles != null && xmlselectroles.Count > 0)
        {
            mSelectRoleInfo = new SelectRoleInfo();
            XmlElement selectrole = xmlselectroles[0] as XmlElement;
            if (selectrole != null)
            {
                mSelectRoleInfo.pos = UEXmlTools.GetVector3(selectrole, "pos");
                // 获取角色的朝向
                tmp = UEXmlTools.GetVector3(selectrole, "rotate");
                // Euler angles in degrees are turned into a facing vector: a rotate of (0, 90, 0)
                // turns forward (0, 0, 1) into roughly (1, 0, 0).
                mSelectRoleInfo.dir = Quaternion.Euler(tmp) * Vector3.forward;

                mSelectRoleInfo.camPos = UEXmlTools.GetVector3(selectrole, "campos");
                tmp = UEXmlTools.GetVector3(selectrole, "camrotate");
                mSelectRoleInfo.camDir = Quaternion.Euler(tmp) * Vector3.forward;
            }
        }
       
        // Cleared first so that a repeated parse replaces the list instead of appending to it.
        mCreateRoleInfos.Clear();
        var xmlrolelist = root.GetElementsByTagName("CreateRoleList");
        if (xmlrolelist != null && xmlrolelist.Count > 0)
        {
            var rolelist = xmlrolelist[0];
            if (rolelist != null)
            {
                // Each child of CreateRoleList is a profession entry, and its id becomes prof for
                // every Player found beneath it, so one profession can yield one entry per gender.
                foreach (XmlElement role in rolelist)
                { 
                    var xmlplayers = role.GetElementsByTagName("Player");
                    foreach (XmlElement player in xmlplayers)
                    {
                        CreateRoleInfo createInfo = new CreateRoleInfo();
                        createInfo.prof = UEXmlTools.GetInt(role, "id");
                        createInfo.gender = UEXmlTools.GetInt(player, "gender");
                        createInfo.open = UEXmlTools.GetInt(player, "open");
                        createInfo.pos = UEXmlTools.GetVector3(player, "pos");
                        // 获取角色的朝向
                        tmp = UEXmlTools.GetVector3(player, "rotate");
                        createInfo.dir = Quaternion.Euler(tmp) * Vector3.forward;
                        createInfo.skin = UEXmlTools.GetUInt(player, "skin");
                        createInfo.weapon = UEXmlTools.GetUInt(player, "weapon");
                        createInfo.icon = UEXmlTools.GetStr(player, "icon");

                        // Camera and Animation are optional direct children; when either is
                        // absent, camPos, camDir or camAnimPath keep their defaults of zero
                        // vectors and null.
                        XmlElement camera = player.SelectSingleNode("Camera") as XmlElement;
                        if (camera != null)
                        {
                            createInfo.camPos = UEXmlTools.GetVector3(camera, "initpos");
                            // 获取角色的朝向
                            tmp = UEXmlTools.GetVector3(camera, "initrotate");
                            createInfo.camDir = Quaternion.Euler(tmp) * Vector3.forward;
                        }

                        XmlElement animation = player.SelectSingleNode("Animation") as XmlElement;
                        if (animation != null)
                             createInfo.camAnimPath = animation.InnerText;

                        
                        mCreateRoleInfos.Add(createInfo);
                    }
                }
            }
        }
	}

    // 查找职业和性别相符的角色配置信息
    public CreateRoleInfo GetCreateRoleInfo(int prof, int gender)
    {
        // Linear scan in parse order: the first entry whose prof and gender both match is
        // returned, and null is returned when none matches.
        if (mCreateRoleInfos != null)
        {
            for (int  i = 0; i < mCreateRoleInfos.Count; i++ )
            {
                if (mCreateRoleInfos[i].prof == prof && mCreateRoleInfos[i].gender == gender)
                {
                    return mCreateRoleInfos[i];
                }
            }   
        }

        return null;
    }

    public SelectRoleInfo GetSelectRoleInfo()
    {
        return mSelectRoleInfo;
    }

    // 角色是否开放
    public class ROLE_OPEN
    {
        public const int INVALID = 0;       // 未准备
        public const int COMMING = 1;       // 即将到来
        public const int OPEN = 2;          // 可开放
    }

    public class SelectRoleInfo
    {
        public Vector3 pos;
        public Vector3 dir;
        public Vector3 camPos;
        public Vector3 camDir;        
    }

	/// <summary>
	/// 创建角色时的配置信息
	/// </summary>
	public class CreateRoleInfo
	{
        public int prof;
        public int gender;
        public int open;
		public Vector3 pos;
		public Vector3 dir;
        public uint skin;
        public uint weapon;
        public Vector3 camPos;
        public Vector3 camDir;
        public string camAnimPath;
        public string icon;
	}
}
