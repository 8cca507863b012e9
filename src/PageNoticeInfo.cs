/// <summary>
/// One page of the SDK's notice board: the address of its content.
/// </summary>
public class PageNoticeInfo
{
    public string ContentUrl;
}
