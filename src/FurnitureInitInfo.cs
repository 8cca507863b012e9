public class FurnitureInitInfo
{
}
