// Stand-in for UnityEngine.UI.Image (Unity UI): keeps its sprite and color; no layout.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		[SerializeField] private Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		// The sprite's own width, 0 without one.
		public float preferredWidth
		{
			get { return m_Sprite != null ? m_Sprite.rect.width : 0f; }
		}

		// No RectTransform here, so there is no size to set.
		public void SetNativeSize()
		{
		}
	}
}
