public class UEActivityMan
{
}
