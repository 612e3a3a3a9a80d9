using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Sound effects and background music through AudioSources on this object; the sound and music
	/// switches are kept in PlayerPrefs.
	/// </summary>
	public class AudioMgr : TMonoSingleton<AudioMgr>
	{
		private const string KEY_SOUND = "isSoundEnable";
		private const string KEY_MUSIC = "isMusicEnable";

		private AudioSource m_SoundSource;
		// Music sources; a handle is the index + 1.
		private readonly List<AudioSource> m_Musics = new List<AudioSource>();
		private readonly Dictionary<string, AudioClip> m_Clips = new Dictionary<string, AudioClip>();

		#region Switches
		public bool isSoundEnable
		{
			get { return PlayerPrefs.GetInt(KEY_SOUND, 1) > 0; }
			set { PlayerPrefs.SetInt(KEY_SOUND, value ? 1 : 0); }
		}

		/// <summary>
		/// Off mutes the music that plays.
		/// </summary>
		public bool isMusicEnable
		{
			get { return PlayerPrefs.GetInt(KEY_MUSIC, 1) > 0; }
			set
			{
				PlayerPrefs.SetInt(KEY_MUSIC, value ? 1 : 0);
				foreach (AudioSource source in m_Musics)
				{
					source.mute = !value;
				}
			}
		}
		#endregion

		#region Play
		public void PlaySound(string soundName)
		{
			if (!isSoundEnable || string.IsNullOrEmpty(soundName))
			{
				return;
			}
			if (m_SoundSource == null)
			{
				m_SoundSource = gameObject.AddComponent<AudioSource>();
			}
			m_SoundSource.PlayOneShot(GetClip(soundName));
		}

		/// <summary>
		/// Loops the music on a source of its own; returns its handle for SetVolume.
		/// </summary>
		public int PlayBg(string musicName)
		{
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.clip = GetClip(musicName);
			source.loop = true;
			source.mute = !isMusicEnable;
			source.Play();
			m_Musics.Add(source);
			return m_Musics.Count;
		}

		public void SetVolume(int handle, float volume)
		{
			if (handle > 0 && handle <= m_Musics.Count)
			{
				m_Musics[handle - 1].volume = volume;
			}
		}
		#endregion

		// A placeholder clip named by the sound (no audio assets here).
		private AudioClip GetClip(string clipName)
		{
			AudioClip clip;
			if (!m_Clips.TryGetValue(clipName, out clip))
			{
				clip = new AudioClip();
				clip.name = clipName;
				m_Clips.Add(clipName, clip);
			}
			return clip;
		}
	}
}
