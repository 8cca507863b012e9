public class ServerProgressConfig
{
}
