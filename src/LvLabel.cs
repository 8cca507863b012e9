public class LvLabel
{
}
