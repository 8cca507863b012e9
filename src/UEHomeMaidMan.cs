using System;

/// <summary>The maids of the host's house: the get and activate replies.</summary>
public class UEHomeMaidMan
{
    public bool Init()
    {
        return true;
    }

    public void OnMsgHomeGetMaidRe(UEGSS2CHomeGetMaidRe cmd)
    {
        throw new NotImplementedException();
    }

    public void OnMsgHomeActiveMaidRe(UEGSS2CHomeActiveMaidRe cmd)
    {
        throw new NotImplementedException();
    }
}
