public class UEPlayEndParam
{
}
