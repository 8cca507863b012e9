/*
 * Holds a what's-new entry with text, five textures, five buttons and common descriptions. When
 * read, it converts its begin and end strings to DateTime values. DoesCurrentTimeDisplay then
 * tests the server time against that window.
 */
using System;
using UnityEngine;
public class UIDataWhatsNew : UIDataBase
{
    public string name;				// 名称
    public bool isshow;
    public string BeginTime;				// 开始时间
    public string EndTime;				// 结束时间
    public string descTitle;
    public string Texture1;
    public string Texture2;
    public string Texture3;
    public string Texture4;
    public string Texture5;                
    public string desc;				// 动态显示内容描述
    public int button1;				// 按钮
    public int button2;				// 按钮
    public int button3;				// 按钮
    public int button4;				// 按钮
    public int button5;				// 按钮

    public string buttonText1;			// 按钮文字	
    public string buttonText2;			// 按钮文字
    public string buttonText3;			// 按钮文字
    public string buttonText4;			// 按钮文字
    public string buttonText5;			// 按钮文字

    public DateTime BeginDateTime;	//时间转换
    public DateTime EndDateTime;	//时间转换

    public const int MAX_COMMON_TEXT_COUNT = 20;

    /// <summary>
    /// Sized by MAX_COMMON_TEXT_COUNT, which also sets how many values ReadData reads into it.
    /// </summary>
    public string[] commondesc=new string[MAX_COMMON_TEXT_COUNT];// 动态显示内容描述
	
    public UIDataWhatsNew() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        // Zero gives false; any other value, negatives included, gives true.
        isshow = ReadInt() == 0 ? false : true;
        BeginTime = ReadString();
        EndTime = ReadString();
        descTitle = ReadStringByID();
        Texture1 = ReadString();
        Texture2 = ReadString();
        Texture3 = ReadString();
        Texture4 = ReadString();
        Texture5 = ReadString();
        desc = ReadStringByID();
        // Each button is read as its int followed by its text, alternating.
        button1 = ReadInt();
        buttonText1 = ReadStringByID();
        button2 = ReadInt();
        buttonText2 = ReadStringByID();
        button3 = ReadInt();
        buttonText3 = ReadStringByID();
        button4 = ReadInt();
        buttonText4 = ReadStringByID();
        button5 = ReadInt();
        buttonText5 = ReadStringByID();

        for (int i = 0; i < MAX_COMMON_TEXT_COUNT; i++)
        {
            commondesc[i] = ReadStringByID();
        }

        // Has to run after BeginTime and EndTime are read, because it parses them.
        SetDateTime();

        return true;
    }

    /// <summary>
    /// Returns false only when CompareDateTime puts the server time before BeginDateTime or after
    /// EndDateTime. A result of 0 against either bound counts as inside.
    /// </summary>
    public bool DoesCurrentTimeDisplay()
    {
        DateTime currentTime = UETimeUtil.GetServDateTime();
        if (CommonUtility.CompareDateTime(currentTime, BeginDateTime) < 0 || 
            CommonUtility.CompareDateTime(currentTime, EndDateTime) > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void SetDateTime()
    {
        BeginDateTime = CommonUtility.ConverStringToDateTime(BeginTime, false);
        EndDateTime = CommonUtility.ConverStringToDateTime(EndTime, false);

        // An end of DateTime.MinValue is replaced by DateTime.MaxValue, so the window has no upper
        // limit. The begin time gets no such substitution.
        if (EndDateTime == DateTime.MinValue)
        {
            EndDateTime = DateTime.MaxValue;
        }
    }
}
