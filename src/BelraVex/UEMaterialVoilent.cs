/*
 * Rim-light overlay with an orange inner layer and a red outer layer on the culloff invincible
 * shader. CreateMaterial applies both layers once base creation succeeds, and Update keeps calling
 * OnDisabled while the effect is disabled and mMaterial remains.
 */
using UnityEngine;

namespace BelraVex
{
public class UEMaterialVoilent : UEMaterial
{
	Color rimColor = new Color(1f, 0.4745098f, 0f, 1f);
	float rimPower = 2.03214f;

	Color rimColor1 = new Color(1f, 30f/255f, 30f/255f, 1f);
	float rimPower1 = 2.55178f;

    public UEMaterialVoilent()
	{
		mShaderName = "shader&UEShader&Transparent&Skin_invincible_culloff";
		mMaterialType = UEMaterialType.Voilent;
	}

	public override void Update()
	{
		base.Update();
		if (!Enable && null != mMaterial)
		{
			OnDisabled();
		}
	}

	protected override bool CreateMaterial(string shaderName)
	{
		bool ret = base.CreateMaterial(shaderName);

		if (ret && mMaterial != null)
		{
			mMaterial.SetColor("_RimColor", rimColor);
			mMaterial.SetFloat("_RimPower", rimPower);

            mMaterial.SetColor("_RimColor1", rimColor1);
			mMaterial.SetFloat("_RimPower1", rimPower1);
		}

		return ret;
	}
}
}
