/*
 * Sizes the background around a DlgRichLabel found on the label's GameObject, using its Width and
 * Height instead of the label's printed size. The rich label is fetched lazily through mRichLabel
 * and gets the animation interval and Init before first use. SetText refreshes the rich view,
 * resizes, then runs Tick at once so right alignment is applied without waiting a tick. A Center
 * pivot is replaced by Left on the label, and the Offset transform is moved left by half the width
 * to put the content back in the middle. With AlignRight, Tick moves Offset right by the part of
 * _maxLength that the text does not use.
 */
using UnityEngine;

/// <summary>
/// 文字背景类
/// </summary>
public class DlgBgRichLabel : DlgBgLabel
{
    /// <summary>
    /// label偏移
    /// </summary>
    public Transform Offset;
    /// <summary>
    /// 子类型动画
    /// </summary>
    public float SpriteAnimDeltaTime = 0.2f;

    /// <summary>
    /// 是否右对齐
    /// </summary>
    public bool AlignRight;

    /// <summary>
    /// 测试字符串
    /// </summary>
    public string TestLabel = "test";
    
    /// <summary>
    /// When true, Start shows TestLabel through SetText.
    /// </summary>
    public bool TestOnStart = false;

    /// <summary>
    /// 帧图文本
    /// </summary>
    protected DlgRichLabel _RichLabel;

    /// <summary>
    /// Looked up on first access, and looked up again on each access while the result is still null
    /// and _label is set.
    /// </summary>
    protected DlgRichLabel mRichLabel
    {
        get
        {
            if (_RichLabel == null && _label != null)
            {
                _RichLabel = GetRichLabel();
            }
            return _RichLabel;
        }
    }

    /// <summary>
    /// 获取高度
    /// </summary>
    public int Height
    {
        // Reads 0 when no rich label is available.
        get
        {
            if (mRichLabel != null)
            {
                return mRichLabel.Height;
            }
            return 0;
        }
    }
    /// <summary>
    /// 获取宽度
    /// </summary>
    public int Width
    {
        get
        {
            if (mRichLabel != null)
            {
                return mRichLabel.Width;
            }
            return 0;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        if (TestOnStart)
            SetText(TestLabel);
    }

    /// <summary>
    /// 获取富文本组件
    /// </summary>
    /// <returns></returns>
    protected DlgRichLabel GetRichLabel()
    {
        DlgRichLabel rtn = null;
        if (_label != null)
        {
            // The rich label must sit on the same GameObject as _label, and it receives the
            // animation interval before Init.
            rtn = _label.gameObject.GetComponent<DlgRichLabel>();
            rtn.spriteAnimDeltaTime = SpriteAnimDeltaTime;

            rtn.Init();
        }

        return rtn;
    }

    /// <summary>
    /// 左右对齐
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (AlignRight)
        {
            // When the width is fixed, the background is moved under this object.
            if (!_autoWidth && _bg != null && _bg.transform.parent != transform)
            {
                _bg.transform.parent = transform;
            }

            if (Offset !=null && mRichLabel != null)
            {
                // For example, a _maxLength of 100 with a rich width of 60 puts Offset at x = 40,
                // so the text ends at _maxLength.
                Offset.localPosition = Vector3.right * (_maxLength - mRichLabel.Width);
            }
        }
    }

   
    public override void SetText(string str)
    {
        if (_label == null)
        {
            return;
        }

        if (_label.text.Equals(str))
        {
            return;
        }

        _label.text = str;
        
        // The view is refreshed before SetWidgt so the Width and Height it reads come from the
        // updated text.
        if (mRichLabel != null)
        {
            mRichLabel.UpdateView();
        }

        SetWidgt();
        // base.Tick also sees the new text and calls SetWidgt again, so the next scheduled Tick
        // does not repeat the resize.
        Tick();
    }

    protected override void SetWidgt()
    {
        // Unlike the base method, nothing happens here, not even ShowBg, unless the rich label,
        // background and label all exist.
        if (mRichLabel != null && _bg != null && _label != null)
        {
            int height = mRichLabel.Height;
            int width = mRichLabel.Width;

            UIWidget.Pivot p = pivot;
            if (pivot == UIWidget.Pivot.Center)
            {
                p = UIWidget.Pivot.Left;
            }
            if (_bg != null && _label != null)
            {
                _bg.height = height + _offHeight;

                if (_autoWidth)
                {
                    _bg.width = width + _offWidth;

                    _label.pivot = p;
                    _bg.pivot = _label.pivot;

                    _label.transform.localPosition = Vector3.zero;
                    _bg.transform.localPosition = _label.transform.localPosition + GetOffsetByPivot(_label.pivot);
                    _bg.transform.localScale = _label.transform.localScale;
                }
            }

            if (pivot == UIWidget.Pivot.Center && Offset != null)
            {
                // width / 2 is integer division, so a width of 75 puts Offset at x = -37.
                Offset.transform.localPosition = Vector3.zero - width / 2 * Vector3.right;
            }

            ShowBg(true);
        }
    }

    public void SetAtlas(UIAtlas atlas)
    {
        if (mRichLabel != null)
        {
            // Has no effect when no rich label is found.
            mRichLabel.atlas = atlas;
        }
    }
}
