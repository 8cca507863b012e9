/*
 * Unity component that owns the debug profilers and drives them. Start enables it and builds the
 * profiler set only when the platform debug setting is on. Update calls Update on each shown
 * profiler, and OnGUI resets the shared draw cursor and lets each shown profiler draw in turn.
 * Profilers share the layout through the static cursor, each drawing at the current position and
 * then advancing it. Show starts false, so nothing draws until SwitchShowProfiler toggles a type
 * on.
 */
using UnityEngine;
using System.Collections.Generic;

// 在游戏中收集相关性能数据的统一接口
// 使用方法参见各Profiler内实现
public class UEProfiler : MonoBehaviour
{
	public const int DISP_FONT_SIZE = 16;		// 显示字体的大小
	public const int DISP_START_POS_X = 10;		// 显示的起始坐标
	public const int DISP_START_POS_Y = 10;
	public const int DISP_COLUME_WIDTH = 300;	// 实际显示的宽度
	public const int DISP_LINE_HEIGHT = 20; 	// 实际显示的高度

	/// <summary>
	/// Shared draw cursor in pixels, reset on every OnGUI pass and advanced by each profiler as it
	/// draws.
	/// </summary>
	public static int mCurDispPosX;	// 当前显示处的位置
	public static int mCurDispPosY;

	/// <summary>
	/// Set in Start, so Get returns null until this component has started.
	/// </summary>
	static UEProfiler mInstance;
	Dictionary<ProfilerType, UEProfilerBase> mDictProfiler = new Dictionary<ProfilerType, UEProfilerBase>();

	public static UEProfiler Get()
	{
		return mInstance;
	}

	// 显示
	public static int GetFontSize()
	{
		return DISP_FONT_SIZE;
	}

	public static int GetDispStartPosX()
	{
		return DISP_START_POS_X;
	}

	public static int GetDispStartPosY()
	{
		return DISP_START_POS_Y;
	}

	public static int GetDispColumWidth()
	{
		return DISP_COLUME_WIDTH;
	}

	public static int GetDispLineHeight()
	{
		return DISP_LINE_HEIGHT;
	}

	void Start()
	{
		mInstance = this;
		if (UEPlatform.Platform.UseDebugSet)
		{
			this.enabled = true;
			InitProfiler();
		}
		else
		{
			// A disabled component gets no Update or OnGUI calls from Unity, and the dictionary
			// stays empty, so GetProfiler returns null for every type.
			this.enabled = false;
		}
	}

	// 开关打开之后初始化helper
	void InitProfiler()
	{
		// Each type is registered once; Dictionary.Add throws on a duplicate key, so this runs
		// only from Start.
		mDictProfiler.Add(ProfilerType.FPS, new UEFPSProfiler());
		mDictProfiler.Add(ProfilerType.STAT, new UEStatProfiler());
		mDictProfiler.Add(ProfilerType.INFO, new UEInfoProfiler());
		mDictProfiler.Add(ProfilerType.GESTURE, new UEGestureProfiler());
		mDictProfiler.Add(ProfilerType.ASSET, new UEAssetProfiler());
		mDictProfiler.Add(ProfilerType.LOG, new UELogProfiler());
		mDictProfiler.Add(ProfilerType.SCNINFO, new UEScnInfoProfiler());
		mDictProfiler.Add(ProfilerType.ENTITY_STAT, new UEEntityStatProfiler());
	}

	void Update()
	{
		Dictionary<ProfilerType, UEProfilerBase>.Enumerator iter = mDictProfiler.GetEnumerator();
		while(iter.MoveNext())
		{
			if (iter.Current.Value.Show)
			{
				iter.Current.Value.Update();
			}
		}
	}

	// 获取相应性能类
	public UEProfilerBase GetProfiler(ProfilerType type)
	{
		UEProfilerBase profiler = null;
		mDictProfiler.TryGetValue(type, out profiler);

		return profiler;
	}

	/// <summary>
	/// Types that are not registered are ignored.
	/// </summary>
	public void SwitchShowProfiler(ProfilerType type)
	{
		UEProfilerBase profiler = null;
		mDictProfiler.TryGetValue(type, out profiler);
		if (profiler == null)
		{
			return;
		}
		profiler.Show = !profiler.Show;
	}

	void OnGUI()
	{
		mCurDispPosX = UEProfiler.DISP_START_POS_X;
		mCurDispPosY = UEProfiler.DISP_START_POS_Y;
		Dictionary<ProfilerType, UEProfilerBase>.Enumerator iter = mDictProfiler.GetEnumerator();
		while(iter.MoveNext())
		{
			if (iter.Current.Value != null)
			{
				if (iter.Current.Value.Show)
				{
					iter.Current.Value.OnGUI();
				}
			}
		}
	}
}
