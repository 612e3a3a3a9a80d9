// Runs the game inside the test process: a fresh data folder, the start scene once, and frames.
namespace SydaTia.Tests
{
	using System;
	using System.IO;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// Every in-process test class joins this collection: the engine's state is static, so they run one at a time.
	/// </summary>
	[CollectionDefinition("engine")]
	public class InProcess
	{
		private static bool s_Started;

		static InProcess()
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "sydatia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Application.persistentDataPath);
		}

		/// <summary>
		/// Starts the game once for this process, as the host does; later calls only run a frame.
		/// </summary>
		public static void StartGame()
		{
			if (!s_Started)
			{
				s_Started = true;
				SydaTia.Host.Program.BuildStartScene();
			}
			Frames(1f);
		}

		/// <summary>
		/// Clears the scene and names it, as Unity loads a scene; the data folder is set first.
		/// </summary>
		public static void LoadScene(string name)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(name);
		}

		public static void Frames(float seconds)
		{
			SydaTia.Host.Program.Run(seconds);
		}
	}
}
