/*
 * One selectable entry in the ball shop: it shows an icon and, when clicked, broadcasts its index
 * so the shop focuses and scrolls to that ball.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class ShopItemBase : MonoBehaviour
	{
		[SerializeField]
		private Button m_BtnChoose;
		[SerializeField]
		private Image m_ImgIcon;

		private int m_Index;

		#region Set

		public void SetItem(ResLoader loader, string iconName, int index)
		{
			m_ImgIcon.sprite = GameExtensions.FindSprite(loader, "BallsSpritesData", iconName);
			// Each call adds another click listener; ShopPanel calls it once per clone.
			m_BtnChoose.onClick.AddListener(OnClickSkin);
			m_Index = index;
		}
		#endregion

		#region Click
		private void OnClickSkin()
		{
			// The second argument, true, asks the shop to scroll to this item as well as focus it.
			EventSystem.S.Send(EventID.OnBallClick, m_Index, true);
		}
		#endregion
	}
}
