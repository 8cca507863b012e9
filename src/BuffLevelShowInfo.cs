public class BuffLevelShowInfo
{
}
