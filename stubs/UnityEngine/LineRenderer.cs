// Stand-in for UnityEngine.LineRenderer (Unity engine): keeps its points; draws nothing.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= m_Positions.Length)
			{
				System.Array.Resize(ref m_Positions, index + 1);
			}
			m_Positions[index] = position;
		}
	}
}
