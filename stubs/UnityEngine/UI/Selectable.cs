// Stand-in for UnityEngine.UI.Selectable (Unity UI): the base of Button and Toggle; keeps interactable.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		[SerializeField] private bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}
	}
}
