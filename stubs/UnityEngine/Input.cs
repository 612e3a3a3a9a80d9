// Stand-in for UnityEngine.Input (Unity engine): mouse button 0, mouse position and keys, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static bool s_Held, s_DownNext, s_UpNext, s_Down, s_Up;
		private static readonly HashSet<KeyCode> s_KeysNext = new HashSet<KeyCode>(), s_Keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;

		#region Host side
		// Button 0 goes down or up; Down/Up answer true during the next frame only.
		public static void SetMouseButton(bool down)
		{
			s_DownNext |= down && !s_Held;
			s_UpNext |= !down && s_Held;
			s_Held = down;
		}

		// GetKeyDown(key) answers true during the next frame only.
		public static void PressKey(KeyCode key)
		{
			s_KeysNext.Add(key);
		}

		internal static void BeginFrame()
		{
			s_Down = s_DownNext;
			s_Up = s_UpNext;
			s_DownNext = s_UpNext = false;
			s_Keys.Clear();
			s_Keys.UnionWith(s_KeysNext);
			s_KeysNext.Clear();
		}
		#endregion

		public static bool GetMouseButton(int button) => button == 0 && s_Held;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
		public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key);
	}
}
