public class UEBuffLevelShowConfig
{
}
