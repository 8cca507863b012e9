/*
 * Integer constants for four corner directions, numbered 0 to 3, and NO as 4.
 */
using UnityEngine;
using BelraVex;
using GNET;

public class ArrowHintType
{
    public const int LEFT_DOWN = 0;
    public const int LEFT_UP = 1;
    public const int RIGHT_DOWN = 2;
    public const int RIGHT_UP = 3;
    public const int NO = 4;
}
