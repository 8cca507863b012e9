public class UEFriendMan
{
}
