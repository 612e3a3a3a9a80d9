using UnityEngine;

namespace SydaTia.Game
{
	/// <summary>
	/// A ground prefab with its placement.
	/// </summary>
	public class TDSceneGround
	{
		public string prefabName;
		public Vector3 groundPos;
		public Vector3 groundAngle;
		public float scale;
	}
}
