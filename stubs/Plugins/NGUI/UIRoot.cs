// Replaces NGUI's UIRoot: the top of a UI tree and the scaling from screen pixels to UI units.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        Constrained,
        ConstrainedOnMobiles,
    }

    public static List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>
    /// Scaling in force: ConstrainedOnMobiles is Constrained on phones and Flexible elsewhere.
    /// </summary>
    public Scaling activeScaling
    {
        get
        {
            if (scalingStyle == Scaling.ConstrainedOnMobiles)
            {
                return Application.isMobilePlatform ? Scaling.Constrained : Scaling.Flexible;
            }
            return scalingStyle;
        }
    }

    /// <summary>
    /// Height of the UI in virtual units.
    /// </summary>
    public int activeHeight
    {
        get
        {
            if (activeScaling == Scaling.Flexible)
            {
                int height = Mathf.Max(2, Screen.height);
                if (height < minimumHeight)
                {
                    return minimumHeight;
                }
                if (height > maximumHeight)
                {
                    return maximumHeight;
                }
                return height;
            }
            return manualHeight;
        }
    }

    /// <summary>
    /// UI units per screen pixel for a screen of that height.
    /// </summary>
    public float GetPixelSizeAdjustment(int height)
    {
        height = Mathf.Max(2, height);
        if (activeScaling == Scaling.Constrained)
        {
            return (float)manualHeight / height;
        }
        if (height < minimumHeight)
        {
            return (float)minimumHeight / height;
        }
        if (height > maximumHeight)
        {
            return (float)maximumHeight / height;
        }
        return 1f;
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }

    protected virtual void Update()
    {
        // The root scales its tree so that activeHeight units fill the screen height.
        int height = activeHeight;
        if (height > 0)
        {
            float size = 2f / height;
            transform.localScale = new Vector3(size, size, size);
        }
    }
}
