/*
 * Renders a label's text through a RichTextProcessing component on the same object. Init creates
 * or reuses that component, copies the inspector settings into it and hides the UILabel, which
 * from then on only stores the raw text. SetText and UpdateView pass that stored text and the
 * atlas to the processor, and Width and Height report its measured size.
 */
using UnityEngine;

public class DlgRichLabel : DlgObject
{
    public UIAtlas atlas;
    public float spriteAnimDeltaTime = 0.2f; //每帧间隔默认0.2秒
    public RichTextProcessing.SpriteSize spriteSize;
	public bool UseResPool = true;
	public bool UpdateOnStart = false;
    protected UILabel mLabel;
    protected RichTextProcessing mTextProc;

    /// <summary>
    /// Reports 0 until Init has created the processor; Width behaves the same way.
    /// </summary>
    public int Height
    {
        get
        {
            if (mTextProc != null)
                return mTextProc.GetHeight();
            return 0;
        }
    }

    public int Width
    {
        get
        {
            if (mTextProc != null)
                return mTextProc.GetWidth();
            return 0;
        }
    }
    
    /// <summary>
    /// Each block runs only while its field is null, so repeated calls keep the first processor and
    /// its settings. Later changes to spriteSize, spriteAnimDeltaTime or UseResPool are not passed
    /// on to it.
    /// </summary>
    public void Init()
    {
        if (mTextProc == null)
        {
            mTextProc = UEMonoTools.GetOrAddComponent<RichTextProcessing>(this.gameObject);
            mTextProc.SpriteAnimDeltaTime = this.spriteAnimDeltaTime;
            mTextProc.SetSpriteSize(this.spriteSize);
            mTextProc.UseResPool = this.UseResPool;
            mTextProc.InitRichText();
        }

        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            mLabel.enabled = false;
        }
    }
    protected virtual void Start()
    {
        base.Start();

        Init();

        if (UpdateOnStart)
            UpdateView();
    }
    
    public void SetText(string text)   
    {
        Init();
        if (mLabel != null)
        {
            mLabel.text = text;
        }

        // Init above ensures the processor exists, so the text is rendered.
        UpdateView();
    }

    public void UpdateView()
    {
        if (mTextProc != null)
        {
            mTextProc.SetText(mLabel.text, atlas);
        }
    }

}
