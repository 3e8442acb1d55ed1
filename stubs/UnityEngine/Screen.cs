// Stand-in for UnityEngine's Screen, Resolution, FullScreenMode, Display and QualitySettings (engine not available here).
namespace UnityEngine
{
	public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; } }
		public static Resolution[] resolutions
		{
			get
			{
				// A fixed list, not the monitor's modes as in Unity.
				return new Resolution[] {
					new Resolution { width = 1280, height = 720, refreshRate = 60 },
					new Resolution { width = 1600, height = 900, refreshRate = 60 },
					new Resolution { width = 1920, height = 1080, refreshRate = 60 },
				};
			}
		}

		/// <summary>
		/// Width and height change at once here, while Unity applies a resolution switch only when
		/// the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreenMode = fullscreenMode;
		}
	}

	public class Display
	{
		public static Display[] displays = { new Display() };
		public static Display main { get { return displays[0]; } }

		public bool active { get { return true; } }
		public int systemWidth { get { return Screen.currentResolution.width; } }
		public int systemHeight { get { return Screen.currentResolution.height; } }
		public int renderingWidth { get { return Screen.width; } }
		public int renderingHeight { get { return Screen.height; } }
	}

	public static class QualitySettings
	{
		public static int maxQueuedFrames { get; set; } = 2;
		public static int vSyncCount { get; set; } = 1;
	}
}
