public class UEHomeSuitMan
{
}
