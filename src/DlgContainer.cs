/// <summary>
/// 搜索窗口的容器。一个DialogBase下面可以放置多个的DialogContainer
/// 
/// 一个对话框中可以存在多个对话框容器，所有的容器在场景中处于一个平行层。
/// </summary>
public class DlgContainer : DlgBase
{
}
