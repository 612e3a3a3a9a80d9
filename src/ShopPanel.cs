/*
 * Ball shop. On init it clones one ShopItemBase per TDBallTable row, and on each open it focuses
 * the ball in use. Item clicks arrive as OnBallClick with the row index, which is resolved through
 * TDBallTable.GetData and passed to FocusBall. FocusBall sets the preview and price and decides
 * which of the in-use label, buy and use buttons show. Buying spends coins, then unlocks and
 * equips the ball in the saved ballData; using only equips it; both refresh through FocusBall.
 */
using UnityEngine;
using UnityEngine.UI;
using StupidWizard.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class ShopPanel : AbstractAnimPanel
	{
		#region AbstractPanel
		[SerializeField]
		private ShopItemBase m_ItemBase;
		[SerializeField]
		private Button m_BtnClose;
		[SerializeField]
		private Image m_ImgIcon;
		[SerializeField]
		private Button m_BtnUse;
		[SerializeField]
		private Button m_BtnBuy;
		[SerializeField]
		private Text m_TxtInUse;
		[SerializeField]
		private Text m_TxtPrice;
		[SerializeField]
		private ScrollRectController m_ScrollEx;

		/// <summary>
		/// One loader serves every sprite lookup, for both the item icons and the large preview.
		/// </summary>
		private ResLoader m_Loader;
		private bool m_IsOpen;
		private TDBall m_FocusingBall;

		/// <summary>
		/// Builds the item list, wires the buttons, then scrolls to the equipped ball. With 10
		/// balls and ballId 4, the normalized target is 5/10 − 0.0135 × 5 = 0.4325; the last ball,
		/// ballId 9, gives 1.0.
		/// </summary>
		protected override void OnUIInit()
		{
			base.OnUIInit();

			if (m_Loader == null)
			{
				m_Loader = ResLoader.Allocate("ShopLoader");
			}

			for (int i = 0; i < TDBallTable.count; i++)
			{
				// Clones are made while the template is still active; the template itself is
				// hidden after the loop.
				GameObject obj = GameObject.Instantiate(m_ItemBase.gameObject);
				obj.transform.parent = m_ItemBase.transform.parent;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0);
				ShopItemBase item = obj.GetComponent<ShopItemBase>();
				// Index i is the value the item later sends as the ball id.
				item.SetItem(m_Loader, TDBallTable.dataList[i].icon, i);
			}
			m_ItemBase.gameObject.SetActive(false);

			m_BtnClose.onClick.AddListener(OnClickClose);
			m_BtnBuy.onClick.AddListener(OnClickBuy);
			m_BtnUse.onClick.AddListener(OnClickUse);

			// Stays disabled until FocusBall decides whether the focused ball can be bought.
			m_BtnBuy.interactable = false;

			// 定位到当前球
			m_ScrollEx.GetComponent<ScrollRect>().DoScrollHorizontal((DataClassHandler<GameData>.data.ballData.ballId + 1) * 1f / TDBallTable.count - 0.0135f * (TDBallTable.count - DataClassHandler<GameData>.data.ballData.ballId - 1), 0.5f);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);

			OpenDependPanel<EngineUI>(EngineUI.MaskPanel);

			RegisterEvent(EventID.OnBallClick, OnBallClick);
			// The key argument is not read by OnBallClick; true also scrolls the list to the
			// equipped ball.
			OnBallClick(0, DataClassHandler<GameData>.data.ballData.ballId, true);

			m_IsOpen = true;
		}

        protected override void OnClose()
        {
            base.OnClose();
			m_IsOpen = false;
		}

		protected override void OnPanelHideComplete()
		{
			base.OnPanelHideComplete();
			CloseSelfPanel();
		}

		void OnBack(int key, params object[] param)
		{
			if (param != null && param.Length > 0)
			{
				int uiid = int.Parse(param[0].ToString());
				if (uiid == uiID)
				{
					HideSelfWithAnim();
				}
			}
		}

        private void OnBallClick(int key, params object[] param)
		{
			if (param != null && param.Length > 0)
			{
				int ballId = int.Parse(param[0].ToString());
				m_FocusingBall = TDBallTable.GetData(ballId);
				FocusBall(m_FocusingBall);

				if(param.Length > 1)
                {
					// This is a hard cast, so a second argument that is not a boxed bool throws.
					bool moveTo = (bool)param[1];
					if (moveTo)
					{
						m_ScrollEx.ScrollToCell(ballId);
					}
				}
			}
		}

		private void FocusBall(TDBall conf)
		{
			if (conf != null)
			{
				m_ImgIcon.color = Color.white;
				m_ImgIcon.sprite = GameExtensions.FindSprite(m_Loader, "BallsSpritesData", conf.icon);
				m_TxtPrice.text = conf.adsCount.ToString();
				BallUnlockInfo info = DataClassHandler<GameData>.data.ballData.GetBallInfo(conf.id);

				bool inuse = DataClassHandler<GameData>.data.ballData.ballId == conf.id;
				m_TxtInUse.gameObject.SetActive(inuse);
				if (inuse)
				{
					m_BtnBuy.gameObject.SetActive(false);
					m_BtnUse.gameObject.SetActive(false);
				}
				else
				{
					m_BtnBuy.gameObject.SetActive(!info.unlock);
					m_BtnUse.gameObject.SetActive(info.unlock && DataClassHandler<GameData>.data.ballData.ballId != conf.id);
					// Buy shows for any locked ball but is clickable only when coins cover
					// adsCount. For example, 300 coins against a price of 500 leaves it disabled.
					m_BtnBuy.interactable = !info.unlock && PlayerInfoMgr.playerCoins >= conf.adsCount;
				}
			}
		}

		private void OnClickBuy()
		{
			if (m_FocusingBall != null)
			{
				// AddCoins with a negative amount reports whether the deduction happened; on false
				// nothing is unlocked.
				if (PlayerInfoMgr.AddCoins(m_FocusingBall.adsCount * -1))
				{
					DataClassHandler<GameData>.data.ballData.BallUnlock(m_FocusingBall.id);
					// Buying also equips the ball at once.
					DataClassHandler<GameData>.data.ballData.SetBallId(m_FocusingBall.id);
					FocusBall(m_FocusingBall);
				}
			}
		}

		private void OnClickUse()
		{
			if (m_FocusingBall != null)
			{
				DataClassHandler<GameData>.data.ballData.SetBallId(m_FocusingBall.id);
				FocusBall(m_FocusingBall);
			}
		}

        public override BackKeyCodeResult OnBackKeyDown()
        {
			OnClickClose();
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        private void OnClickClose()
        {
			AudioMgr.S.PlaySound(TDConstTable.QueryString(ConstType.SOUND_CANCEL, string.Empty));
			HideSelfWithAnim();
		}
        #endregion
    }
}
