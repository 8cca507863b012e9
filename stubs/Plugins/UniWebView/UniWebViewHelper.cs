// Replaces UniWebView's UniWebViewHelper: screen pixels to web view points (one to one off retina screens).
public static class UniWebViewHelper
{
    public static int ConvertPixelToPoint(float num, bool width)
    {
        return (int)num;
    }
}
