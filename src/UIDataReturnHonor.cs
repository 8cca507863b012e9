/*
 * Reads a return honor row of name, type ids, server visibility, timing, currency, price, times,
 * award and clear settings, and on request turns the comma-separated invisible server string into
 * a cached int list.
 */
using System;
using System.Collections.Generic;

public class UIDataReturnHonor : UIDataBase
{
	public string name;
	public int type;
	public int base_id;
	public string invisible_server_list;
	public int visible_server;
	public int visible_role;
	public int open_time_type;
	public string time_begin;
	public string time_end;
	public int delay;
	public int period;
	public int currency_type;
	public int currency_id;
	public int price;
	public int times;
	public int award_id;
	public int finish_clear;
    /// <summary>
    /// Built lazily by GetInvisibleServer; stays null until its first call.
    /// </summary>
    private List<int> invisibleServer;


    protected override bool ReadData()
    {
		base.ReadData();
		name = ReadStringByID();
		type = ReadInt();
		base_id = ReadInt();
		invisible_server_list = ReadString();
		visible_server = ReadInt();
		visible_role = ReadInt();
		open_time_type = ReadInt();
		time_begin = ReadString();
		time_end = ReadString();
		delay = ReadInt();
		period = ReadInt();
		currency_type = ReadInt();
		currency_id = ReadInt();
		price = ReadInt();
		times = ReadInt();
		award_id = ReadInt();
		finish_clear = ReadInt();

        return true;
    }

    /// <summary>
    /// Parses once and then returns the same list instance, so later changes to
    /// invisible_server_list are not picked up and callers editing the list edit the cache.
    /// </summary>
    public List<int> GetInvisibleServer()
    {
        if (invisibleServer == null)
        {
            invisibleServer = new List<int>();
            string[] servers = invisible_server_list.Split(',');
            int serverId = 0;
            for (int i = 0; i < servers.Length; i++)
            {
                // Entries that fail to parse are skipped, e.g. "3,abc,7" gives [3, 7] and an empty
                // string gives an empty list.
                if (int.TryParse(servers[i], out serverId))
                {
                    invisibleServer.Add(serverId);
                }
            }

        }
        return invisibleServer;
    }
}
