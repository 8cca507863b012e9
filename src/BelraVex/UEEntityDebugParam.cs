/*
 * Holds a single static AABB-box debug flag, which starts as false.
 */
using System.Runtime.CompilerServices;

namespace BelraVex
{
    public class UEEntityDebugParam
    {
        public static bool msDebugAABBBox = false;
    }
}
