public class UEMsg
{
}
