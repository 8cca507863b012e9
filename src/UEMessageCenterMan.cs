public class UEMessageCenterMan
{
}
