/*
 * Holds one welfare window row, read in a fixed order after base.ReadData. Names, titles and
 * descriptions go through ReadStringByID. Icons, window names and backgrounds are plain strings.
 * Types, IDs, times and priorities are ints.
 */
using UnityEngine;
public class UIDataWelfare : UIDataBase
{
	public string name;				// 标题和标签上显示的名字
	public string title1;   //第一种标题
	public string title2;   //第二种标题
	public string icon;   //标签的icon
	public string icon2;   //只显示在标签上的icon
	public int welfare_show_type;   //福利窗口显示的类型
	public int welfare_type;   //福利类别
	public int task_active_id;   //相关联的任务id
	public int active_id;   //相关联的活动id
	public string award_ui_name;   //领奖窗口名字
	public string buy_ui_name;   //购买窗口名字
	public int pre_notice_time;   //提前多少分钟显示
	public string desc1;   //内容描述1
	public string desc2;   //内容描述2
	public string bg;   //窗口背景图名字
	public int link_id;   //link，进入任务的功能id，参见功能表
	public int push_priority;   //登陆后的提示优先级
	public string push_award_indexs;   //登陆时出现提示小红点的奖励类型
	public string push_award_states;   //登陆时出现提示小红点的奖励状态
	public string desc3;   //内容描述3
	public string desc4;   //内容描述4
	public string desc5;   //内容描述5
    public bool hide_if_all_awards_geted;   //所有奖励领取了，标签消失
    public bool pop_if_login_role;   //登录后是否弹出窗口
    public string pop_bg;   //弹出窗口的背景图
    public int rank_num;   //统一排行榜默认显示前几个
    public int welfare_restraint_type;  //福利窗口限制类型
    public string server_ids;           //福利窗口限制的具体服务器
    public string child_welfare_ids; //子福利id集合

    public UIDataWelfare() : base() { }

    /// <summary>
    /// The order is interleaved: desc3 to desc5 come after the push fields, not beside desc1 and
    /// desc2. New fields must go where the data places them, or every later field shifts.
    /// </summary>
    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        title1 = ReadStringByID();
        title2 = ReadStringByID();
        icon = ReadString();
        icon2 = ReadString();
        welfare_show_type = ReadInt();
        welfare_type = ReadInt();
        task_active_id = ReadInt();
        active_id = ReadInt();
        award_ui_name = ReadString();
        buy_ui_name = ReadString();
        pre_notice_time = ReadInt();
        desc1 = ReadStringByID();
        desc2 = ReadStringByID();
        bg = ReadString();
        link_id = ReadInt();
        push_priority = ReadInt();
        // push_award_indexs, push_award_states, server_ids and child_welfare_ids are all kept as
        // raw strings; nothing in this class splits them.
        push_award_indexs = ReadString();
        push_award_states = ReadString();
        desc3 = ReadStringByID();
        desc4 = ReadStringByID();
        desc5 = ReadStringByID();
        // For both flags, any positive int gives true and zero or a negative gives false.
        hide_if_all_awards_geted = (ReadInt() > 0 ? true : false);
        pop_if_login_role = (ReadInt() > 0 ? true : false);
        pop_bg = ReadString();
        rank_num = ReadInt();
        welfare_restraint_type = ReadInt();
        server_ids = ReadString();
        child_welfare_ids = ReadString();

        return true;
    }
}
