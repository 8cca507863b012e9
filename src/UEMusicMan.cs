using BelraVex;

/// <summary>
/// Background music of the game: the current map's own music by default.
/// </summary>
public class UEMusicMan
{
    /// <summary>
    /// Back to the music of the map the host is in (none when the map has none).
    /// </summary>
    public void PlayDefaultMusic()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        InstanceInfo info = world != null ? world.InstInfo : null;
        if (info == null || string.IsNullOrEmpty(info.BackMusic) || BelraVexRoot.SoundMan == null)
            return;

        BelraVexRoot.SoundMan.PlayMusic(info.BackMusic);
    }
}
