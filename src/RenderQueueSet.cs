/*
 * Gives the materials of this object's renderer, or of every renderer beneath it when setChild is
 * on, one render queue value. It runs on Start when ResetOnStart is set, or on demand from the
 * component's Execute context menu entry.
 */
using UnityEngine;

/// <summary>
/// set the target's renderQueue by editor;
/// </summary>
public class RenderQueueSet : MonoBehaviour {
	
	public bool setChild = false;
	public bool ResetOnStart = true;
	public int queue = 2000;
	private Renderer[] mChildRenderers;
	
	void Start () {
		if(ResetOnStart)
            ResetQueue();
	}
	
	[ContextMenu("Execute")]
	public void ResetQueue(){
		if(setChild)
        {
            // Child renderers are gathered only on the first call and then kept, so renderers
            // added under this object later are not updated.
            if(mChildRenderers == null)
            {
                mChildRenderers = gameObject.GetComponentsInChildren<Renderer>();
            }
            if (mChildRenderers.Length > 0)
            {
                for (int i = 0; i < mChildRenderers.Length; i++)
                {
                    if (mChildRenderers[i] != null)
                        SetRenderQueue(mChildRenderers[i].materials, queue);
                }
            }	
		}
        else if (null != this.gameObject.GetComponent<Renderer>())
            SetRenderQueue(this.gameObject.GetComponent<Renderer>().materials, queue);
	}
		
	private void SetRenderQueue(Material[] matArray,int queue)
	{
		if(matArray == null)
			return;
		for (int i = 0; i < matArray.Length; ++i)
		{
			// Empty slots in the material array are skipped.
			if (null != matArray[i])
				matArray[i].renderQueue = queue;
		}
    }
}
