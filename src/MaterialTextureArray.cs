/// <summary>
/// One texture a UETextureConfig puts on a material: the material's name, the texture property,
/// the texture asset, and whether it has loaded.
/// </summary>
[System.Serializable]
public class MaterialTextureArray
{
    public string MaterialName;
    public string TextureName;
    public string TexturePathName;
    public bool Loaded;
}
