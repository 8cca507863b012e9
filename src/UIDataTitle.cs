/*
 * Holds a title row read after base.ReadData. name, unlock and timeLimit go through
 * ReadStringByID, while imgPath and titleColor are plain strings.
 */
using UnityEngine;

public class UIDataTitle : UIDataBase
{
    public string name;
    public int titleID;			// 物品索引ID
    public string imgPath;			// 图片Path
    public string unlock; // 获取方式
    public string timeLimit; // 期限说明
    public int titleType;//称号类型    
    public string titleColor;//称号颜色
    public int titleFightPower;

    public UIDataTitle() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        titleID = ReadInt();
        imgPath = ReadString();
        unlock = ReadStringByID();
        timeLimit = ReadStringByID();
        titleType = ReadInt();
        titleColor = ReadString();
        // Read last, so in the data it follows titleColor.
        titleFightPower = ReadInt();

        return true;
    }

}
