public class UEChaorsWarMan
{
}
