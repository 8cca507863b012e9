public class ProviderKey
{
}
