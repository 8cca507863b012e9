using System.Collections.Generic;

/// <summary>The wedding cars of the world: one per couple parading, ticked until its parade ends.</summary>
public class UEWeddingCarMan : UEManager
{
    public class WeddingParam
    {
        public long BrideId;
        public long GroomId;
    }

    private List<UEWeddingCar> mCars = new List<UEWeddingCar>();

    public UEWeddingCarMan(UEWorld world)
        : base(world)
    {
    }

    public List<UEWeddingCar> GetCars()
    {
        return mCars;
    }

    /// <summary>
    /// A couple's parade (PLAYER_CRUISE_START): a car is made for them unless one already runs,
    /// and starts at the time passed since the server's start time.
    /// </summary>
    public void Parade(long brideId, long groomId, int startTime, int weddingIndex)
    {
        for (int i = 0; i < mCars.Count; i++)
        {
            if (mCars[i].GetBrideId() == brideId && mCars[i].GetGroomId() == groomId)
            {
                return;
            }
        }
        UEWeddingCar car = new UEWeddingCar(new WeddingParam { BrideId = brideId, GroomId = groomId });
        mCars.Add(car);
        int passed = UEGlobal.GetGame().GetServGMTTime() - startTime;
        car.Parade(passed > 0 ? (uint)passed * 1000u : 0u, weddingIndex);
    }

    /// <summary>Ticks the cars; a car whose parade is over is released.</summary>
    public override void Tick(uint deltime)
    {
        for (int i = mCars.Count - 1; i >= 0; i--)
        {
            UEWeddingCar car = mCars[i];
            car.Tick(deltime);
            if (!car.IsParade)
            {
                car.Release();
                mCars.RemoveAt(i);
            }
        }
    }

    public override bool OnLeaveWorld()
    {
        for (int i = 0; i < mCars.Count; i++)
        {
            mCars[i].Release();
        }
        mCars.Clear();
        return base.OnLeaveWorld();
    }
}
