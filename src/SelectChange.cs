public class SelectChange
{
}
