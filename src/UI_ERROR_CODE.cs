/// <summary>UI error codes; the number in a name is the code.</summary>
public enum UI_ERROR_CODE
{
    ERRORCODE_SUCCESS = 0,
    ERRORCODE_1 = 1,
    ERRORCODE_3 = 2,
    ERRORCODE_4 = 3,
    ERRORCODE_5 = 4,
    ERRORCODE_6 = 5,
    ERRORCODE_14 = 6,
    ERRORCODE_26 = 7,
    ERRORCODE_29 = 8,
    ERRORCODE_30 = 9,
}
