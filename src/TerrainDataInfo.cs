/*
 * Keeps a terrain's chunk grid size and per-chunk records, and converts positions into a frame
 * centred on the terrain. In Start, when the scene has any lightmaps, the MeshRenderer of each
 * direct child gets LightMapIndex. UpdatePos pins the object to the world origin with no rotation.
 * AddChunk builds a ChunkInfo from MaxChunk and the x and z of a position, then appends it to
 * mChunkList.
 */
using System.Reflection;
using System.Collections.Generic;
using System;
using UnityEngine;
using BelraVex;

[ObfuscationAttribute(Exclude = true)]
[ExecuteInEditMode]
public class TerrainDataInfo : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    public int mChunkXCount;

    [HideInInspector]
    [SerializeField]
    public int mChunkZCount;

    [HideInInspector]
    [SerializeField]
    public Vector2 MaxChunk = new Vector2(16, 16);

    [HideInInspector]
    [SerializeField]
    public Vector2 SizePerVert = Vector2.zero;

    [HideInInspector]
    [SerializeField]
    public List<ChunkInfo> mChunkList = new List<ChunkInfo>();
    public int LightMapIndex = 0;

    public TerrainDataInfo()
	{
	}

	void Awake()
	{
	}
	// Use this for initialization
	void Start()
	{
        // With no lightmaps in the scene, the child renderers keep their own lightmap index.
        if (LightmapSettings.lightmaps.Length == 0)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform chunk = transform.GetChild(i);
            MeshRenderer render = chunk.GetComponent<MeshRenderer>();
            render.lightmapIndex = this.LightMapIndex;
        }
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void UpdatePos()
	{
		if (gameObject.transform.position.Equals(Vector3.zero) == false)
		{
			gameObject.transform.position = Vector3.zero;
		}

		if (gameObject.transform.rotation.Equals(Quaternion.identity) == false)
		{
			gameObject.transform.rotation = Quaternion.identity;
		}
	}

	public void Clear()
	{
		mChunkList.Clear();
	}

	public void AddChunk(int index, Vector3 pos, string name)
	{
		ChunkInfo chunkInfo = new ChunkInfo(this);
        chunkInfo.ChunkName = name;
        chunkInfo.mIndex = index;
        chunkInfo.MaxChunk = MaxChunk;
		chunkInfo.mOffset = new Vector2(pos.x, pos.z);
		mChunkList.Add(chunkInfo);
	}

	public float GetXPosInOffset(float data)
	{
		if (GetTerrainXSize() == 0f)
		{
			return 0f;
		}
		// Centres x on the terrain: with 4 chunks of 16 the size is 64, so data 10 becomes 10 - 32
		// = -22. A zero-size terrain returns 0.
		return data - GetTerrainXSize() / 2;
	}   

	public float GetZPosInOffset(float data)
	{
		if (GetTerrainZSize() == 0f)
		{
			return 0f;
		}
        // Z is mirrored and shifted back by one chunk: with 4 chunks of 16 the size is 64, so data
        // 10 becomes 32 - 10 - 16 = 6.
        return GetTerrainZSize() / 2 - data - MaxChunk.y;
	}

	// 以实际宽度格数计算
	public float GetTerrainXSize() { return (mChunkXCount * MaxChunk.x); }
	/// <summary>
	/// Each size is the chunk count times MaxChunk on that axis, for example 4 × 16 = 64.
	/// </summary>
	public float GetTerrainZSize() { return (mChunkZCount * MaxChunk.y); }
}
