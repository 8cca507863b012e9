// Stands in for the Unity engine: UnityEngine.Screen, SystemInfo and Resolution (a fixed virtual display).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static float dpi { get; internal set; } = 96f;
        public static bool fullScreen { get; set; }

        public static Resolution currentResolution
        {
            // The refresh rate is fixed at 60, and resolutions holds only this one mode, while
            // Unity reports the display's real modes.
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }

        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            fullScreen = fullscreen;
        }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// This and the other constant device values below are fixed here, while Unity queries the
        /// real device.
        /// </summary>
        public static int graphicsMemorySize { get { return 1024; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return System.Environment.ProcessorCount; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return System.Environment.MachineName; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string graphicsDeviceName { get { return "None"; } }

        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }
}
