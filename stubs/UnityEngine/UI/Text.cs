// Stand-in for UnityEngine.UI.Text (Unity UI): keeps its text and font; measures it plainly.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		[SerializeField] private string m_Text = string.Empty;
		[SerializeField] private Font m_Font;
		[SerializeField] private int m_FontSize = 14;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public Font font
		{
			get { return m_Font; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
		}

		// No glyphs here: each character counts half the font size.
		public float preferredWidth
		{
			get { return m_Text.Length * m_FontSize * 0.5f; }
		}
	}
}
