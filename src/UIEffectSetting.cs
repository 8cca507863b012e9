/*
 * Sets up a spawned UI effect. It can destroy the effect after Time seconds, keeps its render
 * queue at Depth above the parent UIPanel's starting queue, and on destroy asks UIManager to
 * release the resource name given to Init. With UseDepth off, it leaves render ordering to a
 * UIEffectNode on the direct parent.
 */
using UnityEngine;

public class UIEffectSetting : MonoBehaviour 
{
    public float Time = 1f;
    public bool AutoDestroy = false;
    public bool UseDepth = true;
    public int Depth = 5;
    UIPanel mPanel;
    UIEffectRenderQueue mQueueSet;
    string mResName;
    UIEffectNode mEffectNode;
    void Start()
    {
        if (AutoDestroy)
            Destroy(gameObject, Time);
    }
    void OnDestroy()
    {
        // If Init was never called, mResName is empty and nothing is released.
        if (!string.IsNullOrEmpty(mResName))
        {
            UIManager.Instance.ReleaseEffect(mResName);
        }
    }
    public void Init(string resName)
    {
        mResName = resName;
        if (UseDepth)
        {
            ResetRenderQueue(true);
        }
        else if (transform.parent != null)
        {
            // Only the immediate parent is checked; a node that is found is cached for later Init
            // calls.
            if (mEffectNode == null)
            {
                mEffectNode = transform.parent.GetComponent<UIEffectNode>();
            }
            if (mEffectNode != null)
            {
                mEffectNode.ResetRenderQueue(true);
            }
        }
    }
    [ContextMenu("Execute")]
    void ResetRenderQueue(bool forceReset = false)
    {
        if (mPanel == null)
        {
            mPanel = UEMonoTools.FindInParents<UIPanel>(gameObject);
        }
        if (mQueueSet == null)
        {
            mQueueSet = UEMonoTools.GetOrAddComponent<UIEffectRenderQueue>(gameObject);
        }
        if (mPanel != null && mQueueSet != null)
        {
            mQueueSet.ResetOnStart = false;
            mQueueSet.includeChildren = true;
            // Example: the default Depth of 5 over a starting queue of 3000 gives 3005.
            mQueueSet.queue = mPanel.startingRenderQueue + Depth;
            mQueueSet.ResetQueue(forceReset);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing until ResetRenderQueue has cached both references, which happens in Init
        // when UseDepth is set.
        if (UseDepth && mPanel != null && mQueueSet != null && mQueueSet.queue != mPanel.startingRenderQueue + Depth)
        {
            ResetRenderQueue(false);
        }
    }

    public void Show(bool isShow)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(isShow);
        }
    }
}
