public class UEChatMan
{
}
