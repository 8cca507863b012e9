public class UELinkOperateMan
{
}
