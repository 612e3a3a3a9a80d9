// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): keeps its normalized position; nothing is laid out.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		[SerializeField] private Transform m_Content;
		[SerializeField] private Vector2 m_NormalizedPosition;

		// The scrolled content; its children are the cells.
		public Transform content
		{
			get { return m_Content; }
		}

		public float horizontalNormalizedPosition
		{
			get { return m_NormalizedPosition.x; }
			set { m_NormalizedPosition.x = value; }
		}
	}
}
