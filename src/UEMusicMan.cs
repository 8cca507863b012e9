using System;

/// <summary>
/// Background music of the game: the current map's own music by default.
/// </summary>
public class UEMusicMan
{
    /// <summary>
    /// Back to the music of the map the host is in.
    /// </summary>
    public void PlayDefaultMusic()
    {
        throw new NotImplementedException();
    }
}
