public class UEHomeMaidMan
{
}
