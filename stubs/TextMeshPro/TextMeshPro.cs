// Stand-in for TextMeshPro (TMPro): a world text that keeps its string; nothing is drawn.
namespace TMPro
{
	using UnityEngine;

	public class TextMeshPro : MonoBehaviour
	{
		[SerializeField] private string m_text = string.Empty;

		public string text
		{
			get { return m_text; }
			set { m_text = value ?? string.Empty; }
		}
	}
}
