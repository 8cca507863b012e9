/*
 * Carries a roleid, eleven int arena counters and a uclient_sid as Protocol type 665. marshal
 * writes all thirteen fields in declaration order, and unmarshal reads them in exactly that order.
 * Because the eleven counters share one type, swapping two of them in only one method would still
 * read without error but would hand each value to the other field.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetArenaInfo_Re : Protocol
{
  public long roleid;
  public int arena_rank;
  public int arena_status;
  public int arena_day_win;
  public int arena_day_total;
  public int arena_week_win;
  public int arena_week_total;
  public int arena_best_day_win;
  public int arena_best_day_total;
  public int arena_best_week_win;
  public int arena_best_week_total;
  public int arena_reset_times;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 665;
  /// <summary>
  /// Every counter starts at zero, so an instance that is never unmarshalled reports zero for all
  /// of them.
  /// </summary>
  public GetArenaInfo_Re() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    arena_rank = 0;
    arena_status = 0;
    arena_day_win = 0;
    arena_day_total = 0;
    arena_week_win = 0;
    arena_week_total = 0;
    arena_best_day_win = 0;
    arena_best_day_total = 0;
    arena_best_week_win = 0;
    arena_best_week_total = 0;
    arena_reset_times = 0;
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    // Clone copies all thirteen values by plain assignment, since none of them is a reference
    // type.
    return new GetArenaInfo_Re(){roleid = roleid, arena_rank = arena_rank, arena_status = arena_status, arena_day_win = arena_day_win, arena_day_total = arena_day_total, arena_week_win = arena_week_win, arena_week_total = arena_week_total, arena_best_day_win = arena_best_day_win, arena_best_day_total = arena_best_day_total, arena_best_week_win = arena_best_week_win, arena_best_week_total = arena_best_week_total, arena_reset_times = arena_reset_times, uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(arena_rank);
    os.marshal(arena_status);
    os.marshal(arena_day_win);
    os.marshal(arena_day_total);
    os.marshal(arena_week_win);
    os.marshal(arena_week_total);
    os.marshal(arena_best_day_win);
    os.marshal(arena_best_day_total);
    os.marshal(arena_best_week_win);
    os.marshal(arena_best_week_total);
    os.marshal(arena_reset_times);
    // uclient_sid is written after all the counters, as the last field.
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(ref arena_rank);
    os.unmarshal(ref arena_status);
    os.unmarshal(ref arena_day_win);
    os.unmarshal(ref arena_day_total);
    os.unmarshal(ref arena_week_win);
    os.unmarshal(ref arena_week_total);
    os.unmarshal(ref arena_best_day_win);
    os.unmarshal(ref arena_best_day_total);
    os.unmarshal(ref arena_best_week_win);
    os.unmarshal(ref arena_best_week_total);
    os.unmarshal(ref arena_reset_times);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Accepts negative sizes and sizes up to 256; 257 fails.
    return size < 0 || !(size > 256);
  }
}
}
