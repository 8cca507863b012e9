using UnityEngine;
/// <summary>
/// 好友聊天面板 - 玩家格子的基本信息
/// </summary>
public class DlgChatTempFriendCell : DlgChatRoleCellBase
{

}
