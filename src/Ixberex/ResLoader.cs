using UnityEngine;

namespace Ixberex
{
	/// <summary>
	/// Named asset loader over Resources; sprites of atlases are blank placeholders carrying the name.
	/// </summary>
	public class ResLoader
	{
		private readonly string m_Name;

		private ResLoader(string name)
		{
			m_Name = name;
		}

		public static ResLoader Allocate(string name)
		{
			return new ResLoader(name);
		}

		/// <summary>
		/// The prefab (or asset) at Resources/assetName, or null, logged.
		/// </summary>
		public Object LoadSync(string assetName)
		{
			Object asset = Resources.Load(assetName);
			if (asset == null)
			{
				Log.e("ResLoader[{0}]: {1} not found", m_Name, assetName);
			}
			return asset;
		}

		public Sprite FindSprite(string atlasName, string spriteName)
		{
			Sprite sprite = new Sprite();
			sprite.name = spriteName;
			return sprite;
		}
	}
}
