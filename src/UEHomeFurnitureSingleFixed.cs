public class UEHomeFurnitureSingleFixed
{
}
