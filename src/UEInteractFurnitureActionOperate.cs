public class UEInteractFurnitureActionOperate
{
}
