public class UEExpCompensationMan
{
}
