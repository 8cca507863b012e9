/*
 * Unsigned counter that fills toward period. While pause is set, increments and decrements are
 * ignored, but Reset still applies. IsFull compares with >=, so a period of 0 is always full.
 */
using UnityEngine;

public class UECounter
{
    public uint counter = 0;
    public uint period = 0;
    public bool pause = false;


    public bool IsFull()
    {
        return (counter >= period);
    }

    public void Reset(bool full = false)
    {
        counter = full ? period : 0;
    }

    public bool IncCounter(uint cnt)
    {
        if (!pause)
        {
            counter += cnt;
        }
        return IsFull();
    }
    public void DecCounter(uint cnt)
    {
        if (pause)
        {
            return;
        }

        // Clamps at zero instead of wrapping the uint. Example: counter 3 minus 5 gives 0.
        if (counter <= cnt)
        {
            counter = 0;
        }
        else
        {
            counter -= cnt;
        }
    }
}
