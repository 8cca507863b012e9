public class UETalkType
{
}
