/*
 * Holds one welfare task activity record that ReadData fills in a fixed field order after the base
 * fields. GetInvisibleServer turns the comma-separated invisible server list into integers on its
 * first call and caches them.
 */
using System;
using System.Collections.Generic;
public class UIDataWelfareTaskActivity : UIDataBase
{
    public string name;
    public string invisible_server_list;
    public int visible_server;
    public int visible_role;
    public int open_time_type;
    public string time_begin;
    public string time_end;
    public int delay;
    public int period;
    public string task_content_id_list;

    /// <summary>
    /// Cache for GetInvisibleServer; it stays null until the first call.
    /// </summary>
    private List<int> invisibleServer;

    public UIDataWelfareTaskActivity() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadString();
        invisible_server_list = ReadString();
        visible_server = ReadInt();
        visible_role = ReadInt();
        open_time_type = ReadInt();
        time_begin = ReadString();
        time_end = ReadString();
        delay = ReadInt();
        period = ReadInt();
        task_content_id_list = ReadString();
        return true;
    }

    public List<int> GetInvisibleServer()
    {
        // The list is parsed only once, so later changes to invisible_server_list are not picked
        // up.
        if (invisibleServer == null)
        {
            invisibleServer = new List<int>();

            string[] split = invisible_server_list.Split(',');

            int res = 0;
            for (int i = 0; i < split.Length; i++)
            {
                // Entries that fail to parse are skipped: "1,,3" gives [1, 3].
                if (int.TryParse(split[i], out res))
                {
                    invisibleServer.Add(res);
                }
            }
        }

        return invisibleServer;
    }
}
