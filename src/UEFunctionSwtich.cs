using System;
using System.Collections.Generic;
using UnityEngine;

public class UEFunctionSwtich
{
    static UEFunctionSwtich sInstance;

    public static UEFunctionSwtich Get()
    {
        if (sInstance == null)
        {
            sInstance = new UEFunctionSwtich();
        }
        return sInstance;
    }

    // the switches the server sent, one bit a function
    public ulong FuncMask;

    public bool CheckFuncSwitch(FUNC_TYPE type)
    {
        throw new NotImplementedException();
    }

    public enum FUNC_TYPE
    {
        FUNC_ACCOUNT_FRIEND,
        FUNC_BATTLE,
        FUNC_CASHPAY_DOUBLECHECK,
        FUNC_CLIENT_SERVICE,
        FUNC_GIFT_CARD,
        FUNC_GRAB_RANKLIST,
        FUNC_GSCMD_NO_STATE_CHECK,
        FUNC_OPEN_3DTOUCH,
        FUNC_OPEN_CHARGE,
        FUNC_OPEN_SDK_WINDOW,
        FUNC_OPEN_SPREAD,
        FUNC_OPEN_VIP,
        FUNC_SHOW_6YUAN_WELFARE,
    }
}
