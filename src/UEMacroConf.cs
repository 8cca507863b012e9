using UnityEngine;
using BelraVex;

/// <summary>
/// Shaders the effects use, loaded by resource path.
/// </summary>
public static class UEMacroConf
{
    public static Shader GetShader(string path)
    {
        Shader shader = BelraVexRoot.ResMgr.GetAsset(path) as Shader;
        if (shader == null)
        {
            UELogMan.LogError("UEMacroConf: cannot find shader " + path);
        }
        return shader;
    }
}
