// Stand-in for StupidWizard.UI's ScrollRectController (StupidWizard): scrolls its ScrollRect to a cell.
namespace StupidWizard.UI
{
	using UnityEngine;
	using UnityEngine.UI;

	public class ScrollRectController : MonoBehaviour
	{
		/// <summary>
		/// Sets the horizontal position of the ScrollRect on this object to the cell's place among the
		/// active children of its content: the first cell is 0, the last is 1.
		/// </summary>
		public void ScrollToCell(int index)
		{
			var scroll = GetComponent<ScrollRect>();
			if (scroll == null)
			{
				return;
			}
			int count = 0;
			if (scroll.content != null)
			{
				for (int i = 0; i < scroll.content.childCount; i++)
				{
					if (scroll.content.GetChild(i).gameObject.activeSelf)
					{
						count++;
					}
				}
			}
			scroll.horizontalNormalizedPosition = count > 1 ? System.Math.Clamp((float)index / (count - 1), 0f, 1f) : 0f;
		}
	}
}
