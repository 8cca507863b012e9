/*
 * Lays out a name label with an optional title sprite to its left and two growing rows of sprites,
 * one extending left and one extending right. The sprites are cloned from a hidden template.
 * SetName, SetMilitaryTitle and SetMilitaryTitleShow all end in ResetPosition. ResetPosition
 * centres the title and label together when the title is shown, then re-lays both rows. AddLeftSp
 * and AddRightSp place only the new sprite, next to the outer edge of the previous one. RemoveSp
 * re-lays only the row that lost a sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgNameSpLabel : MonoBehaviour
{
    public UILabel _nameLabel;
    public UISprite _MilitaryTitleSprite;
    /// <summary>
    /// Template that CreateSp clones; Awake hides it so only the clones are seen.
    /// </summary>
    public UISprite _UISprite;
    /// <summary>
    /// Gap in local units between neighbouring items in a row, and between the first sprite and its
    /// anchor.
    /// </summary>
    public float _space;
    private List<UISprite> LeftSpList = new List<UISprite>();
    private List<UISprite> RightSpList = new List<UISprite>();

    private void Awake()
    {
        _UISprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs on every enable, so the title starts hidden each time; SetMilitaryTitleShow(true) must
    /// come after enabling for it to show.
    /// </summary>
    private void OnEnable()
    {
        _MilitaryTitleSprite.gameObject.SetActive(false);
    }

    public void SetName(string str)
    {
        // This compares against the current text before the null check; the null check after it
        // stops a null from clearing the label.
        if (_nameLabel.text.Equals(str))
        {
            return;
        }
        if (str == null)
        {
            return;
        }
        _nameLabel.text = str;
        // The label must be resized before ResetPosition, which reads its width.
        _nameLabel.AssumeNaturalSize();
        ResetPosition();
    }

    private void ResetPosition()
    {
        if (_MilitaryTitleSprite.gameObject.activeSelf)
        {
            // Combined scaled width of title plus label, so the pair is centred on x = 0. Example:
            // title 40 and label 100 at scale 1 give 140. The title goes to -70 + 20 = -50 and the
            // label to 70 - 50 = 20, so together they span -70 to 70.
            float width = _MilitaryTitleSprite.width * _MilitaryTitleSprite.transform.localScale.x + _nameLabel.width * _nameLabel.transform.localScale.x;
            Vector3 pos = _MilitaryTitleSprite.transform.localPosition;
            pos.x = -width * 0.5f + _MilitaryTitleSprite.width * _MilitaryTitleSprite.transform.localScale.x * 0.5f;
            _MilitaryTitleSprite.transform.localPosition = pos;
            pos = _nameLabel.transform.localPosition;
            pos.x = width * 0.5f - _nameLabel.width * _nameLabel.transform.localScale.x * 0.5f;
            _nameLabel.transform.localPosition = pos;
        }
        RestLeftPostion();
        RestRightPostion();
    }

    public void SetMilitaryTitle(string spName)
    {
        UEUITools.SetSpriteName(_MilitaryTitleSprite, spName, UEUITools.SpriteSetType.None);
        ResetPosition();
    }

    public void SetMilitaryTitleShow(bool isShow)
    {
        if (_MilitaryTitleSprite.gameObject.activeSelf != isShow)
        {
            _MilitaryTitleSprite.gameObject.SetActive(isShow);
            ResetPosition();
        }
    }

    public UISprite AddLeftSp(string spName, UIAtlas atlas = null)
    {
        UISprite sp = CreateSp(spName, atlas);
        LeftSpList.Add(sp);
        // Count - 2 is the sprite added before this one. For the first sprite the index is -1, so
        // GetSpEndPos returns the anchor's left edge. Example: label at 0, width 100, _space 5,
        // sprite width 20 gives -50 - 5 - 10 = -65.
        Vector3 pos = GetSpEndPos(true, LeftSpList.Count - 2);
        pos.x -= _space;
        pos.x -= sp.width * 0.5f;
        sp.transform.localPosition = pos;
        return sp;
    }

    public UISprite AddRightSp(string spName, UIAtlas atlas = null)
    {
        UISprite sp = CreateSp(spName, atlas);
        RightSpList.Add(sp);
        Vector3 pos = GetSpEndPos(false, RightSpList.Count - 2);
        pos.x += _space;
        pos.x += sp.width * 0.5f;
        sp.transform.localPosition = pos;
        return sp;
    }

    public void RemoveSp(UISprite sp)
    {
        // A sprite sits in at most one list, and only the list it left is re-laid. The object is
        // destroyed even if neither list held it.
        if (LeftSpList.Remove(sp))
        {
            RestLeftPostion();
        }
        if (RightSpList.Remove(sp))
        {
            RestRightPostion();
        }
        if (sp != null)
        {
            UEMonoTools.Destroy(sp.gameObject, false);
        }
    }

    public void Clear()
    {
        // Destroys each entry's GameObject, as RemoveSp does.
        for (int i = LeftSpList.Count - 1; i >= 0; i--)
        {
            UEMonoTools.Destroy(LeftSpList[i].gameObject, false);
        }
        for (int i = RightSpList.Count - 1; i >= 0; i--)
        {
            UEMonoTools.Destroy(RightSpList[i].gameObject, false);
        }
        LeftSpList.Clear();
        RightSpList.Clear();
    }

    private void RestLeftPostion()
    {
        // The left row hangs off the title when it is shown and off the label otherwise; the right
        // row always hangs off the label.
        Transform basicSp = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.transform : _nameLabel.transform;
        int width = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.width : _nameLabel.width; ;
        // Running left edge. Each step moves past half of the previous sprite, the gap, and half
        // of the current sprite, which gives that sprite's centre.
        float preSpEndPos = basicSp.localPosition.x - width * 0.5f * basicSp.localScale.x;
        Vector3 pos = new Vector3();
        pos.x = basicSp.localPosition.x;
        pos.y = basicSp.localPosition.y;
        pos.z = basicSp.localPosition.z;
        for (int i = 0; i < LeftSpList.Count; i++)
        {
            if (i > 0)
            {
                preSpEndPos -= LeftSpList[i - 1].width * 0.5f;
            }
            preSpEndPos -= _space;
            preSpEndPos -= LeftSpList[i].width * 0.5f;
            pos.x = preSpEndPos;
            LeftSpList[i].transform.localPosition = pos;
        }
    }

    private void RestRightPostion()
    {
        Transform basicSp = _nameLabel.transform;
        int width = _nameLabel.width;
        // Mirror of RestLeftPostion, walking right from the label's right edge with the same
        // half-width, gap, half-width steps.
        float preSpEndPos = basicSp.localPosition.x + width * 0.5f * basicSp.localScale.x;
        Vector3 pos = new Vector3();
        pos.x = basicSp.localPosition.x;
        pos.y = basicSp.localPosition.y;
        pos.z = basicSp.localPosition.z;
        for (int i = 0; i < RightSpList.Count; i++)
        {
            if (i > 0)
            {
                preSpEndPos += RightSpList[i - 1].width * 0.5f;
            }
            preSpEndPos += _space;
            preSpEndPos += RightSpList[i].width * 0.5f;
            pos.x = preSpEndPos;
            RightSpList[i].transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Returns the outer edge of the row sprite at index, or the anchor's edge when index is out of
    /// range. That covers an empty row. tempSign picks the left or right side of that sprite.
    /// </summary>
    private Vector3 GetSpEndPos(bool isLeft, int index)
    {
        Transform basicSp = null;
        int width = 0;
        if (isLeft)
        {
            basicSp = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.transform : _nameLabel.transform;
            width = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.width : _nameLabel.width;
        }
        else
        {
            basicSp = _nameLabel.transform;
            width = _nameLabel.width;
        }
        List<UISprite> tempList;
        float tempSign = 1.0f;

        Vector3 endPos = basicSp.localPosition;
        if (isLeft)
        {
            tempList = LeftSpList;
            endPos.x -= width * 0.5f * basicSp.localScale.x;
            tempSign = -1.0f;
        }
        else
        {
            tempList = RightSpList;
            endPos.x += width * 0.5f * basicSp.localScale.x;
            tempSign = 1.0f;
        }
        if (index < 0 || index >= tempList.Count)
        {
            return endPos;
        }

        endPos.x = tempList[index].transform.localPosition.x;
        endPos.x += tempList[index].width * 0.5f * tempSign;
        return endPos;
    }

    private UISprite CreateSp(string spName, UIAtlas atlas = null)
    {
        UISprite sp = null;

        // Clones the template as a child and copies its scale, which the laying-out code does not
        // apply to sprite widths. The clone is activated because the template is hidden.
        GameObject curSpObj = UEMonoTools.CreateChild(gameObject, _UISprite.gameObject);
        curSpObj.transform.localScale = _UISprite.transform.localScale;
        curSpObj.SetActive(true);
        sp = curSpObj.GetComponent<UISprite>();

        if (atlas != null)
        {
            sp.atlas = atlas;
        }
        sp.spriteName = spName;
        // Sizing happens here, before the callers read sp.width to place the sprite.
        UEUITools.SnapSprite(sp, true);
        return sp;
    }

    private void OnDestroy()
    {
        LeftSpList = null;
        RightSpList = null;
    }
}
