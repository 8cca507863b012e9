using UnityEngine;

/// <summary>
/// The dark cover of a tutorial hint (UEHelpHintMan): over the whole screen, or over everything
/// but the hint's target, whose hole is left between four pieces (above, below, left and right of
/// it). The cover type is the hint config's; the pieces are the same for every type.
/// </summary>
public class DlgHintCover : DlgPanel
{
    public UIWidget _fullCover;
    public UIWidget _topCover;
    public UIWidget _bottomCover;
    public UIWidget _leftCover;
    public UIWidget _rightCover;

    /// <summary>
    /// Covers the whole screen.
    /// </summary>
    public void ShowHintALL(int coverType)
    {
        ShowPieces(false);
    }

    /// <summary>
    /// Cuts the hole: the screen corners are given in this dialog's space, the target's in world
    /// space. False when the target lies outside the screen (the cover is then left whole).
    /// </summary>
    public bool SetHintCover(Vector3 screenTopLeft, Vector3 screenBottomRight, Vector3 holeTopLeft, Vector3 holeBottomRight, int coverType)
    {
        Vector3 a = transform.InverseTransformPoint(holeTopLeft);
        Vector3 b = transform.InverseTransformPoint(holeBottomRight);
        float sLeft = Mathf.Min(screenTopLeft.x, screenBottomRight.x);
        float sRight = Mathf.Max(screenTopLeft.x, screenBottomRight.x);
        float sBottom = Mathf.Min(screenTopLeft.y, screenBottomRight.y);
        float sTop = Mathf.Max(screenTopLeft.y, screenBottomRight.y);
        float left = Mathf.Clamp(Mathf.Min(a.x, b.x), sLeft, sRight);
        float right = Mathf.Clamp(Mathf.Max(a.x, b.x), sLeft, sRight);
        float bottom = Mathf.Clamp(Mathf.Min(a.y, b.y), sBottom, sTop);
        float top = Mathf.Clamp(Mathf.Max(a.y, b.y), sBottom, sTop);
        if (right <= left || top <= bottom)
        {
            ShowPieces(false);
            return false;
        }
        Place(_topCover, sLeft, sRight, top, sTop);
        Place(_bottomCover, sLeft, sRight, sBottom, bottom);
        Place(_leftCover, sLeft, left, bottom, top);
        Place(_rightCover, right, sRight, bottom, top);
        ShowPieces(true);
        return true;
    }

    private void ShowPieces(bool hole)
    {
        if (_fullCover != null)
        {
            _fullCover.gameObject.SetActive(!hole);
        }
        UIWidget[] pieces = { _topCover, _bottomCover, _leftCover, _rightCover };
        for (int i = 0; i < pieces.Length; i++)
        {
            if (pieces[i] != null)
            {
                pieces[i].gameObject.SetActive(hole);
            }
        }
    }

    // A centred piece over the rectangle [left, right] x [bottom, top] of this dialog's space.
    private void Place(UIWidget piece, float left, float right, float bottom, float top)
    {
        if (piece == null)
        {
            return;
        }
        piece.pivot = UIWidget.Pivot.Center;
        piece.SetDimensions(Mathf.RoundToInt(right - left), Mathf.RoundToInt(top - bottom));
        piece.transform.position = transform.TransformPoint(new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, 0f));
    }
}
