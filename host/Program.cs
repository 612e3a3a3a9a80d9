// The start: plays Unity's part of loading the first scene and feeding input, from typed lines.
namespace SydaTia.Host
{
	using System;
	using System.IO;
	using System.Text;
	using EZCameraShake;
	using HedgehogTeam.EasyTouch;
	using SydaTia.Game;
	using TMPro;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	public static class Program
	{
		/// <summary>
		/// One frame at 60 Hz; Run turns any duration into a count of these frames.
		/// </summary>
		private const float FRAME = 1f / 60f;

		public static int Main(string[] args)
		{
			Screen.width = 1080;
			Screen.height = 1920;
			Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sydatia");
			// Arguments are read as flag and value pairs, so a last flag with no value is ignored;
			// "--screen 720x1280" sets width 720 and height 1280.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--screen")
				{
					string[] size = args[i + 1].Split('x');
					Screen.width = int.Parse(size[0]);
					Screen.height = int.Parse(size[1]);
				}
				else if (args[i] == "--data")
				{
					Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
				}
			}
			Directory.CreateDirectory(Application.persistentDataPath);

			BuildStartScene();
			// The first frame runs before anything is printed, so the objects built above get
			// their first update before the screen is first described.
			Run(FRAME);
			PrintScreen();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0) continue;
				// Echoing each command makes the output read as a transcript of commands and
				// screens.
				Console.WriteLine("> " + line);
				if (line == "quit") break;
				// RemoveEmptyEntries drops the gaps left by repeated spaces, and the line is not
				// empty after Trim, so words[0] always exists.
				Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
				PrintScreen();
			}

			// As a phone closes an app: focus is lost, the app pauses, then quits.
			PlayerLoop.SendApplicationFocus(false);
			PlayerLoop.SendApplicationPause(true);
			PlayerLoop.SendApplicationQuit();
			return 0;
		}

		#region Scene

		/// <summary>
		/// The start scene as Unity would load it.
		/// </summary>
		public static void BuildStartScene()
		{
			SceneManager.LoadScene("Game");
			new GameObject("AppLoader").AddComponent<AppLoader>();

			// The gameplay manager gets two child roots, one for entities and one for effects.
			var gameplay = new GameObject("GameplayMgr").AddComponent<GameplayMgr>();
			gameplay.trsRootEntity = new GameObject("RootEntity").transform;
			gameplay.trsRootEntity.SetParent(gameplay.transform, false);
			gameplay.trsRootEffect = new GameObject("RootEffect").transform;
			gameplay.trsRootEffect.SetParent(gameplay.transform, false);

			var camMgr = new GameObject("GameCamMgr");
			// The rig sits 10 up and 10 back and is pitched 45 degrees down, so its view line
			// meets the ground at the origin.
			camMgr.transform.position = new Vector3(0, 10, -10);
			camMgr.transform.eulerAngles = new Vector3(45, 0, 0);
			var cam = new GameObject("Main Camera");
			// With an identity local transform, the camera takes the rig's position and angle.
			cam.transform.SetParent(camMgr.transform, false);
			cam.AddComponent<Camera>().orthographicSize = 5;
			cam.AddComponent<CameraShaker>();
			camMgr.AddComponent<GameCamMgr>();

			new GameObject("EasyTouch").AddComponent<EasyTouch>();
		}

		#endregion

		#region Input

		private static void Execute(string[] words)
		{
			// When the second word is missing or does not parse, seconds is 0.1; the invariant
			// culture makes "0.5" parse the same on any machine, and only wait and touch use it.
			float seconds = words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : 0.1f;
			switch (words[0])
			{
				case "wait":
					Run(seconds);
					break;
				case "touch":
					// A touch in the middle of the play field, held, then released.
					Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
					Input.SetMouseButton(true);
					Run(seconds);
					Input.SetMouseButton(false);
					// One more frame lets the release be seen before the screen is printed.
					Run(FRAME);
					break;
				case "click":
					Click(words.Length > 1 ? words[1] : string.Empty);
					Run(FRAME);
					break;
				case "key":
					// A second word naming a KeyCode member is required here; Enum.Parse throws on
					// any other word.
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					Run(FRAME);
					break;
				case "pause":
				case "resume":
					PlayerLoop.SendApplicationPause(words[0] == "pause");
					Run(FRAME);
					break;
				case "focus":
					// Focus turns on only for the word "on"; any other word, or none, sends focus
					// lost.
					PlayerLoop.SendApplicationFocus(words.Length > 1 && words[1] == "on");
					Run(FRAME);
					break;
				default:
					Console.WriteLine("unknown: " + string.Join(" ", words));
					break;
			}
		}

		private static void Click(string path)
		{
			var obj = Find(path);
			if (obj == null)
			{
				Console.WriteLine("not shown: " + path);
				return;
			}
			// A toggle is checked before a button and is flipped directly.
			var toggle = obj.GetComponent<Toggle>();
			if (toggle != null)
			{
				toggle.isOn = !toggle.isOn;
				return;
			}
			var button = obj.GetComponent<Button>();
			if (button == null || !button.interactable)
			{
				Console.WriteLine("not clickable: " + path);
				return;
			}
			button.onClick.Invoke();
		}

		/// <summary>
		/// An active object by its path under the UI root; "Name#N" is the Nth active child of that name.
		/// </summary>
		private static GameObject Find(string path)
		{
			// The path is walked from UIRoot one segment per '/'; with "Menu/Play#1" the second
			// active child named Play under Menu is chosen.
			var root = GameObject.Find("UIRoot");
			var trs = root == null ? null : root.transform;
			foreach (string part in path.Split('/'))
			{
				string[] pieces = part.Split('#');
				int skip = pieces.Length > 1 ? int.Parse(pieces[1]) : 0;
				Transform found = null;
				// A missing segment leaves trs null, and every later segment then stays null.
				for (int i = 0; trs != null && i < trs.childCount && found == null; i++)
				{
					var child = trs.GetChild(i);
					// For "#1", skip-- compares 1 at the first match and 0 at the second, so the
					// second match is taken.
					if (child.gameObject.activeSelf && child.name == pieces[0] && skip-- == 0) found = child;
				}
				trs = found;
			}
			return trs == null ? null : trs.gameObject;
		}

		/// <summary>
		/// Runs frames of 1/60 s for the given seconds, at least one.
		/// </summary>
		public static void Run(float seconds)
		{
			// 0.1 s gives 6 frames; 0 or any tiny duration still runs one frame.
			int frames = Math.Max(1, (int)Math.Round(seconds / FRAME));
			for (int i = 0; i < frames; i++)
			{
				PlayerLoop.RunFrame(FRAME);
			}
		}

		#endregion

		#region Screen

		/// <summary>
		/// Every open panel, top last: texts in quotes, buttons in brackets, toggles on or off;
		/// then the texts shown in the world.
		/// </summary>
		private static void PrintScreen()
		{
			var root = GameObject.Find("UIRoot");
			if (root != null)
			{
				for (int i = 0; i < root.transform.childCount; i++)
				{
					var panel = root.transform.GetChild(i);
					if (!panel.gameObject.activeInHierarchy) continue;
					var sb = new StringBuilder("| " + panel.name + ":");
					Describe(panel, sb);
					Console.WriteLine(sb.ToString());
				}
			}
			var world = new StringBuilder("| world:");
			foreach (var obj in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				// UIRoot is skipped so this line lists only the 3D TextMeshPro texts in the world.
				if (obj.name == "UIRoot") continue;
				foreach (var text in obj.GetComponentsInChildren<TextMeshPro>())
				{
					world.Append(" \"").Append(text.text).Append('"');
				}
			}
			Console.WriteLine(world.ToString());
		}

		private static void Describe(Transform trs, StringBuilder sb)
		{
			for (int i = 0; i < trs.childCount; i++)
			{
				var child = trs.GetChild(i);
				// An inactive child is skipped together with its whole subtree, because the
				// recursion is never reached.
				if (!child.gameObject.activeSelf) continue;
				var text = child.GetComponent<Text>();
				if (text != null && text.enabled) sb.Append(" \"").Append(text.text).Append('"');
				var button = child.GetComponent<Button>();
				if (button != null) sb.Append(button.interactable ? " [" + child.name + "]" : " [" + child.name + ":off]");
				var toggle = child.GetComponent<Toggle>();
				if (toggle != null) sb.Append(' ').Append(child.name).Append(toggle.isOn ? ":on" : ":off");
				// The panel is described depth first, so items appear in hierarchy order.
				Describe(child, sb);
			}
		}

		#endregion
	}
}
