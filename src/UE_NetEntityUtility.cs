/*
 * Groups trace-related constants as uint fields of three holder classes. In CKTRACE the values are
 * powers of two except 3, which equals CKTRACE_TERRAIN | CKTRACE_SCENEOBJ.
 */
using UnityEngine;

public class TRACE_PURPOSE
{
	public const uint PURPOSE_PICK = 0u;
	public const uint PURPOSE_MOVE = 1u;
	public const uint ONLY_TERRAIN = 2u;
    public const uint HOME_FURNITURE = 3u;
}

public class HIT_ENVTYPE
{
	public const uint HIT_NULL = 0u;
	public const uint HIT_HMAP = 1u;
	public const uint HIT_BRUSH = 2u;
}

public class CKTRACE
{
	public const uint CKTRACE_TERRAIN = 1u;
	public const uint CKTRACE_SCENEOBJ = 2u;
	public const uint CKTRACE_SCENE = 3u;
	public const uint CKTRACE_NPC = 4u;
	public const uint CKTRACE_PLAYER = 8u;
	public const uint CKTRACE_CHARACTEROBJECT = 16u;
}
