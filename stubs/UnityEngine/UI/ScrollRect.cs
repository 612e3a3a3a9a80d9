// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): keeps its horizontal position; nothing is laid out.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		[SerializeField] private Transform m_Content;

		// The scrolled content; its children are the cells.
		public Transform content
		{
			get { return m_Content; }
		}

		public float horizontalNormalizedPosition { get; set; }
	}
}
