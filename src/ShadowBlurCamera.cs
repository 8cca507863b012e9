/*
 * Post-processes a shadow camera after it renders and passes the results to a shadow manager's
 * materials. After each render, unless the manager or its projector material is missing or the
 * level is CIRCLE_ALL, a base camera can blur its own target texture in place. It then binds that
 * texture as the projector's shadow texture and gives receiver materials the manager's shadow
 * render texture. While the manager holds shadow data, the camera then builds a
 * bias-projection-view matrix and writes it to one of two projector slots chosen by isBase; only a
 * base camera also writes it to receiver materials.
 */
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class ShadowBlurCamera : MonoBehaviour {

    /// <summary>
    /// Must be assigned for OnPostRender to do anything.
    /// </summary>
    public UEShadowManager _shadowManager;

    /// <summary>
    /// Selects the first projector matrix slot and turns on the blur and texture binding; other
    /// cameras fill the second slot.
    /// </summary>
    public bool isBase=true;
    public bool isEnableBlur = false;

    private Matrix4x4 _BPV;

    private Material mShadowBlurMaterial = null;

    /// <summary>
    /// Created on first access from the shader looked up through UEMacroConf and kept until
    /// OnDestroy.
    /// </summary>
    protected Material shadowBlurMaterial
    {
        get
        {
            if (mShadowBlurMaterial == null)
            {
                Shader shader = UEMacroConf.GetShader("shader&ImageEffect&ShadowBlur");
                mShadowBlurMaterial = new Material(shader);
            }
            return mShadowBlurMaterial;
        }
    }

    /// <summary>
    /// Reading the property creates the material if it does not exist yet.
    /// </summary>
    public bool IsShadowSupported()
    {
        if (!shadowBlurMaterial)
        {
            return false;
        }

        if (!shadowBlurMaterial.shader)
        {
            return false;
        }

        return shadowBlurMaterial.shader.isSupported;
    }

    protected Camera mCurCamera;

    void Awake()
    {
        mCurCamera = GetComponent<Camera>();
    }

    void OnPostRender()
    {
        if (_shadowManager == null ||
            _shadowManager.ProjectorMaterial == null ||
            mCurCamera == null)
        {
            return;
        }
        if (_shadowManager.GetShadowLv() == UEShadowManager.ShadowLv.CIRCLE_ALL)
        {
            return;
        }

        if (isBase)
        {
            if (isEnableBlur && IsShadowSupported())
            {
                // Blur pass 0 renders into a temporary texture of the same size and format with no
                // depth buffer, then copies back, so the camera's own target holds the blurred
                // shadow.
                RenderTexture src = mCurCamera.targetTexture;
                RenderTexture tmp = RenderTexture.GetTemporary(src.width, src.height, 0, src.format);
                Graphics.Blit(src, tmp, shadowBlurMaterial, 0);
                Graphics.Blit(tmp, src);
                RenderTexture.ReleaseTemporary(tmp);
            }
            _shadowManager.ProjectorMaterial.SetTexture(UEMaterialUtil.Property_ShadowTex, mCurCamera.targetTexture);
            List<Material> matsAll = _shadowManager.GetShadowReceiverMaterials();
            if (matsAll != null)
            {
                for (int i = 0; i < matsAll.Count; ++i)
                {
                    if (matsAll[i] != null)
                    {
                        matsAll[i].SetTexture(UEMaterialUtil.Property_ShadowTex, _shadowManager.GetShadowRT());
                    }
                }
            }
        }
        // Nothing is written while the manager has no shadow data entries.
        if (_shadowManager.GetShadowLv() != UEShadowManager.ShadowLv.CIRCLE_ALL && _shadowManager._shadowData.Count>0)//阴影质量不为低才设置
        {
            // Order matters: world points pass through the view matrix first, then the projection,
            // then the bias matrix.
            _BPV = UEShadowManager.GetInstance().BiasMatrix * mCurCamera.projectionMatrix * mCurCamera.worldToCameraMatrix;
            _shadowManager.ProjectorMaterial.SetMatrix(isBase ? UEMaterialUtil.Property_ProjectorMatrix : UEMaterialUtil.Property_ProjectorMatrix2, _BPV);
            List<Material> matsAll = _shadowManager.GetShadowReceiverMaterials();
            if (matsAll != null)
            {
                for (int i = 0; i < matsAll.Count; ++i)
                {
                    if (matsAll[i] != null && isBase)
                    {
                        matsAll[i].SetMatrix(UEMaterialUtil.Property_ProjectorMatrix, _BPV);
                    }
                }
            }
            _shadowManager.SetShadowReceiverObjMaterial();
        }
    }

    /// <summary>
    /// Destroys the material only if the getter created one.
    /// </summary>
    void OnDestroy()
    {
        if (mShadowBlurMaterial != null)
        {
            UEMonoTools.Destroy(mShadowBlurMaterial, false);
            mShadowBlurMaterial = null;
        }
    }
}
