public class UECommonDef
{
}
