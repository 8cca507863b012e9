/*
 * Keeps the most recent log strings in a fixed ring buffer and draws them newest first in yellow
 * as a single label.
 */
using UnityEngine;

public class UELogProfiler : UEProfilerBase
{
	const int MAX_LOG_NUM = 30;	// 只显示30行
	string[] mArrLogs;
	/// <summary>
	/// Slot that the next AddLog writes; the newest entry sits one slot before it.
	/// </summary>
	int mCurIndex;

	public UELogProfiler()
	{
		mArrLogs = new string[MAX_LOG_NUM];
	}

	public override void Update()
	{
	}

	public override void OnGUI()
	{
		int msgLineSum = 0;	// 提示窗口显示的行数记录器

		GUIStyle aniNameStyle =  new GUIStyle();
		aniNameStyle.fontSize = UEProfiler.GetFontSize();
		aniNameStyle.alignment = TextAnchor.UpperLeft;
		aniNameStyle.normal.textColor = Color.yellow;

		string tmp = string.Empty;
		// Walk backward from the newest entry, wrapping from below 0 to the end, and stop at the
		// first empty slot so that only stored entries print. After 32 logs mCurIndex is 2, so
		// slots 1, 0, 29, 28 and so on are read.
		int index = mCurIndex - 1;
		for (int i = 0; i < MAX_LOG_NUM; i++)
		{
			if (index < 0)
			{
				index += MAX_LOG_NUM;
			}

			if (string.IsNullOrEmpty(mArrLogs[index]))
			{
				break;
			}

			tmp = tmp + mArrLogs[index]+ "\n";
			msgLineSum++;
			index--;
		}

		GUI.Label(new Rect(UEProfiler.mCurDispPosX, UEProfiler.mCurDispPosY, UEProfiler.GetDispColumWidth(), UEProfiler.GetDispLineHeight() * msgLineSum), tmp, aniNameStyle);
		UEProfiler.mCurDispPosY += UEProfiler.GetDispLineHeight() * (msgLineSum + 1);
	}

	public void AddLog(string log)
	{
		mArrLogs[mCurIndex] = log;
		// Once 30 logs are stored, each new log overwrites the oldest one.
		mCurIndex = (++mCurIndex) % MAX_LOG_NUM;
	}
}
