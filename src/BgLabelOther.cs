public class BgLabelOther
{
}
