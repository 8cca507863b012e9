/*
 * On click, finds the first enabled label under Target that has a URL at the last touch position
 * and passes it to the callback set by Init. It passes null when no URL is found.
 */
using UnityEngine;

public class LinkLabelClick : MonoBehaviour
{
    public delegate void LinkLabelClickDelegate(string url);
    public GameObject Target;
    private LinkLabelClickDelegate mCallback;

    public void Init(LinkLabelClickDelegate callback)
    {
        this.mCallback = callback;
    }

    void OnClick()
    {
        UILabel[] labels = Target.GetComponentsInChildren<UILabel>();
        if (labels != null)
        {
            for (int i = 0; i < labels.Length; i++)
            {
                if (labels[i].enabled)
                {
                    string url = labels[i].GetUrlAtPosition(UICamera.lastWorldPosition);
                    // A URL found while no callback is set is ignored, and the search continues.
                    if (!string.IsNullOrEmpty(url) && this.mCallback != null)
                    {
                        this.mCallback.Invoke(url);
                        return;
                    }
                }
            }
        }

        if (this.mCallback != null)
        {
            this.mCallback.Invoke(null);
        }
    }
}
