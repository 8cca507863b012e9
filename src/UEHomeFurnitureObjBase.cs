public class UEHomeFurnitureObjBase
{
}
