/*
 * Serializable data for one terrain chunk, linked to the TerrainDataInfo that owns it.
 */
using UnityEngine;
using System;

[Serializable]
public class ChunkInfo
{
    /// <summary>
    /// Starts at -1 until the owner assigns an index.
    /// </summary>
    public int mIndex = -1;
    public Vector2 mOffset;
    public string ChunkName = string.Empty;
    public Vector2 MaxChunk;
    public TerrainDataInfo mParent;

    public ChunkInfo(TerrainDataInfo parent)
    {
        mParent = parent;
    }
}
