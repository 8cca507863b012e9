using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostFSM
{
    /// <summary>
    /// What the player pushes on the screen (the joystick).
    /// </summary>
    public class PushState
    {
        public bool JoystickPush;
    }

    public UEHostStatePathMove GetCurStateAs_PathMove()
    {
        throw new NotImplementedException();
    }

    public UEHostPlayer HostPlayer;
    public PushState PushInfo = new PushState();
    public UESkillVisual SkillVisual;
}
