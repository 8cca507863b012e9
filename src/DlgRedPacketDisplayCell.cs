/*
 * Shows one red packet in a list and switches between an unopened and an opened layout. Init
 * stores the packet and requests each background texture only if that texture is not yet set. It
 * then fills the labels for the packet's current state and activates one RedPacketState object
 * through _ShowState. The two load callbacks assign the loaded textures, and OnDestroy releases
 * both asset requests.
 */
using UnityEngine;

internal class DlgRedPacketDisplayCell : DlgScrollCell
{
    public UILabel SenderName_NotOpen;
    public UILabel SenderName_Open;
    public UILabel DiamondAmount_NotOpen;
    public UILabel DiamondAmount_Open;
    public UILabel DiamondReceived;
    public GameObject[] RedPacketState;
    public RedPacketInfo mInfo;
    public UILabel RedPacketUsedUp;

    public UITexture Bg_RedPacket_Open; 
    public UITexture Bg_RedPacket_UnOpen;
    public string BgPath_Open = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";
    public string BgPath_Unopen = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";

    /// <summary>
    /// Values are positions in RedPacketState: Unreceived activates element 0 and Received
    /// activates element 1.
    /// </summary>
    private enum PacketState
    {
        Unreceived = 0,
        Received
    }

    public void Init(RedPacketInfo info)
    {
        mInfo = info;
        if (null != Bg_RedPacket_Open && null == Bg_RedPacket_Open.mainTexture)
        {
            UEGlobal.GetUIAsset(BgPath_Open, MapTextureLoaded_Open);
        }
        if (null != Bg_RedPacket_UnOpen && null == Bg_RedPacket_UnOpen.mainTexture)
        {
            UEGlobal.GetUIAsset(BgPath_Unopen, MapTextureLoaded_UnOpen);
        }

        // An unreceived packet fills only the not-open labels, and a received one fills only the
        // open labels.
        if (!info.HasReceived())
        {
            SenderName_NotOpen.text = info.mSenderName;
            DiamondAmount_NotOpen.text = info.mTotalAmout.ToString();
            _ShowState(PacketState.Unreceived);
        }
        else
        {
            SenderName_Open.text = info.mSenderName;
            DiamondAmount_Open.text = info.mTotalAmout.ToString();
            // Without receive details the method returns before _ShowState, so whichever state
            // objects were active stay active.
            if (info.mReceivedInfo == null)
                return;
            // A positive amount shows the received amount and hides the used-up note, and zero
            // does the reverse. Both toggle the labels' parent objects, not the labels themselves.
            // A negative amount changes neither.
            if(info.mReceivedAmount > 0)
            {
                RedPacketUsedUp.gameObject.transform.parent.gameObject.SetActive(false);
                DiamondReceived.gameObject.transform.parent.gameObject.SetActive(true);
                DiamondReceived.text = info.mReceivedAmount.ToString();
            }
            else if(info.mReceivedAmount == 0)
            {
                RedPacketUsedUp.gameObject.transform.parent.gameObject.SetActive(true);
                DiamondReceived.gameObject.transform.parent.gameObject.SetActive(false);            
            }
            _ShowState(PacketState.Received);
        }
    }

    void MapTextureLoaded_Open(string str, object obj)
    {
        // A failed load leaves the current texture as it is.
        if (obj == null)
            return;

        Bg_RedPacket_Open.mainTexture = obj as Texture;
    }

    void MapTextureLoaded_UnOpen(string str, object obj)
    {
        if (obj == null)
            return;

        Bg_RedPacket_UnOpen.mainTexture = obj as Texture;
    }

    private void _ShowState(PacketState stateIndex)
    {
        // Exactly one element ends active, the one whose position equals the enum value. If the
        // array is shorter than that, every element ends inactive.
        for(int i = 0; i < RedPacketState.Length; i++)
        {
            if (i != (int)stateIndex)
                RedPacketState[i].SetActive(false);
            else
                RedPacketState[i].SetActive(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UEUITools.ReleaseAsset(BgPath_Open, MapTextureLoaded_Open,true);
        UEUITools.ReleaseAsset(BgPath_Unopen, MapTextureLoaded_UnOpen, true);
    }

}
