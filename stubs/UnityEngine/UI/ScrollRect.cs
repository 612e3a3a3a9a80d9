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

		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set { m_NormalizedPosition = value; }
		}

		public float horizontalNormalizedPosition
		{
			get { return m_NormalizedPosition.x; }
			set { m_NormalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { m_NormalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
		}
	}
}
