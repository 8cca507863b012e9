public class UELinkOperateConfig
{
}
