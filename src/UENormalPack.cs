using System.Collections.Generic;

/// <summary>
/// Pack class for normal items
/// </summary>
public class UENormalPack : UEInventory {
    /// <summary>
    /// The can-use check runs at most once per interval, counted from the game tick time.
    /// </summary>
    public const int CAN_USE_CHECK_INTERVAL = 1000;// ms

    List<int> _canUseCheckSet;
    UECounter _counter;

    /// <summary>
    /// Constructor of UENormalPack
    /// </summary>
    public UENormalPack() {
        _counter = new UECounter();
        _canUseCheckSet = new List<int>();
    }

    /// <summary>
    /// Init the pack
    /// </summary>
    /// <param name="size">The pack size</param>
    /// <param name="ivtrType">the pack's type</param>
    /// <returns>whether init successful</returns>
    public override bool Init(int size, IVTR_TYPE ivtrType = IVTR_TYPE.IVTR_INVALID) {
        // The period is set before the base Init, so the counter is ready before the first DoTick.
        _counter.period = CAN_USE_CHECK_INTERVAL;
        return base.Init(size, ivtrType);
    }

    /// <summary>
    /// Release the pack
    /// </summary>
    public override void Release() {
        base.Release();
    }

    /// <summary>
    /// Each frame tick
    /// </summary>
    public override void DoTick() {
        // The counter is reset only after the check fires, so leftover time does not carry into
        // the next interval.
        if (_counter.IncCounter(UEGlobal.GetGame().TickTime)) {
            CheckItemCanUseNotify();
            _counter.Reset(false);
        }
        base.DoTick();
    }

    /// <summary>
    /// When receive the server's update pack message.
    /// </summary>
    /// <param name="packType">the pack's type</param>
    /// <param name="isReload">whether reload</param>
    /// <param name="slot">slot which has been updated</param>
    void OnPackUpdate(IVTR_TYPE packType, bool isReload, int slot) {
        // Updates for other pack types, or updates that arrive before the pack is ready, are
        // ignored.
        if (!IsReady() || mIvtrType != packType)
            return;

        if (!isReload)
            return;
    }

    /// <summary>
    /// With an empty check set this returns at once.
    /// </summary>
    void CheckItemCanUseNotify() {
        if (_canUseCheckSet.Count == 0)
            return;
    }
}
