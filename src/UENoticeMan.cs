/// <summary>
/// Keeps the game notice once it was read, so the notice dialog reads it once a login.
/// </summary>
public class UENoticeMan
{
    public UENoticeMan()
    {
        NoticeContent = string.Empty;
    }

    public string NoticeContent { get; set; }
}
