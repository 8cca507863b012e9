/// <summary>
/// Names three global shader properties, two light positions and a directional light.
/// ResetHomeShaderProperties sets all three to zero with Shader.SetGlobalVector, so every shader
/// that reads them sees zero.
/// </summary>
public class ShaderDef
{
    public const string HOME_PROPERTIES_LIGHT_0 = "_LightPostion0";
    public const string HOME_PROPERTIES_LIGHT_1 = "_LightPostion1";
    public const string HOME_PROPERTIES_DIRLIGHT = "_DirLight";

    public static void ResetHomeShaderProperties()
    {
        UnityEngine.Shader.SetGlobalVector(ShaderDef.HOME_PROPERTIES_LIGHT_0, UnityEngine.Vector4.zero);
        UnityEngine.Shader.SetGlobalVector(ShaderDef.HOME_PROPERTIES_LIGHT_1, UnityEngine.Vector4.zero);
        UnityEngine.Shader.SetGlobalVector(ShaderDef.HOME_PROPERTIES_DIRLIGHT, UnityEngine.Vector3.zero);
    }
}
