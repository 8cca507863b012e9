using System;

/// <summary>NPC talks (TALK_PROC) shown in the normal dialog and the player's clicks through them.</summary>
public class UEDialogMan
{
    public void ShowTalk(uint talkId, UETalkType type, string msg = null)
    {
        throw new NotImplementedException();
    }

    public void ClickDialog(uint talkId)
    {
        throw new NotImplementedException();
    }
}
