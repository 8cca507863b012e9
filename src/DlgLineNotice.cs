using UnityEngine;

/// <summary>
/// One notice entry; every field is kept as a string, including category and displayType codes.
/// </summary>
public class LineNoticeData
{
    /// <summary>
    /// 如果category = 1 复制的时候点连结要把data整串字搬到剪贴簿去
    /// 如果category = 2 点连结要直接连到data指定的URL去
    /// </summary>
    public string category;
    public string data;
    public string title;
    public string displayType;
    public string displayLink;
    /// <summary>
    /// 如果displaytype = 1 然后内容阅读部分贴一张图(图片网址存在displaylink栏位)再贴字(贴在contents栏位)
    /// 如果displaytype = 2 然后内容阅读部分贴两张图(图片网址存在displaylink栏位和contents栏位并且用;分隔。第一张图为displaylink的图 第二张图为contents档位的图)
    /// 如果displaytype = 3 然后这场公告要很简短没有图只有一句话 所以只有title和contents有东西
    /// </summary>
    public string contents;
}

public class DlgLineNotice : DlgPanel {
}
