/*
 * Blended transparent skin effect that sets only its shader name and material type.
 */
using UnityEngine;

namespace BelraVex
{
public class UEMaterialTransparent : UEMaterial
{
	public UEMaterialTransparent()
	{
		mShaderName = "shader&UEShader&Transparent&Skin_rgb_blend";
        mMaterialType = UEMaterialType.Transparent;
	}

}
}
