/// <summary>
/// The Kakao friend list of the chat. The Kakao platform SDK is not part
/// of this build, so the dialog is registered but has no friends to show.
/// </summary>
public class DlgChatKakaoFriend : DlgPanel
{
}
