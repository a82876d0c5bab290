// Stand-in for the Unity engine's AudioSource and AudioClip: nothing is heard; a source holds its settings and whether it is playing.
namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		bool playing;

		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;

		// A source without a clip has nothing to play.
		public bool isPlaying { get { return playing && clip != null; } }

		public void Play () { playing = true; }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }

		// A one-shot plays beside the source's own clip and leaves its state as it was.
		public void PlayOneShot (AudioClip clip, float volumeScale) { }
	}
}
