public class UEMailMan
{
}
