// Replaces NGUI's UIRect: the base of widgets and panels (alpha, cached transform).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    private Transform mTrans;
    private GameObject mGo;

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    public GameObject cachedGameObject
    {
        get
        {
            if (mGo == null)
            {
                mGo = gameObject;
            }
            return mGo;
        }
    }

    public abstract float alpha { get; set; }

    /// <summary>
    /// Alpha multiplied by the alpha of every panel above.
    /// </summary>
    public virtual float finalAlpha
    {
        get
        {
            float a = alpha;
            Transform t = cachedTransform.parent;
            while (t != null)
            {
                UIPanel p = t.GetComponent<UIPanel>();
                if (p != null)
                {
                    return a * p.finalAlpha;
                }
                t = t.parent;
            }
            return a;
        }
    }
}
