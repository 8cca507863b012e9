using UnityEngine;

/// <summary>
/// A tutorial hint: its text shown next to the dialog area or image it points at. The corners
/// of that target (bottom-left, top-left, top-right, bottom-right, world space) are kept for
/// the cover that darkens everything else.
/// </summary>
public class DlgHelpHint : DlgPanel
{
    public UILabel _hintText;
    public Transform _hintNode;

    public int HintType;
    public string HintText;
    public int FrameType;
    public int ModelID;
    public int ModelNameID;
    public int AudioID;

    public Vector3[] AlignCorners = new Vector3[4];

    /// <summary>
    /// Points at a rectangle of the dialog, given as {left, top, right, bottom} in its local space.
    /// </summary>
    public bool AlignToRect(Transform dlgTransform, int[] imgRect)
    {
        if (dlgTransform == null || imgRect == null || imgRect.Length < 4)
        {
            return false;
        }
        float left = imgRect[0], top = imgRect[1], right = imgRect[2], bottom = imgRect[3];
        AlignCorners[0] = dlgTransform.TransformPoint(new Vector3(left, bottom, 0f));
        AlignCorners[1] = dlgTransform.TransformPoint(new Vector3(left, top, 0f));
        AlignCorners[2] = dlgTransform.TransformPoint(new Vector3(right, top, 0f));
        AlignCorners[3] = dlgTransform.TransformPoint(new Vector3(right, bottom, 0f));
        return true;
    }

    /// <summary>
    /// Points at an image: the corners of its widget (or its position when it has none).
    /// </summary>
    public bool AlignToImage(Transform alignImg)
    {
        if (alignImg == null)
        {
            return false;
        }
        UIWidget widget = alignImg.GetComponent<UIWidget>();
        if (widget != null)
        {
            Vector3[] corners = widget.worldCorners;
            for (int i = 0; i < 4 && i < corners.Length; i++)
            {
                AlignCorners[i] = corners[i];
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                AlignCorners[i] = alignImg.position;
            }
        }
        return true;
    }

    /// <summary>
    /// Shows the hint text beside the target's top-right corner.
    /// </summary>
    public void ShowInfo()
    {
        if (_hintText != null)
        {
            _hintText.text = HintText ?? string.Empty;
        }
        if (_hintNode != null)
        {
            _hintNode.position = AlignCorners[2];
        }
    }
}
