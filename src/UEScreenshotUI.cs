public class UEScreenshotUI
{
}
