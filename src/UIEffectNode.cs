/*
 * Keeps this object's effects drawn at Depth above the nearest parent UIPanel's starting render
 * queue, through a UIEffectRenderQueue component it finds or adds. Update applies the queue again
 * whenever the panel's starting queue shifts.
 */
using UnityEngine;
using BelraVex;
public class UIEffectNode : MonoBehaviour
{
    public int Depth = 0;
    public bool UseDepth = true;
    UIPanel mPanel;
    UIEffectRenderQueue mQueueSet;
    // Use this for initialization
    void Start()
    {
        if (UseDepth)
            ResetRenderQueue(true);
    }
    [ContextMenu("Execute")]
    public bool ResetRenderQueue(bool forceReset = false)
    {
        if (!UseDepth)
        {
            return false;
        }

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
            // Example: a panel starting queue of 3000 with Depth 2 gives queue 3002.
            mQueueSet.queue = mPanel.startingRenderQueue + Depth;
            return mQueueSet.ResetQueue(forceReset);
        }
        // Also returns true when no parent panel was found, without touching the queue.
        return true;
    }

    // Update is called once per frame
    void Update()
    {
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
