public class DelegateWithOneQTEBtn
{
}
