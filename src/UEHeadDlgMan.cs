/*
 * Runs the overhead display for one world object as a pooled MonoBehaviour. It holds one element
 * per HeadDlgType slot, built on first request, and each element clones its visual from a hidden
 * template child. InitInstance attaches an owner and parents the object under the shared static
 * Root. Update follows _hangPoint each frame and ticks every element. Close detaches the owner and
 * hides everything so the pool can hand the instance out again. SetShow changes an element's
 * visibility and re-stacks the shown ones upward from _startPos through UpdatePos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BelraVex;

public class UEHeadDlgMan : MonoBehaviour
{
    /// <summary>
    /// The numeric order is also the index into mTexts and the stacking order in UpdatePos, where a
    /// lower value sits lower on screen. Count must stay last because it sizes mTexts.
    /// </summary>
    public enum HeadDlgType
    {
        Postfix,			// 后缀
        Skill,
        Hp,					// 血条 
        Name,				// 名称
        LeagueName,			// 公会称号

        PlayerTitle,

        Prefix,				// 前缀  
        Buff,				// buff
        ID,					// id
        Pos,				// 坐标
        State,				// 状态 行为

        Speak,				//说话

        HomeLandBillboard, //家园公告板

        Count,
    }
    public List<string> emotionNames;
    private System.Action mOnShowCallback;
    /// <summary>
    /// Get3DTextInstance fills each slot the first time its type is asked for. The element is kept
    /// through Close, so a reused manager does not rebuild it.
    /// </summary>
    private UEHeadDlgBase[] mTexts = new UEHeadDlgBase[(int)HeadDlgType.Count];

    public Transform _startPos;

    public UILabel _oriLabel;                        // 文字
    public DlgBuffCell _oriBuffCell;
    public DlgBgLabel _oriDlgLabel;
    public DlgNameSpLabel _oriDlgName;
    public DlgHPProgress _oriHp;                     // 血条
    public GameObject _oriSkill;
    public GameObject _oriTitle;
    public GameObject _oriHomeBillBoard;
    /// <summary>
    /// Every manager shares this root. The first Init of any manager creates it and parents itself
    /// under it. UEHeadDlgManPool.Release destroys it and sets it back to null.
    /// </summary>
    public static Transform Root;

    public Transform _hangPoint;                     // 头顶飘字挂接点

    public UI3DController _controller;
    public UEObject OwnerObj;

    /// <summary>
    /// UEHeadDlgManPool reads this flag to find a free manager to reuse. InitInstance sets it and
    /// Close clears it.
    /// </summary>
    public bool isUsed;

    public void InitInstance(UEObject obj)
    {
        this.OwnerObj = obj;
        gameObject.SetActive(true);
        Init();
        isUsed = true;
    }

    /// <summary>
    /// Elements are cleared and hidden but stay in mTexts for the next owner. Deactivating the
    /// GameObject also stops Unity from calling Update until the object is shown again.
    /// </summary>
    public void Close()
    {
        OwnerObj = null;
        isUsed = false;
        gameObject.SetActive(false);

        for (int i = 0; i < mTexts.Length; ++i)
        {
            if (mTexts[i] != null)
            {
                mTexts[i].clear();
                mTexts[i].Show(false);
            }
        }
        mOnShowCallback = null;
    }

    // 得到uistage节点
    public static Transform CreateHeadDlgRoot()
    {
        // When no prefab is found, the error is logged and null is returned. Root then stays null,
        // so the next Init tries again.
        GameObject resObj = UEUITools.GetPrefab(@"Interface&Dialog&3DText&UEHeadDlgRoot");
        if (resObj == null)
        {
            UELogMan.LogError("cannot find ui path : UEHeadDlgRoot", LoggerFile.LF_DEFAULT);
            return null;
        }

        // 创建uistage
        GameObject newObj = UEMonoTools.CreateChild(null, resObj) as GameObject;
        // 将其及子节点放在层n上
        NGUITools.SetLayer(newObj, 11);
        // The root is kept across scene loads, so managers parented under it survive level
        // changes. The added UIRoot makes it an NGUI root for its children.
        DontDestroyOnLoad(newObj);
        newObj.AddComponent<UIRoot>();
        return newObj.transform;
    }

    // 创建文字
    public UILabel CreateLabel()
    {

        // Each Create method clones a template under _controller and returns the clone inactive,
        // and the element that owns it shows it later. This method also copies the template's
        // localScale onto the clone.
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriLabel.gameObject);
        newObj.transform.localScale = _oriLabel.gameObject.transform.localScale;
        newObj.SetActive(false);
        return newObj.GetComponent<UILabel>();
    }

    // 创建Buff条Cell
    public DlgBuffCell CreateBuffCell()
    {
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriBuffCell.gameObject);
        newObj.SetActive(false);
        return newObj.GetComponent<DlgBuffCell>();
    }

    public DlgBgLabel CreateDlgLabel()
    {
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriDlgLabel.gameObject);
        newObj.SetActive(false);
        return newObj.GetComponent<DlgBgLabel>();
    }

    public DlgNameSpLabel CreateDlgNameSpLabel()
    {
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriDlgName.gameObject);
        newObj.SetActive(false);
        return newObj.GetComponent<DlgNameSpLabel>();
    }

    // 创建血条
    public DlgHPProgress CreateDlgHp()
    {
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriHp.gameObject);
        newObj.SetActive(false);
        return newObj.GetComponent<DlgHPProgress>();
    }

    public UISlider CreateDlgSkillProgress()
    {
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriSkill);
        newObj.SetActive(false);
        return newObj.GetComponent<UISlider>();
    }

    public GameObject CreatePlayerTitle()
    {
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriTitle);
        newObj.SetActive(false);
        return newObj;
    }

    public GameObject CreateHomeLandBillboard()
    {
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(_controller.gameObject, _oriHomeBillBoard);
        newObj.SetActive(false);
        return newObj;
    }

    // 初始化，
    public void Init()
    {
        if (Root == null)
        {
            Root = CreateHeadDlgRoot();
        }
        transform.parent = Root;

        // The templates are hidden so that only their clones appear above the object.
        if (_oriLabel != null)
        {
            _oriLabel.gameObject.SetActive(false);
        }
        if (_oriBuffCell != null)
        {
            _oriBuffCell.gameObject.SetActive(false);
        }
        if (_oriDlgLabel != null)
        {
            _oriDlgLabel.gameObject.SetActive(false);
        }
        if (_oriDlgName != null)
        {
            _oriDlgName.gameObject.SetActive(false);
        }
        if (_oriHp != null)
        {
            _oriHp.gameObject.SetActive(false);
        }
        if (_oriSkill != null)
        {
            _oriSkill.gameObject.SetActive(false);
        }
        if (_oriTitle != null)
        {
            _oriTitle.gameObject.SetActive(false);
        }

        // For a reused manager, this ticks the elements kept from the previous owner. On a fresh
        // manager the array is still empty, so nothing runs.
        for (int i = 0; i < mTexts.Length; ++i)
        {
            if (mTexts[i] != null)
            {
                mTexts[i].Tick();
            }
        }
    }

    void Update()
    {
        // 清理父节点删除的头顶飘字
        if (OwnerObj == null)
        {
            Close();
        }

        // The position is copied in world space every frame, so the display tracks the hang point
        // without being its child.
        if (_hangPoint != null)
        {
            transform.position = _hangPoint.position;	    // 跟随挂接点移动
        }

        for (int i = 0; i < mTexts.Length; ++i)
        {
            if (mTexts[i] != null)
            {
                mTexts[i].Tick();
            }
        }
    }

    // 排版
    public void UpdatePos()
    {
        // Shown elements are stacked bottom to top in enum order, each centred half its height
        // above the running total. For example, Hp shown with height 10 and Name with height 20
        // put Hp at _startPos+5 and Name at _startPos+20 along Vector3.up, for a total of 30.
        // Hidden slots, or slots never built, take no space.
        float height = 0f;
        for (int i = 0; i < mTexts.Length; ++i)
        {
            if (mTexts[i] != null && mTexts[i].IsShow())
            {
                height += mTexts[i].GetHeight() * 0.5f;
                Vector3 newPos = _startPos.localPosition + Vector3.up * height;
                mTexts[i].SetLocalPos(newPos);
                height += mTexts[i].GetHeight() * 0.5f;
            }
        }
    }

    public void SetScale(float scale)
    {
        _controller._scale = scale;
    }

    public void SetOriColor(Color color)
    {
        // This acts on the template label _oriLabel. The pool sets cyan here on each manager it
        // creates.
        if (_oriLabel.color != color)
        {
            _oriLabel.color = color;
        }
    }

    public void Destroy()
    {
        if (null != gameObject)
        {
            UEMonoTools.Destroy(gameObject, false);
        }
    }

    public void SetHangPoint(Transform parent)
    {
        // A non-null parent becomes the point that Update follows. A null parent keeps the
        // previous _hangPoint, moves the display to the world origin and hides it.
        if (parent != null)
        {
            _hangPoint = parent;
        }
        else
        {
            transform.position = Vector3.zero;
            ShowAll(false);
        }
    }

    public void ShowAll(bool show)
    {
        // The early return means mOnShowCallback fires only on a change from hidden to shown.
        // Update is then called directly so the elements are placed and ticked on this frame
        // instead of Unity's next one.
        if (gameObject.activeSelf == show)
        {
            return;
        }
        gameObject.SetActive(show);
        if (show)
        {
            if (mOnShowCallback != null)
            {
                mOnShowCallback();
            }
            Update();
        }
    }

    public void SetColor(HeadDlgType type, Color color)
    {
        Get3DTextInstance(type).SetColor(color);
    }

    public UEHeadDlgBase Get3DTextInstance(HeadDlgType type)
    {

        // This is a lazy factory: the first request for a type builds its element, and later calls
        // return the same object. The six text-like types all share UEHeadDlgText.
        if (mTexts[(int)type] == null)
        {
            switch (type)
            {
                case HeadDlgType.Prefix:
                case HeadDlgType.Postfix:
                case HeadDlgType.LeagueName:
                case HeadDlgType.ID:
                case HeadDlgType.Pos:
                case HeadDlgType.State:
                    mTexts[(int)type] = new UEHeadDlgText(this);
                    break;
                case HeadDlgType.Hp: // 血条
                    mTexts[(int)type] = new UEHeadDlgHp(this);
                    break;
                case HeadDlgType.Name: // 名字(包括称号)
                    mTexts[(int)type] = new UEHeadDlgName(this);
                    break;
                case HeadDlgType.Buff:
                    mTexts[(int)type] = new UEHeadDlgBuff(this);
                    break;
                case HeadDlgType.Speak:
                    mTexts[(int)type] = new UEHeadDlgSpeak(this);
                    break;
                case HeadDlgType.Skill:
                    mTexts[(int)type] = new UEHeadDlgSkill(this);
                    break;
                case HeadDlgType.PlayerTitle:
                    mTexts[(int)type] = new UEHeadDlgPlayerTitle(this);
                    break;
                case HeadDlgType.HomeLandBillboard:
                    mTexts[(int)type] = new UEHeadDlgHomeBillboard(this);
                    break;
                default:
                    break;
            }
        }
        return mTexts[(int)type];
    }

    public UEHeadDlgBase TryGet3DTextInstance(HeadDlgType type)
    {
        // Unlike Get3DTextInstance, this never builds an element, so it returns null for a type
        // not created yet.
        return mTexts[(int)type];
    }

    public bool SetTitleID(HeadDlgType type, int id, long playerId)
    {
        // Only PlayerTitle is accepted; any other type returns false without building anything.
        if (type != HeadDlgType.PlayerTitle)
        {
            return false;
        }
        UEHeadDlgPlayerTitle title = Get3DTextInstance(HeadDlgType.PlayerTitle) as UEHeadDlgPlayerTitle;
        if (title != null)
        {
            return title.SetTitleID(id, playerId);
        }
        return false;
    }

    public bool SetHomeLandBoard(int Index, HOME_CONFIG config)
    {
        UEHeadDlgHomeBillboard billboard = Get3DTextInstance(HeadDlgType.HomeLandBillboard) as UEHeadDlgHomeBillboard;
        if (billboard != null)
        {
            return billboard.SetBillBoard(Index, config);
        }
        return false;
    }

    public void SetText(HeadDlgType type, string text)
    {
        // Name is routed to UEHeadDlgName. Any other type is cast to UEHeadDlgText, so for types
        // built as another class, such as Hp or Buff, the text is dropped. The lookup still
        // creates that element.
        if (type == HeadDlgType.Name)
        {
            UEHeadDlgName name = Get3DTextInstance(HeadDlgType.Name) as UEHeadDlgName;
            if (name != null)
            {
                name.SetText(text);
            }
        }
        else
        {
            UEHeadDlgText labelText = Get3DTextInstance(type) as UEHeadDlgText;
            if (labelText != null)
            {
                labelText.SetText(text);
            }
        }
    }

    public void SetMilitaryTitle(HeadDlgType type, int bigLevel, int smallLevel)
    {
        // Only the Name element carries the military title icon; other types do nothing.
        if (type == HeadDlgType.Name)
        {
            UEHeadDlgName name = Get3DTextInstance(HeadDlgType.Name) as UEHeadDlgName;
            if (name != null)
            {
                name.SetMilitaryTitle(bigLevel, smallLevel);
            }
        }
    }

    public DlgBuffCell GetBuffCell()
    {
        UEHeadDlgBuff buff = Get3DTextInstance(HeadDlgType.Buff) as UEHeadDlgBuff;
        if (buff != null)
        {
            return buff.CuffCell;
        }
        return null;
    }

    public void SetShow(HeadDlgType type, bool isShow)
    {
        // The slot is read without creating it, so a type never built is ignored. UpdatePos runs
        // only when visibility actually changes.
        UEHeadDlgBase inst = mTexts[(int)type];

        if (inst != null && inst.IsShow() != isShow)
        {
            inst.Show(isShow);
            UpdatePos();
        }
    }

    public void TryToShowHp()
    {
        // Nothing happens without a current world, or outside a dungeon instance.
        if (UEGlobal.GetCurWorld() == null)
        {
            return;
        }

        if (UEPlayerUtil.IsDungeonInstanceId(UEGlobal.GetCurWorld().InstanceID)) // 副本中总是显示
        {
            bool enemy = false;
            UEHostPlayer masterPlayer = UEGlobal.GetHostPlayer();
            if (OwnerObj is UENPC)
            {
                UENPC npc = OwnerObj as UENPC;
                if (masterPlayer.IsEnemyNPC(npc))
                {
                    enemy = true;
                }
            }
            if (OwnerObj is UEElsePlayer)
            {
                UEElsePlayer elsePlayer = OwnerObj as UEElsePlayer;
                UEHostPlayer.REASON reason;
                if (masterPlayer.IsEnemyElsePlayer(elsePlayer, out reason))
                {
                    enemy = true;
                }
            }

            // In a dungeon, the Hp bar is marked AlwaysShow and shown for an owner that is an
            // enemy NPC or an enemy other player. Non-enemies keep their current bar state.
            if (enemy)
            {
                UEHeadDlgHp hp = Get3DTextInstance(HeadDlgType.Hp) as UEHeadDlgHp;
                hp.AlwaysShow = true;
                hp.Show(true);
            }
        }
    }

    internal void SetOnShowAllCallback(System.Action onShowCallback)
    {
        mOnShowCallback = onShowCallback;
    }

    void OnDestroy()
    {
        mOnShowCallback = null;
        mTexts = null;
    }
 
      
}
