public class RichTextProcessing
{
}
