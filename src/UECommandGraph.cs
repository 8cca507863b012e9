public class UECommandGraph
{
}
