// Stand-in for Unity's Screen, QualitySettings and Cursor: they keep the values set, nothing is displayed.
using System;

namespace UnityEngine
{
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        static Screen() { Engine.OnReset += ResetState; }

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static bool fullScreen
        {
            get => fullScreenMode != FullScreenMode.Windowed;
            set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }
        static int refreshRate = 60;

        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = refreshRate };

        /// <summary>The resolutions the (imaginary) display offers.</summary>
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };

        public static void SetResolution(int width, int height, bool fullscreen) =>
            SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate = 0)
        {
            // The new size shows in width, height and currentResolution as soon as this returns.
            // In Unity a resolution switch happens only when the current frame has finished.
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
            if (preferredRefreshRate > 0) refreshRate = preferredRefreshRate;
        }

        /// <summary>Called by Engine.Reset.</summary>
        internal static void ResetState() { SetResolution(1920, 1080, FullScreenMode.FullScreenWindow, 60); }
    }

    public static class QualitySettings
    {
        static QualitySettings() { Engine.OnReset += ResetState; }

        static readonly string[] levels = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 5;

        public static string[] names => (string[])levels.Clone();
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Math.Max(0, Math.Min(levels.Length - 1, index)); }

        /// <summary>Called by Engine.Reset.</summary>
        internal static void ResetState() { level = 5; }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        static Cursor() { Engine.OnReset += ResetState; }

        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
        public static bool visible { get; set; } = true;

        /// <summary>Called by Engine.Reset.</summary>
        internal static void ResetState() { lockState = CursorLockMode.None; visible = true; }
    }
}
