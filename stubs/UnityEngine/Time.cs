// Stand-in for UnityEngine's Time, advanced by EngineLoop.Frame (engine not available here).
using System;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Unity's Time.maximumDeltaTime can be set and has this value as its default, but here the
		/// value is fixed.
		/// </summary>
		const float MaximumDeltaTime = 1f / 3f;
		static float frameDelta, fixedClock;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// This advances per frame here, unlike Unity's real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			frameDelta = Math.Min(dt, MaximumDeltaTime) * timeScale;
			deltaTime = frameDelta;
			time += frameDelta;
		}

		// FixedUpdate steps catching up with time; deltaTime reads fixedDeltaTime while they run.
		internal static bool NextFixedStep()
		{
			if (timeScale <= 0f || fixedClock + fixedDeltaTime > time) return false;
			fixedClock += fixedDeltaTime;
			deltaTime = fixedDeltaTime;
			return true;
		}

		internal static void EndFixedSteps() { deltaTime = frameDelta; }

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = frameDelta = fixedClock = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
