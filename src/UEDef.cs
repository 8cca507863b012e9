public class UEDef
{
}
