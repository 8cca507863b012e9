/*
 * Base class for the world's object managers: each holds its owning world, a type id and an
 * optional root GameObject, and exposes virtual hooks for ticking, entering and leaving the world,
 * load-centre changes and ray or brush traces that subclasses override.
 */
using UnityEngine;

public class UEManager {
	
	public UEManager() { 
		idManger = -1;
	}
	public UEManager(UEWorld world) {
	    masterWorld = world;
	}
	public UEWorld masterWorld { get; private set; }

	public int idManger { get; set; }
    public GameObject ManObj { get; set; }

	public virtual void Tick(uint deltime) { }

	public virtual bool OnEnterWorld(UEWorld uEWorld) { return true; }

	/// <summary>
	/// Destroys the root object if one exists and clears the reference, so an override must not use
	/// ManObj after calling this.
	/// </summary>
	public virtual bool OnLeaveWorld() { 
		if (null != ManObj)
		{
			UEMonoTools.Destroy(ManObj, false);
			ManObj = null;
		}
		return true;
	}
	public virtual void OnLoadCenterChanged() { }
	public virtual bool RayTrace(BelraVex.UERayTrace pTraceInfo) { return false; }
	public virtual bool BrushTrace(BelraVex.BrushTraceInfo info) { return false; }

	public class MAN_TYPE
	{
		public const int MAN_INVALID		= -1;	// Invalid Man type
		public const int MAN_PLAYER			= 0;
		public const int MAN_NPC			= 1;
		public const int MAN_MATTER			= 2;
		public const int MAN_SUBOBJ			= 3;
		public const int MAN_WEDDINGCAR     = 4;
		public const int MAN_HOMELAND_OBJ   = 5;
		public const int MAN_FURNITURE_OBJ  = 6;
        public const int MAN_MAID           = 7;
		public const int MAN_COUNT			= 8;	// Man type count

		/// <summary>
		/// A valid type maps to its bit: MAN_MATTER (2) gives 1&lt;&lt;2 = 4. Any value outside
		/// 0..7, including MAN_INVALID, gives 0.
		/// </summary>
		public static uint GetTypeMask(int type) { return (uint)((type>-1 && type<MAN_COUNT)? (1<<type) : 0); }
	};
};
