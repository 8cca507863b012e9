/*
 * Base profiler; its Show flag decides whether UEProfiler calls Update and OnGUI.
 */
using UnityEngine;

public class UEProfilerBase
{
	public bool Show;

	public UEProfilerBase()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
	}
}
