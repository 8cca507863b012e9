/*
 * Pairs a one-shot callback with its message payload; BoardCast invokes the callback with Param
 * once, then clears it so repeat calls do nothing.
 */
using System;
using System.Runtime.CompilerServices;

namespace BelraVex
{
    using System;

    public class UEEntityCallBackData
    {
        public Action<UEEntityMessageParam> CallBack = null;
        public UEEntityMessageParam Param = new UEEntityMessageParam();

        public void BoardCast()
        {
            if (this.CallBack != null)
            {
                this.CallBack(this.Param);
                this.CallBack = null;
            }
        }
    }
}
