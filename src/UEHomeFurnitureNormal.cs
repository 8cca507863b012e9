public class UEHomeFurnitureNormal
{
}
