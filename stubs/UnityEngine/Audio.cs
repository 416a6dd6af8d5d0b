// Stands in for the Unity engine: an audio source that keeps its clip, volume and playing state;
// nothing sounds.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool	playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; }

		public AudioSource()
		{
			volume	= 1;
		}

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing	= clip != null;
		}

		public void Pause()
		{
			playing	= false;
		}

		public void Stop()
		{
			playing	= false;
		}

		public void PlayOneShot( AudioClip clip )
		{
		}
	}
}
