public class BgLabelSelf
{
}
