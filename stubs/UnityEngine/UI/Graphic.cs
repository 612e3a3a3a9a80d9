// Stand-in for UnityEngine.UI.Graphic (Unity UI): the base of Text, Image and RawImage; keeps a color, draws nothing.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}
}
