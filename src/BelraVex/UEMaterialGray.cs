/*
 * Gray dialog skin effect that sets only its shader name and material type.
 */
using UnityEngine;

namespace BelraVex
{
public class UEMaterialGray : UEMaterial
{
	public UEMaterialGray()
	{
		mShaderName = "shader&UEShader&Skin_Dialog_Gray";
		mMaterialType = UEMaterialType.Gray;
	}
}
}
