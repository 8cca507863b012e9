/*
 * Green rim-light overlay on the culloff invincible shader. CreateMaterial writes two rim colors
 * and powers onto the new material once base creation succeeds, and Update keeps calling
 * OnDisabled each frame while the effect is disabled and still holds a material.
 */
using UnityEngine;

namespace BelraVex
{
public class UEMaterialImmune : UEMaterial
{

	Color rimColor = new Color(0.101960786f, 1, 0.10980392f, 1);
	float rimPower = 1.68571f;

	Color rimColor1 = new Color(0.84313726f, 1, 0.40392157f, 1);
	float rimPower1 = 3.07142f;

	public UEMaterialImmune()
	{
		mShaderName = "shader&UEShader&Transparent&Skin_invincible_culloff";
		mMaterialType = UEMaterialType.Immune;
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
