// Replaces NGUI's UIAtlas: a named list of sprites and the material they are cut from.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] private Material material;
    [SerializeField] private List<UISpriteData> mSprites = new List<UISpriteData>();

    public Material spriteMaterial
    {
        get { return material; }
        set { material = value; }
    }

    public Texture texture
    {
        get { return material != null ? material.mainTexture : null; }
    }

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
        set { mSprites = value ?? new List<UISpriteData>(); }
    }

    /// <summary>
    /// The sprite of that name, or null.
    /// </summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        for (int i = 0; i < mSprites.Count; i++)
        {
            if (mSprites[i] != null && mSprites[i].name == name)
            {
                return mSprites[i];
            }
        }
        return null;
    }

}
