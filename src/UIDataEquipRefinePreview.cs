/*
 * Holds an equipment refine preview. ReadData reads a name, then property and skill strings
 * through ReadStringByID. GetProps and GetSkills return those arrays with the empty slots removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDataEquipRefinePreview : UIDataBase
{
    public string name;				// 名称
    public string[] props;  //炼化属性
    public string[] skills; //炼化技能

    public UIDataEquipRefinePreview() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadString();

        // The sizes 28 and 12 fix how many values are consumed, so changing either one shifts
        // everything read after it.
        props = new string[28];
        for (int i = 0; i < props.Length; i++)
        {
            props[i] = ReadStringByID();
        }
        skills = new string[12];
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i] = ReadStringByID();
        }

        return true;
    }

    /// <summary>
    /// Builds a new list on each call, keeping array order and skipping null or empty slots. Before
    /// ReadData runs, props is null and the result is an empty list.
    /// </summary>
    public List<string> GetProps()
    {
        var list = new List<string>();
        if (props != null)
        {
            for (int i = 0; i < props.Length; i++)
            {
                if (!string.IsNullOrEmpty(props[i]))
                {
                    list.Add(props[i]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same filtering as GetProps, applied to skills.
    /// </summary>
    public List<string> GetSkills()
    {
        var list = new List<string>();
        if (skills != null)
        {
            for (int i = 0; i < skills.Length; i++)
            {
                if (!string.IsNullOrEmpty(skills[i]))
                {
                    list.Add(skills[i]);
                }
            }
        }
        return list;
    }
}
