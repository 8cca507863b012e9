/*
 * Rewrites the render queue of transparent materials to the configured queue value. It acts on
 * this object's renderer, or on the renderers of it and its children when includeChildren is set.
 * The renderer cache is rescanned only when forced or when Changed finds it empty or holding a
 * destroyed renderer. Every material instance touched is kept in a list and destroyed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEffectRenderQueue : MonoBehaviour {
	
    public const int TRANSPARENT_RENDER_QUEUE_MIN = 3000;

    public bool ResetOnStart = true;
    public bool includeChildren = false;

    public int queue = 2000;
    /// <summary>
    /// Cached renderers, used only when includeChildren is true.
    /// </summary>
    Renderer[] mChildRenderers;

    /// <summary>
    /// 材质实例
    /// </summary>
    private List<Material> mMaterials = new List<Material>();


    void Start()
    {
        if (ResetOnStart == true)
        {
            ResetQueue( true );
        }
    }

    public bool Changed()
    {
        bool result = false;

        if (mChildRenderers == null || mChildRenderers.Length == 0)
        {
            result = true;
        }
        else
        {
            for (int i = 0; i < mChildRenderers.Length; ++i)
            {
                // Unity's null check also catches renderers that have been destroyed, so a removed
                // child triggers a rescan.
                if (mChildRenderers[i] == null)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    [ContextMenu( "Execute" )]
    public bool ResetQueue( bool forceReset = false )
    {
        if( includeChildren == true )
        {

            if ( forceReset == true || Changed() == true)
            {
                mChildRenderers = this.gameObject.GetComponentsInChildren<Renderer>(); 
            }

            if ( mChildRenderers != null && mChildRenderers.Length > 0 )
            {
                for( int i = 0;i < mChildRenderers.Length; ++i)
                {
                    if (mChildRenderers[i] != null)
                    {
                        // Reading Renderer.materials yields per-renderer material instances, which
                        // is why each one is recorded for destruction later.
                        Material[] materials = mChildRenderers[i].materials;
                        for (int j = 0; j < materials.Length; ++j)
                        {
                            mMaterials.Add(materials[j]);
                        }
                        SetRenderQueue(materials, queue);
                    }
                }
            }
            else
            {
                // Returns false only when includeChildren is on and no renderer was found; the
                // single-renderer path returns true even when there is no renderer.
                return false;
            }
        }
        else
        {
            if (null != this.gameObject.GetComponent<Renderer>())
            {
                Material[] materials = this.gameObject.GetComponent<Renderer>().materials;
                for (int j = 0; j < materials.Length; ++j)
                {
                    mMaterials.Add(materials[j]);
                }
                SetRenderQueue(materials, queue);
            }
        }
        return true;
    }

    private void SetRenderQueue(Material[] matArray , int queue)
    {
        if( matArray == null )
        {
            return;
        }
        for (int i = 0; i < matArray.Length; ++i)
        {
            // Only materials already at or above 3000 are changed. With queue 2000, a material at
            // 3000 moves to 2000, while one at 2450 is left as it is.
            if (null != matArray[i] && matArray[i].renderQueue >= TRANSPARENT_RENDER_QUEUE_MIN)
            {
                matArray[i].renderQueue = queue;
            }
        }
    }

    /// <summary>
    /// 由于材质实例的统一销毁没有做，这里永久解决该问题
    /// </summary>
    void OnDestroy()
    {
        mChildRenderers = null;
        if(mMaterials != null)
        {
            for(int i = 0; i < mMaterials.Count; ++i)
            {
                if(mMaterials[i] != null)
                {
                    Destroy(mMaterials[i]);
                    mMaterials[i] = null;
                }
            }
            mMaterials = null;
        }
    }
}
