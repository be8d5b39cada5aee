// Stand-in for the Unity engine: audio clips, sources and the listener. There is no sound device: a source only
// keeps its play time, for the clip's length unless it loops.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; }
		internal AudioClip(string pname, float plength) { name = pname; length = plength; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float time;
		bool mplaying, mpaused;

		public bool isPlaying { get { return mplaying; } }

		// Resumes after Pause, else starts from the beginning.
		public void Play()
		{
			if (!mpaused) time = 0f;
			mpaused = false;
			mplaying = clip != null;
			if (mplaying) Console.Error.WriteLine("AudioSource: play " + clip.name);
		}

		public void Pause()
		{
			mpaused = mplaying;
			mplaying = false;
		}

		public void Stop()
		{
			mplaying = mpaused = false;
			time = 0f;
		}

		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { Stop(); }

		void Update()
		{
			if (!mplaying) return;
			time += Time.deltaTime;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else Stop();
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
