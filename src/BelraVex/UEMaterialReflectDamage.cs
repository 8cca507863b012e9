/*
 * Red rim-light overlay whose two rim layers share one color but use different powers.
 * CreateMaterial applies them after base creation succeeds, and Update repeats OnDisabled for as
 * long as the effect is disabled and still holds a material.
 */
using UnityEngine;

namespace BelraVex
{
public class UEMaterialReflectDamage : UEMaterial
{
	Color rimColor = new Color(171f/255f, 31f/255f, 25f/255f, 1f);
	float rimPower = 1.68571f;

	Color rimColor1 = new Color(171f/255f, 31f/255f, 25f/255f, 1f);
	float rimPower1 = 3.07142f;

    public UEMaterialReflectDamage()
	{
		mShaderName = "shader&UEShader&Transparent&Skin_invincible_culloff";
		mMaterialType = UEMaterialType.ReflectDamage;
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
