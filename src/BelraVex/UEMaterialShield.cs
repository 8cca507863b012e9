/*
 * Blue rim-light overlay with a deep blue inner layer and a pale cyan outer layer. CreateMaterial
 * sets both colors and powers only after a successful base creation, and Update calls OnDisabled
 * every frame while disabled with a material present.
 */
using UnityEngine;

namespace BelraVex
{
public class UEMaterialShield : UEMaterial
{
	Color rimColor = new Color(0f, 139f/255f, 1f, 1f);
	float rimPower = 1.85892f;

	Color rimColor1 = new Color(148f/255f, 246f/255f, 1f, 1f);
	float rimPower1 = 2.725f;

    public UEMaterialShield()
	{
        mShaderName = "shader&UEShader&Transparent&Skin_invincible_culloff";
        mMaterialType = UEMaterialType.Shield;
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
