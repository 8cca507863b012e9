/*
 * Resolves a shader by name to a resource path and loads it through UEMacroConf. Names known to
 * the switch map to a standard name, which is formatted into either the NGUI shader folder path or
 * the custom UI folder path. Unknown names give a null path, and Find then returns null.
 */
using UnityEngine;

public class UIShaderFinder
{
    /// <summary>
    /// {0} receives the standard shader name; for example, "Unlit - Text" becomes
    /// "shader&amp;UI&amp;NGUIShaders&amp;Unlit - Text".
    /// </summary>
    private const string NGUI_SHADER_PATH_FORMAT = "shader&UI&NGUIShaders&{0}";
    /// <summary>
    /// Used for shaders flagged as not NGUI; for example, "UI_Mask" becomes
    /// "shader&amp;UI&amp;UI_Mask".
    /// </summary>
    private const string CUSTOM_UI_SHADER_PATH_FORMAT = "shader&UI&{0}";

    public static Shader Find(string name)
    {
        // 获得Shader的完整路径名称
        string shaderPath = GetShaderPathByName(name);

        // 载入Shader
        if (!string.IsNullOrEmpty(shaderPath))
        {
            // Only names mapped in GetShaderPathByName reach this load.
            return UEMacroConf.GetShader(shaderPath);
        }

        // 由于不能直接调用Shader.Find函数来载入Shader，这样会无法载入非Shader目录下的Shader
        // 因此这里返回空
        return null;
    }

    /// <summary>
    /// Returns the formatted path for a recognized name and null for any other name, including
    /// null, since a null string matches no case.
    /// </summary>
    private static string GetShaderPathByName(string name)
    {
        string shaderPath = null;
        string standardShaderName = null;
        // Defaults to the NGUI folder; only the cases that set this to false use the custom
        // folder.
        bool isNGUIShader = true;

        switch (name)
        {
            // Public NGUI names map by replacing the slash with " - ", so "Unlit/Premultiplied
            // Colored" becomes "Unlit - Premultiplied Colored".
            case "Unlit/Premultiplied Colored":
                standardShaderName = "Unlit - Premultiplied Colored";
                break;
            // Hidden variants drop the "Hidden/" prefix before the same conversion.
            case "Hidden/Unlit/Premultiplied Colored (TextureClip)":
                standardShaderName = "Unlit - Premultiplied Colored (TextureClip)";
                break;
            // Numbered variants keep their number at the end of the standard name.
            case "Hidden/Unlit/Premultiplied Colored 1":
                standardShaderName = "Unlit - Premultiplied Colored 1";
                break;
            case "Hidden/Unlit/Premultiplied Colored 2":
                standardShaderName = "Unlit - Premultiplied Colored 2";
                break;
            case "Hidden/Unlit/Premultiplied Colored 3":
                standardShaderName = "Unlit - Premultiplied Colored 3";
                break;
            // Text shaders follow the same pattern and also resolve to the NGUI folder.
            case "Unlit/Text":
                standardShaderName = "Unlit - Text";
                break;
            case "Hidden/Unlit/Text (TextureClip)":
                standardShaderName = "Unlit - Text (TextureClip)";
                break;
            case "Hidden/Unlit/Text 1":
                standardShaderName = "Unlit - Text 1";
                break;
            case "Hidden/Unlit/Text 2":
                standardShaderName = "Unlit - Text 2";
                break;
            case "Hidden/Unlit/Text 3":
                standardShaderName = "Unlit - Text 3";
                break;
            // The Transparent Colored family maps the same way, including its TextureClip and
            // numbered variants.
            case "Unlit/Transparent Colored":
                standardShaderName = "Unlit - Transparent Colored";
                break;
            // The packed TextureClip name keeps both parenthesized parts in order.
            case "Unlit/Transparent Colored (Packed) (TextureClip)":
                standardShaderName = "Unlit - Transparent Colored (Packed) (TextureClip)";
                break;
            case "Hidden/Unlit/Transparent Colored (TextureClip)":
                standardShaderName = "Unlit - Transparent Colored (TextureClip)";
                break;
            // With a space before "(Top)", this family goes to the NGUI folder; the spelling with
            // no space, further down, goes to the custom folder.
            case "Unlit/Transparent Colored (Top)":
                standardShaderName = "Unlit - Transparent Colored (Top)";
                break;
            case "Hidden/Unlit/Transparent Colored (Top) 1":
                standardShaderName = "Unlit - Transparent Colored (Top) 1";
                break;
            case "Hidden/Unlit/Transparent Colored (Top) 2":
                standardShaderName = "Unlit - Transparent Colored (Top) 2";
                break;
            case "Hidden/Unlit/Transparent Colored (Top) 3":
                standardShaderName = "Unlit - Transparent Colored (Top) 3";
                break;
            case "Hidden/Unlit/Transparent Colored 1":
                standardShaderName = "Unlit - Transparent Colored 1";
                break;
            case "Hidden/Unlit/Transparent Colored 2":
                standardShaderName = "Unlit - Transparent Colored 2";
                break;
            case "Hidden/Unlit/Transparent Colored 3":
                standardShaderName = "Unlit - Transparent Colored 3";
                break;
            // Alpha variants resolve to the NGUI folder as well.
            case "Unlit/Transparent Colored Alpha":
                standardShaderName = "Unlit - Transparent Colored Alpha";
                break;
            case "Hidden/Unlit/Transparent Colored Alpha 1":
                standardShaderName = "Unlit - Transparent Colored Alpha 1";
                break;
            // Masked and Packed shaders and their numbered variants map the same way.
            case "Unlit/Transparent Masked":
                standardShaderName = "Unlit - Transparent Masked";
                break;
            case "Hidden/Unlit/Transparent Masked 1":
                standardShaderName = "Unlit - Transparent Masked 1";
                break;
            case "Hidden/Unlit/Transparent Masked 2":
                standardShaderName = "Unlit - Transparent Masked 2";
                break;
            case "Hidden/Unlit/Transparent Masked 3":
                standardShaderName = "Unlit - Transparent Masked 3";
                break;
            case "Unlit/Transparent Packed":
                standardShaderName = "Unlit - Transparent Packed";
                break;
            case "Hidden/Unlit/Transparent Packed 1":
                standardShaderName = "Unlit - Transparent Packed 1";
                break;
            case "Hidden/Unlit/Transparent Packed 2":
                standardShaderName = "Unlit - Transparent Packed 2";
                break;
            case "Hidden/Unlit/Transparent Packed 3":
                standardShaderName = "Unlit - Transparent Packed 3";
                break;
            // From here on, every case sets isNGUIShader to false, so these names resolve under
            // the custom UI folder.
            case "Mobile/Particles/Additive(Top)":
                // This standard name is chosen per case rather than derived from the input name.
                standardShaderName = "Mobile-Particle-Add(Top)";
                isNGUIShader = false;
                break;
            // "UE/UI/UI_mask" resolves to "shader&UI&UI_Mask", with a capital M in the standard
            // name.
            case "UE/UI/UI_mask":
                standardShaderName = "UI_Mask";
                isNGUIShader = false;
                break;
            case "UE/UI/UI_Portrait":
                standardShaderName = "UI_Portrait";
                isNGUIShader = false;
                break;
            // This keeps the NGUI-style name conversion but loads from the custom folder.
            case "Unlit/Transparent Colored 3D Texture":
                standardShaderName = "Unlit - Transparent Colored 3D Texture";
                isNGUIShader = false;
                break;
            // Case labels are exact strings, so "Colored(Top)" and "Colored (Top)" are different
            // keys that resolve to different folders.
            case "Unlit/Transparent Colored(Top)":
                standardShaderName = "Unlit - Transparent Colored(Top)";
                isNGUIShader = false;
                break;
            case "Hidden/Unlit/Transparent Colored(Top) 1":
                standardShaderName = "Unlit - Transparent Colored(Top) 1";
                isNGUIShader = false;
                break;
            case "Hidden/Unlit/Transparent Colored(Top) 2":
                standardShaderName = "Unlit - Transparent Colored(Top) 2";
                isNGUIShader = false;
                break;
            case "Hidden/Unlit/Transparent Colored(Top) 3":
                standardShaderName = "Unlit - Transparent Colored(Top) 3";
                isNGUIShader = false;
                break;
            // This case and the next map to names that are not derived from their input.
            case "Unlit/Texture Eraser":
                standardShaderName = "UI_Eraser";
                isNGUIShader = false;
                break;
            case "Unlit/Text Dynamic (Top)":
                standardShaderName = "Dynamic Font (Top)";
                isNGUIShader = false;
                break;
        }

        // standardShaderName stays null when no case matched, which leaves shaderPath null.
        if (!string.IsNullOrEmpty(standardShaderName))
        {
            shaderPath = string.Format(isNGUIShader ? NGUI_SHADER_PATH_FORMAT : CUSTOM_UI_SHADER_PATH_FORMAT, standardShaderName);
        }

        return shaderPath;
    }
}
