/*
 * Keeps a background widget sized to a label's printed text plus fixed padding, and hides the
 * background until it has been sized. Start fixes the label width to _maxLength, hides the
 * background and sizes it once. After that, Tick resizes whenever the label text differs from the
 * text seen last, and SetText resizes at once. SetWidgt measures the label and hands the rounded
 * size to SetWidget, which always sets the background height and, when _autoWidth is on, also sets
 * width, a shared pivot, position and scale. ShowBg hides the background by saving its alpha and
 * setting it to zero, and shows it by restoring the saved alpha.
 */
using UnityEngine;
using System;

/// <summary>
/// 动态label
/// </summary>
public class DlgBgLabel : DlgObject
{
    /// <summary>
    /// 背景
    /// </summary>
    public UIWidget _bg;
    /// <summary>
    /// 文字
    /// </summary>
    public UILabel _label;
    /// <summary>
    /// 文字展示区长度
    /// </summary>
    public int _maxLength = 100;
    /// <summary>
    /// 背景区偏上高度
    /// </summary>
    public int _offHeight;
    /// <summary>
    /// 背景区偏左宽度
    /// </summary>
    public int _offWidth;
    /// <summary>
    /// 动态宽度
    /// </summary>
    public bool _autoWidth = true;
    /// <summary>
    /// 对齐
    /// </summary>
    public UIWidget.Pivot pivot;
    /// <summary>
    /// 尽限值判断
    /// </summary>
    protected bool mChangeWidget;

    /// <summary>
    /// 原始透明度
    /// </summary>
    private float mOriAlpha = 1;

    /// <summary>
    /// Text seen on the previous Tick; while it stays null or empty, every Tick resizes again.
    /// </summary>
    protected string mLastText;

    protected override void Start()
    {
		// The label width is set before the first measurement, so the first size is taken at
		// _maxLength.
		_label.width = _maxLength;
        // Hiding saves the background's current alpha in mOriAlpha; the ShowBg(true) inside
        // SetWidget later restores it.
        ShowBg(false);
        SetWidgt();
    }

    protected override void Tick()
    {
        if (string.IsNullOrEmpty(mLastText) || !mLastText.Equals(_label.text))
        {
            mLastText = _label.text;
            SetWidgt();
        }
    }
    
    /// <summary>
    /// 更新文本
    /// </summary>
    /// <param name="str"></param>
    public virtual void SetText(string str)
    {
        if (_label == null)
        {
            return;
        }

        // Unchanged text returns early, so setting the same string again does no resizing.
        if (_label.text.Equals(str))
        {
            return;
        }

        _label.text = str;

        SetWidgt();
    }

    /// <summary>
    /// 获取完整背景区高度
    /// </summary>
    /// <returns></returns>
    public int GetHeight()
    {
        return _bg.height;
	}
    /// <summary>
    /// 设置背景图
    /// </summary>
    protected virtual void SetWidgt()
    {
        if (_label != null)
        {
            // printedSize is a float, so both sides are rounded to whole pixels before padding is
            // added.
            SetWidget(Mathf.RoundToInt(_label.printedSize.x), Mathf.RoundToInt(_label.printedSize.y));
        }
    }
    /// <summary>
    /// 设置背景图
    /// </summary>
    /// <param name="width">文字宽度</param>
    /// <param name="height">文字高度</param>
    protected void SetWidget(int width, int height) 
    {
        if (_bg != null && _label != null)
        {
            // Height always follows the text, but width follows only with _autoWidth; for example,
            // text of 80x24 with _offWidth 20 and _offHeight 10 gives a 100x34 background.
            _bg.height = height + _offHeight;

            if (_autoWidth)
            {
                _bg.width = width + _offWidth;

                _label.pivot = pivot;
                // The background copies the label's pivot so that both resize from the same anchor
                // point.
                _bg.pivot = _label.pivot;

                _label.transform.localPosition = Vector3.zero;
                // The background starts at the label's origin and is then pushed out by half the
                // padding on the pivot side.
                _bg.transform.localPosition = _label.transform.localPosition + GetOffsetByPivot(_label.pivot);
                _bg.transform.localScale = _label.transform.localScale;
            }
        }
        // This runs even when _bg or _label is null, so any saved alpha is restored in every case.
        ShowBg(true);
    }

    /// <summary>
    /// 获取背景和文字间位置偏移
    /// </summary>
    /// <param name="pivot"></param>
    /// <returns></returns>
    protected Vector3 GetOffsetByPivot(UIWidget.Pivot pivot)
    {
        // Shifts the background half the padding toward the pivot's sides so the padding is split
        // evenly around the text; for example, TopLeft with _offWidth 20 and _offHeight 10 gives
        // (-10, 5, 0), so a background 20 wider than the text spans from -10 to width+10.
        Vector3 rtn = Vector3.zero;
        if (pivot == UIWidget.Pivot.TopLeft)
        {
            rtn = new Vector3(-_offWidth * 0.5f, _offHeight * 0.5f, 0);
        }
        else if (pivot == UIWidget.Pivot.Top)
        {
            rtn = new Vector3(0, _offHeight * 0.5f, 0);
        }
        else if (pivot == UIWidget.Pivot.TopRight)
        {
            rtn = new Vector3(_offWidth * 0.5f, _offHeight * 0.5f, 0);
        }
        else if (pivot == UIWidget.Pivot.Left)
        {
            rtn = new Vector3(-_offWidth * 0.5f, 0, 0);
        }
        else if (pivot == UIWidget.Pivot.Center)
        {
            rtn = Vector3.zero;
        }
        else if (pivot == UIWidget.Pivot.Right)
        {
            rtn = new Vector3(_offWidth * 0.5f, 0, 0);
        }
        else if (pivot == UIWidget.Pivot.BottomLeft)
        {
            rtn = new Vector3(-_offWidth * 0.5f, -_offHeight * 0.5f, 0);
        }
        else if (pivot == UIWidget.Pivot.Bottom)
        {
            rtn = new Vector3(0, -_offHeight * 0.5f, 0);
        }
        else if (pivot == UIWidget.Pivot.BottomRight)
        {
            rtn = new Vector3(_offWidth * 0.5f, -_offHeight * 0.5f, 0);
        }

        return rtn;
    }

    /// <summary>
    /// 是否显示底图
    /// </summary>
    /// <param name="isShow"></param>
    protected void ShowBg(bool isShow)
    {
        if (_bg != null)
        {
            if (isShow)
            {
                _bg.alpha = mOriAlpha;
            }
            else
            {
                // Alpha is saved only when it is above zero, so hiding twice does not overwrite
                // the stored alpha with 0.
                if (_bg.alpha > 0)
                {
                    mOriAlpha = _bg.alpha;
                    _bg.alpha = 0;
                }
            }
        }
    }
}
