// Stand-in for UnityEngine's AudioSource and AudioClip (engine not available here): no sound is output; playback state and time follow the clock.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		readonly int samples, frequency;

		// The engine loads clips from the game's assets; here the host makes them, silent.
		public AudioClip(string name, int lengthSamples, int channels, int frequency)
		{
			this.name = name;
			samples = lengthSamples;
			this.frequency = frequency;
		}

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		internal int Frequency { get { return frequency; } }

		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Clear(data, 0, data.Length);
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		float startTime, startClock;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;

		// Seconds into the clip: counted on the unscaled clock while playing.
		public float time
		{
			get
			{
				float t = startTime + (playing ? (Time.unscaledTime - startClock) * pitch : 0f);
				if (loop && clip != null && clip.length > 0f) t %= clip.length;
				return t;
			}
			set
			{
				startTime = value;
				startClock = Time.unscaledTime;
			}
		}

		public int timeSamples { get { return clip != null ? (int)(time * clip.Frequency) : 0; } }

		public bool isPlaying { get { return playing && clip != null && (loop || time < clip.length); } }

		public void Play()
		{
			playing = true;
			paused = false;
			time = 0f;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			time = 0f;
		}

		public void Pause()
		{
			if (!playing) return;
			time = time;
			playing = false;
			paused = true;
		}

		public void UnPause()
		{
			if (!paused) return;
			time = time;
			playing = true;
			paused = false;
		}
	}
}
