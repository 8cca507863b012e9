using GNET.Common;

/// <summary>
/// Writing a mail: the receiver, a title, the text and at most one attached item from a pack;
/// sending sends PlayerSendMail (its answer closes the dialog, UEPrtclMail).
/// </summary>
public class DlgMailEdit : DlgPanel
{
    public UILabel _receiverName;
    public UIInput _titleInput;
    public UIInput _contentInput;
    public DlgButton _sendBtn;
    public DlgInventoryItem _attachItem;

    private long mReceiverID;
    private string mReceiverName = string.Empty;
    private UEIvtrItem mAttach;
    private int mAttachPos = -1;
    private IVTR_TYPE mAttachPack;

    public override void OnInit()
    {
        base.OnInit();
        if (_sendBtn != null)
        {
            _sendBtn.SetOnClickCallback(OnSendClick);
        }
        DlgButton attachBtn = _attachItem != null ? _attachItem.GetComponent<DlgButton>() : null;
        if (attachBtn != null)
        {
            attachBtn.SetOnClickCallback(OnAttachClick);
        }
    }

    // the bag opens to pick the item to attach (DlgInventory hands it to AddIvtrItemInfo)
    private void OnAttachClick()
    {
        DlgInventory inventory = UEGlobal.GetUIMan().OpenDialog<DlgInventory>(false);
        if (inventory != null)
        {
            inventory.SelectFrom = DlgInventory.SelectItemFrom.SendMail;
        }
    }

    public void SetReceiver(long roleID, string playerName)
    {
        mReceiverID = roleID;
        mReceiverName = playerName ?? string.Empty;
        if (_receiverName != null)
        {
            _receiverName.text = mReceiverName;
        }
    }

    /// <summary>
    /// Attaches the item at pack slot newIndex (replacing the one attached before).
    /// </summary>
    public bool AddIvtrItemInfo(UEIvtrItem item, int newIndex, IVTR_TYPE curPackType)
    {
        if (item == null || newIndex < 0)
        {
            return false;
        }
        mAttach = item;
        mAttachPos = newIndex;
        mAttachPack = curPackType;
        if (_attachItem != null)
        {
            _attachItem.SetItem(item);
        }
        return true;
    }

    private void OnSendClick()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null || mReceiverID == 0)
        {
            return;
        }
        GNET.PlayerSendMail mail = new GNET.PlayerSendMail();
        mail.roleid = session.CharacterID;
        mail.receiver = mReceiverID;
        mail.receiver_name = new Octets(mReceiverName);
        mail.sender_name = new Octets(UEGlobal.GetHostPlayerName() ?? string.Empty);
        mail.title = new Octets(_titleInput != null ? _titleInput.value : string.Empty);
        mail.context = new Octets(_contentInput != null ? _contentInput.value : string.Empty);
        mail.location = mAttach != null ? (int)mAttachPack : 0;
        mail.attach_obj_pos = mAttach != null ? mAttachPos : -1;
        mail.attach_obj_num = mAttach != null ? mAttach.Count : 0;
        mail.vdata = new Octets();
        session.SendNetData(mail);
    }
}
