/*
 * Draws scene-data diagnostics in two panels: the current world's scene data MD5 on the left, and
 * per-type scene data counts and ids in a second panel 500 px to the right, starting at the top.
 * Both panels use a 19-point red style and fixed label heights of 7 and 9 lines, advancing the
 * shared UEProfiler cursor after each.
 */
using UnityEngine;
using System.Collections.Generic;
using UEPlatform;
using BelraVex;

public class UEScnInfoProfiler : UEProfilerBase
{
	const int msgCount = 10;	// 需要显示的最多行数
	
	public UEScnInfoProfiler()
	{
	}
	
	public override void OnGUI()
	{
		int msgLineSum = 0;	// 提示窗口显示的行数记录器
		
		GUIStyle aniNameStyle =  new GUIStyle();
		aniNameStyle.fontSize = 19;
		aniNameStyle.alignment = TextAnchor.UpperLeft;
		aniNameStyle.normal.textColor = Color.red;
		string msg = "ScnInfo:\n";
		msg += GetScnDataMd5();
		msgLineSum = 7;
		GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
		UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);

		// Shift right by a fixed 500 px rather than the 300 px column width, then return Y to the
		// top row.
		UEProfiler.mCurDispPosX += 500;
		UEProfiler.mCurDispPosY = UEProfiler.GetDispStartPosY();
		
		msg = GetSceneDataInfo();
		msgLineSum = 9;
		GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), msg, aniNameStyle);
		UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
	}
	
	protected string GetScnDataMd5()
	{
		string name = "scndatamd5: \n";
		
		UEWorld world = UEGlobal.GetCurWorld();
		if (world != null)
		{
			name += world.GetScnDataMd5();
		}
		
		return name;
	}
	
	/// <summary>
	/// For each ScnDataType value from 0 to 7, writes a count line and then the entries three to a
	/// row, each as id and data set followed by a comma. Returns empty when there is no scene.
	/// </summary>
	protected string GetSceneDataInfo()
	{
		if (BelraVexRoot.Scene == null)
		{
			return string.Empty;
		}
		string name = "scndata(id和套数): \n";
		for (int type = 0; type < 8; type++)
		{
			int lineCount = 0;
			Dictionary<uint, UEScnData> scns = BelraVexRoot.Scene.GetScnDataDict((ScnDataType)type);
			name += ((ScnDataType)type).ToString() + " count: " + scns.Keys.Count + "\n";
			Dictionary<uint, UEScnData>.Enumerator iter = scns.GetEnumerator();
			while (iter.MoveNext())
			{
				if (lineCount >= 3)
				{
					name += "\n";
					lineCount = 0;
				}
				name += " id: " + iter.Current.Key + " dataset: " + iter.Current.Value.DatSet + ",";
				lineCount++;
			}
			name += "\n";
		}
		return name;
	}
}
