public class UEHomeCellMan
{
}
