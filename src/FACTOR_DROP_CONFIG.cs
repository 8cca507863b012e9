/*
 * Reads a drop configuration: a time window made of two six-field TimeStruct values, a factor, and
 * four fixed lists of 100 ids each. The window is read first even though its field is declared
 * last, so the stream order differs from the field order.
 */
using System.IO;
using UnityEngine;

public class FACTOR_DROP_CONFIG : DATA_CONFIG
{
  public class open_time_type
  {
    public int time_type;
    /// <summary>
    /// TimeStruct is a value type, so these initializers only hold zeroed values until load_data
    /// overwrites them.
    /// </summary>
    public TimeStruct start_time = new TimeStruct();
    public TimeStruct end_time = new TimeStruct();
    public void load_data(BinaryReader br)
    {
      time_type=br.ReadInt32();
      start_time=new TimeStruct();
      start_time.year=br.ReadInt32();
      start_time.month=br.ReadInt32();
      start_time.day=br.ReadInt32();
      start_time.hour=br.ReadInt32();
      start_time.min=br.ReadInt32();
      start_time.wday=br.ReadInt32();
      end_time=new TimeStruct();  
      end_time.year=br.ReadInt32();
      end_time.month=br.ReadInt32();
      end_time.day=br.ReadInt32();
      end_time.hour=br.ReadInt32();
      end_time.min=br.ReadInt32();
      end_time.wday=br.ReadInt32();   
    }
  }
  public struct TimeStruct
  {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int min;
        public int wday;
  }
  public int factor;
  public int [] instance_tid;
  public int [] world_tid;
  public int [] task_tid;
  public int [] drop_tid;
  public open_time_type open_time = new open_time_type();
  
  public FACTOR_DROP_CONFIG()
  {
    
  }
  /// <summary>
  /// Consumes 52 bytes for the window (the type plus twelve ints), 4 for factor, then 4 × 100 × 4 =
  /// 1600 bytes, 1656 bytes in total. The four arrays are reallocated on each call and stay null
  /// until load_data runs.
  /// </summary>
  public override void load_data(BinaryReader br)
  {
    open_time.load_data(br);
    factor=br.ReadInt32();
    // All four lists share this size, so changing it changes how many bytes each list consumes.
    int num = 100;
    instance_tid=new int[num];
    for(int i=0;i<instance_tid.Length;i++)
    {
      instance_tid[i] = br.ReadInt32();
    }
    world_tid = new int[num];
    for(int i=0;i<world_tid.Length;i++)
    {
      world_tid[i] = br.ReadInt32();
    }
    task_tid = new int[num];
    for(int i=0;i<task_tid.Length;i++)
    {
      task_tid[i] = br.ReadInt32();
    }
    drop_tid = new int[num];
    for(int i=0;i<drop_tid.Length;i++)
    {
      drop_tid[i] = br.ReadInt32();
    }
  }
}
