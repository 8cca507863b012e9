public class UEDebugCmd
{
}
