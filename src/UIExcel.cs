using System;
using System.Collections.Generic;
using System.Xml;
using BelraVex;

/// <summary>
/// One UI table: its sheets, each a list of records and an index by id.
/// Text form: one row per line, cells separated by tabs, the first cell the id. A line that starts
/// with '#' opens a new sheet named by the rest of the line; rows before any such line belong to a
/// first sheet without a name. A row whose first cell is not an integer is not a record (a header
/// or a bad row): it is logged and skipped. The first record of an id wins.
/// </summary>
public class UIExcel
{
    const string SHEET_MARK = "#";

    class Sheet
    {
        public string name = string.Empty;
        public List<UIDataBase> list = new List<UIDataBase>();
        public Dictionary<int, UIDataBase> dic = new Dictionary<int, UIDataBase>();
    }

    UIDataType mType;
    List<Sheet> mSheets = new List<Sheet>();

    public UIExcel(UIDataType type)
    {
        mType = type;
    }

    public int SheetCount
    {
        get { return mSheets.Count; }
    }

    public bool LoadData(List<string> lines)
    {
        mSheets.Clear();
        Sheet sheet = null;
        for (int i = 0; i < lines.Count; ++i)
        {
            string line = lines[i];
            if (line == null)
            {
                continue;
            }
            line = line.TrimEnd('\r');
            if (line.StartsWith(SHEET_MARK))
            {
                sheet = new Sheet();
                sheet.name = line.Substring(SHEET_MARK.Length).Trim();
                mSheets.Add(sheet);
                continue;
            }
            if (line.Length == 0)
            {
                continue;
            }
            if (sheet == null)
            {
                sheet = new Sheet();
                mSheets.Add(sheet);
            }
            AddRow(sheet, line.Split('\t'), i + 1);
        }
        return true;
    }

    /// <summary>
    /// Spreadsheet XML: each Worksheet (its ss:Name is the sheet name) holds Table/Row/Cell/Data;
    /// a cell's ss:Index (1-based) skips empty cells before it.
    /// </summary>
    public bool LoadData(XmlNodeList nodeList, XmlNamespaceManager nsmgr)
    {
        mSheets.Clear();
        if (nodeList == null)
        {
            return false;
        }
        const string SS = "urn:schemas-microsoft-com:office:spreadsheet";
        foreach (XmlNode ws in nodeList)
        {
            Sheet sheet = new Sheet();
            XmlElement wsElement = ws as XmlElement;
            if (wsElement != null)
            {
                sheet.name = wsElement.GetAttribute("Name", SS);
            }
            mSheets.Add(sheet);

            XmlNodeList rows = ws.SelectNodes("ns:Table/ns:Row", nsmgr);
            int rowNo = 0;
            foreach (XmlNode row in rows)
            {
                ++rowNo;
                List<string> cells = new List<string>();
                foreach (XmlNode cell in row.SelectNodes("ns:Cell", nsmgr))
                {
                    XmlElement cellElement = cell as XmlElement;
                    string index = cellElement != null ? cellElement.GetAttribute("Index", SS) : string.Empty;
                    int idx;
                    if (!string.IsNullOrEmpty(index) && int.TryParse(index, out idx))
                    {
                        while (cells.Count < idx - 1)
                        {
                            cells.Add(string.Empty);
                        }
                    }
                    XmlNode data = cell.SelectSingleNode("ns:Data", nsmgr);
                    cells.Add(data != null ? data.InnerText : string.Empty);
                }
                if (cells.Count == 0)
                {
                    continue;
                }
                AddRow(sheet, cells.ToArray(), rowNo);
            }
        }
        return true;
    }

    void AddRow(Sheet sheet, string[] cells, int lineNo)
    {
        int id;
        if (cells.Length == 0 || !int.TryParse(cells[0], out id))
        {
            UELogMan.LogWarning("UIData " + mType + ": row " + lineNo + " has no id, skipped");
            return;
        }

        UIDataBase data = UIDataMan.CreateTypeData(mType);
        if (data == null)
        {
            return;
        }
        data.LoadData(cells);
        if (sheet.dic.ContainsKey(data.id))
        {
            UELogMan.LogError("UIData " + mType + ": id " + data.id + " repeated at row " + lineNo + ", skipped");
            return;
        }
        sheet.list.Add(data);
        sheet.dic.Add(data.id, data);
    }

    Sheet GetSheet(int sheetIndex)
    {
        return (sheetIndex >= 0 && sheetIndex < mSheets.Count) ? mSheets[sheetIndex] : null;
    }

    public UIDataBase GetData(int id, int sheetIndex = 0)
    {
        Sheet sheet = GetSheet(sheetIndex);
        UIDataBase data;
        if (sheet != null && sheet.dic.TryGetValue(id, out data))
        {
            return data;
        }
        return null;
    }

    /// <summary>
    /// The records of a sheet in file order; empty when the sheet does not exist.
    /// </summary>
    public List<T> GetDataList<T>(int sheetIndex = 0) where T : UIDataBase
    {
        List<T> result = new List<T>();
        Sheet sheet = GetSheet(sheetIndex);
        if (sheet != null)
        {
            for (int i = 0; i < sheet.list.Count; ++i)
            {
                T item = sheet.list[i] as T;
                if (item != null)
                {
                    result.Add(item);
                }
            }
        }
        return result;
    }

    public List<List<T>> GetDataLists<T>() where T : UIDataBase
    {
        List<List<T>> result = new List<List<T>>();
        for (int i = 0; i < mSheets.Count; ++i)
        {
            result.Add(GetDataList<T>(i));
        }
        return result;
    }

    public Dictionary<int, UIDataBase> GetDataDic(int sheetIndex = 0)
    {
        Sheet sheet = GetSheet(sheetIndex);
        return sheet != null ? sheet.dic : new Dictionary<int, UIDataBase>();
    }

    public string GetSheetName(int sheetIndex)
    {
        Sheet sheet = GetSheet(sheetIndex);
        return sheet != null ? sheet.name : string.Empty;
    }
}
