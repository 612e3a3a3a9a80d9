// Stand-in for UnityEngine.Renderer (Unity engine): keeps its material; reading material gives it its own copy.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material m_SharedMaterial;
		[NonSerialized] private bool m_OwnsMaterial;

		public Material material
		{
			get
			{
				if (!m_OwnsMaterial)
				{
					m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material();
					m_OwnsMaterial = true;
				}
				return m_SharedMaterial;
			}
		}
	}
}
