public class UEMaidObjMan
{
}
