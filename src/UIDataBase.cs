/*
 * Base for one row of UI table data. LoadData takes the row's cells as a string array, and a
 * cursor walks them: ReadBase takes the id, then a subclass's ReadData takes the rest in column
 * order. Empty cells and the literal "null" read as empty strings, which the typed readers turn
 * into defaults. SetField is a separate per-field path that assigns a public field by name through
 * reflection.
 */
using UnityEngine;
using System;
using BelraVex;
using System.Reflection;

public class UIDataBase
{
    public int id;
    /// <summary>
    /// Selects which custom text map ReadStringByID consults. It must be set before LoadData for
    /// text IDs to resolve against this type's map.
    /// </summary>
    public UIDataType dataType;

    /// <summary>
    /// The current row's cells and the index of the next cell to read. Only LoadData resets them.
    /// </summary>
    protected string[] mData;
    protected int mCurIdx;

    /// <summary>
    /// Converts fieldValue according to fieldType (case-insensitive "string", "int" or "float"; any
    /// other type keeps the raw text) and stores it in the public field named fieldName. Empty or
    /// unparsable numbers become 0, and "null" becomes an empty string for the string type. Returns
    /// false when fieldType is empty or the field does not exist.
    /// </summary>
    public bool SetField(string fieldName, string fieldType, string fieldValue)
    {
        object valObj = null;

        try
        {
            if (string.IsNullOrEmpty(fieldType))
            {
                UELogMan.LogError("fieldValue error : fieldName == " + fieldName + ", fieldType is empty !!! fieldValue == " + fieldValue,
                    BelraVex.LoggerFile.LF_DEFAULT);
                return false;
            }

            bool isValEmpty = string.IsNullOrEmpty(fieldValue);
            string fTypeLower = fieldType.ToLower();

            switch (fTypeLower)
            {
                case "string":
                    {
                        valObj = isValEmpty || fieldValue.Equals("null") ? string.Empty : fieldValue;
                    }
                    break;
                case "int":
                    {
                        int val;
                        if (isValEmpty || !int.TryParse(fieldValue, out val))
                        {
                            val = 0;
                        }
                        valObj = val;
                    }
                    break;
                case "float":
                    {
                        float val;
                        if (isValEmpty || !float.TryParse(fieldValue, out val))
                        {
                            val = 0.0f;
                        }
                        valObj = val;
                    }
                    break;
                default:
                    valObj = fieldValue;
                    break;
            }

        }
        catch (Exception ex)
        {
            UELogMan.LogError("fieldValue error : fieldName == " + fieldName + ", fieldType == " + fieldType + ", fieldValue == " + fieldValue + ", " + ex.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }

        // GetField with a name alone finds only public fields; a miss is logged and reported as
        // false.
        FieldInfo info = this.GetType().GetField(fieldName);
        if (info == null)
        {
            UELogMan.LogError("cannot find field " + fieldName + " in class " + this.GetType().ToString(), BelraVex.LoggerFile.LF_DEFAULT);
            return false;
        }
        info.SetValue(this, string.IsNullOrEmpty(valObj as string) && info.FieldType.IsValueType
            ? Activator.CreateInstance(info.FieldType)
            : Convert.ChangeType(valObj, info.FieldType));

        return true;
    }

    /// <summary>
    /// Resets the cursor to the first cell, so the same object can be refilled from another row. It
    /// returns true even when cells are missing, because short rows only produce defaults and log
    /// entries.
    /// </summary>
    public bool LoadData(string[] data)
    {
        mData = data;
        mCurIdx = 0;

        ReadBase();
        ReadData();

        return true;
    }

    private void ReadBase()
    {
        id = ReadInt();
    }

    protected virtual bool ReadData()
    {
        return true;
    }

    /// <summary>
    /// An empty or non-numeric cell reads as 0, and so does a value outside the int range.
    /// </summary>
    protected int ReadInt()
    {
        int val;
        if (int.TryParse(GetNextValue(), out val))
        {
            return val;
        }
        else
        {
            return 0;
        }
    }

    protected uint ReadUInt()
    {
        uint val;
        if (uint.TryParse(GetNextValue(), out val))
        {
            return val;
        }
        else
        {
            return 0;
        }
    }

    protected string ReadString()
    {
        return GetNextValue();
    }

    /// <summary>
    /// Reads a numeric text ID and returns its text from UIDataMan. When no text is found, the ID
    /// itself is returned as a string; a non-numeric or empty cell gives an empty string. Example:
    /// the cell "1024" with no text for that ID returns "1024".
    /// </summary>
    protected string ReadStringByID()
    {
        uint val;
        if (uint.TryParse(GetNextValue(), out val))
        {
            string txt = UIDataMan.GetTextByID(dataType, val);
            return !string.IsNullOrEmpty(txt) ? txt : val.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Unlike the integer readers, an unparsable or empty float cell reads as -1 rather than 0.
    /// </summary>
    protected float ReadFloat()
    {
        float val;
        if (float.TryParse(GetNextValue(), out val))
        {
            return val;
        }
        else
        {
            return -1.0f;
        }
    }

    /// <summary>
    /// The cursor advances before the bounds check, so reading past the last cell still consumes an
    /// index. Out-of-range reads are logged with the whole row and return an empty string. A null
    /// row returns empty without moving the cursor.
    /// </summary>
    private string GetNextValue()
    {
        if (mData != null)
        {
            mCurIdx += 1;
            int idx = mCurIdx - 1;

            if (idx >= 0 && idx < mData.Length)
            {
                if (!string.IsNullOrEmpty(mData[idx]) && !mData[idx].Equals("null"))
                {
                    return mData[idx];
                }
            }
            else
            {
                UELogMan.LogError(this.GetType().ToString() + ", id == " + id + ", UIData load error , index == " + idx + ", mData.Length == " + mData.Length + ", mData == " + CommonUtility.ConvertListToString(mData), BelraVex.LoggerFile.LF_DEFAULT);
            }
        }

        return string.Empty;
    }
}
