/*
 * Holds ten image weights, ImgWeight0 through ImgWeight9, as separate ints after a plain-string
 * name.
 */
using UnityEngine;

public class UIDataLoadingWeight : UIDataBase
{
    public string name;	//名称
    public int ImgWeight0;
    public int ImgWeight1;
    public int ImgWeight2;
    public int ImgWeight3;
    public int ImgWeight4;
    public int ImgWeight5;
    public int ImgWeight6;
    public int ImgWeight7;
    public int ImgWeight8;
    public int ImgWeight9;
    public UIDataLoadingWeight() : base() { }

    /// <summary>
    /// The weights are read in index order 0 to 9 and stored exactly as read, with no sum or range
    /// check.
    /// </summary>
    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        ImgWeight0 = ReadInt();
        ImgWeight1 = ReadInt();
        ImgWeight2 = ReadInt();
        ImgWeight3 = ReadInt();
        ImgWeight4 = ReadInt();
        ImgWeight5 = ReadInt();
        ImgWeight6 = ReadInt();
        ImgWeight7 = ReadInt();
        ImgWeight8 = ReadInt();
        ImgWeight9 = ReadInt();
        return true;
    }
}
