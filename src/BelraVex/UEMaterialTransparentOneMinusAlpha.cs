/*
 * One-minus-alpha blended skin effect. Begin requires a TransparentOneMinusAlphaParam and copies
 * its AlphaFactor. CreateMaterial then writes that factor to _AlphaFactor when the shader has that
 * property.
 */
using UnityEngine;

namespace BelraVex
{
public class TransparentOneMinusAlphaParam : MaterialParam
{
    public bool OneMinusAlpha = false;
    public float AlphaFactor = 1f;

    public TransparentOneMinusAlphaParam(UEEntity entity) : base(entity)
    {
    }
}

public class UEMaterialTransparentOneMinusAlpha : UEMaterial
{
    protected float mAlphaFactor = 1f;

	public UEMaterialTransparentOneMinusAlpha()
	{
        mShaderName = "shader&UEShader&Transparent&Skin_rgb_blend_OneMinusAlpha";
        mMaterialType = UEMaterialType.TransparentOneMinusAlpha;
	}

    public override bool Begin(MaterialParam param)
    {
        TransparentOneMinusAlphaParam param1 = param as TransparentOneMinusAlphaParam;
        if (param1 == null)
        {
            // Any other parameter type fails Begin without calling the base setup.
            return false;
        }

        // Stored before base.Begin runs.
        mAlphaFactor = param1.AlphaFactor;

        return base.Begin(param);
    }

    protected override bool CreateMaterial(string shaderName)
	{
        base.CreateMaterial(shaderName);

        if (null != mMaterial && mMaterial.HasProperty("_AlphaFactor"))
        {
            mMaterial.SetFloat("_AlphaFactor", mAlphaFactor);
        }

		// Reports success even when base creation produced no material.
		return true;
	}
}
}
