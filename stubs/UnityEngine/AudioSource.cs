// Stand-in for UnityEngine.AudioSource (Unity engine): keeps what it is asked; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
