/*
 * Orange rim-light overlay on the culloff invincible shader. CreateMaterial sets the two rim
 * colors and powers only when base creation succeeds and a material exists. Update calls
 * OnDisabled on every frame that the effect is disabled while mMaterial is non-null.
 */
using UnityEngine;

namespace BelraVex
{
public class UEMaterialInvincible : UEMaterial
{

	// 参数
	Color rimColor = new Color(1.0f, 0.4745098f, 0.0f, 1.0f);
	float rimPower = 2.03214f;

	Color rimColor1 = new Color(1.0f, 0.78431374f, 0.23529412f, 1.0f);
	float rimPower1 = 2.55178f;

	public UEMaterialInvincible()
	{
		mShaderName = "shader&UEShader&Transparent&Skin_invincible_culloff";
		mMaterialType = UEMaterialType.Invincible;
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
