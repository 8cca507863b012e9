// Stands in for the Unity engine: UnityEngine.Profiling.Profiler (memory figures from the .NET runtime).
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool enabled { get; set; }
        public static uint usedHeapSize { get { return (uint)System.GC.GetTotalMemory(false); } }
        public static long usedHeapSizeLong { get { return System.GC.GetTotalMemory(false); } }
        public static uint GetMonoUsedSize() { return (uint)System.GC.GetTotalMemory(false); }
        public static uint GetMonoHeapSize() { return (uint)System.GC.GetGCMemoryInfo().HeapSizeBytes; }
        public static long GetMonoUsedSizeLong() { return System.GC.GetTotalMemory(false); }
        public static long GetMonoHeapSizeLong() { return System.GC.GetGCMemoryInfo().HeapSizeBytes; }
        /// <summary>
        /// Empty, so no sample is recorded here, whereas Unity's BeginSample and EndSample mark a
        /// profiler sample.
        /// </summary>
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}
