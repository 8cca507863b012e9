/*
 * Stores the current scene's PK mask and owning league id, copied as-is from the server message
 * passed to InitSceneInfo.
 */
using UnityEngine;
using GNET;
public class UESceneInfoMan
{

    public byte PKMask;
    public uint OwnerLeagueID;

    public UESceneInfoMan()
    {
    }

    public void InitSceneInfo(UEGSS2CScenePKMask cmd)
    {
        PKMask = cmd.pk_mask;
        OwnerLeagueID = cmd.owner_league_id;
    }
}
