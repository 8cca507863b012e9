/*
 * Holds one activity award template row. ReadData fills every public field in a fixed order after
 * base.ReadData. GetInvisibleServer turns the comma-separated invisible_server_list into integers
 * on its first call and keeps the result for later calls.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIDataActivityAwardTempl : UIDataBase
{
	public string name;
	public int award_temp;
	public int pre_activity_id;
	public string invisible_server_list;
	public int visible_server;
	public int visible_role;
	public int open_time_type;
	public string time_begin;
	public string time_end;
	public int delay;
	public int period;
	public int award_cond;
	public int award_cond_param1;
	public int award_cond_param2;
	public int award_cond_param3;
	public string threshold_list;
	public string award_content_id_list;
	public string award_double_vip_list;
	public string welfare_card_param;
	public string award_charge_id_list;
	public string award_show_vip_level;
	public string award_number_list;
	public string award_price_list;
	public string award_ori_price_list;
	public string award_weight_list;
    /// <summary>
    /// Cache for GetInvisibleServer. It stays null until that method first runs, then holds the
    /// parsed server IDs.
    /// </summary>
    private List<int> mInvisibleServer;

    public UIDataActivityAwardTempl() : base() { }

    /// <summary>
    /// The Read calls take no key, so the sequence below alone decides which value lands in which
    /// field. Moving one line shifts every later value. Always returns true.
    /// </summary>
    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        award_temp = ReadInt();
        pre_activity_id = ReadInt();
        invisible_server_list = ReadString();
        visible_server = ReadInt();
        visible_role = ReadInt();
        open_time_type = ReadInt();
        time_begin = ReadString();
        time_end = ReadString();
        delay = ReadInt();
        period = ReadInt();
        award_cond = ReadInt();
        award_cond_param1 = ReadInt();
        award_cond_param2 = ReadInt();
        award_cond_param3 = ReadInt();
        threshold_list = ReadString();
        award_content_id_list = ReadString();
        award_double_vip_list = ReadString();
        welfare_card_param = ReadString();
        award_charge_id_list = ReadString();
        award_show_vip_level = ReadString();
        award_number_list = ReadString();
        award_price_list = ReadString();
        award_ori_price_list = ReadString();
        award_weight_list = ReadString();
        return true;
    }

    /// <summary>
    /// Parses once and then returns the same List instance each time, so changes a caller makes to
    /// it persist. Entries that int.TryParse rejects are dropped: "3,x,7" gives [3, 7]. An empty
    /// string splits into one empty entry and gives an empty list.
    /// </summary>
    public List<int> GetInvisibleServer()
    {
        if (mInvisibleServer == null)
        {
            mInvisibleServer = new List<int>();
            string[] serverIDStr = invisible_server_list.Split(',');
            int serverID;
            for (int i = 0; i < serverIDStr.Length; ++i)
            {
                if (int.TryParse(serverIDStr[i], out serverID))
                {
                    mInvisibleServer.Add(serverID);
                }
            }
        }

        return mInvisibleServer;
    }
}
