/*
 * Drives the in-level HUD. Opening it starts the level through LevelMgr, sends OnLevelEnter, and
 * listens for level-start and level-pass events and for EasyTouch touches. A hint text fades in
 * when the panel opens or a level starts, and fades out on the first touch. Each level pass plays
 * a combo popup with a randomly chosen word. The reset button reports a failed completion and asks
 * GameplayMgr for an interstitial.
 */
using Ixberex;
using System;
using DG.Tweening;
using SydaTia.Game;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GamingPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Button m_BtnNext;

        [SerializeField]
        private Button m_BtnReset;

        [SerializeField]
        private Text m_TxtCombo;

        [SerializeField]
        private Text m_TxtHint;

        /// <summary>
        /// 初始化数据
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();

            // The combo text stays hidden until ShowHooray first shows it.
            if (m_TxtCombo != null)
            {
                m_TxtCombo.gameObject.SetActive(false);
            }

            m_BtnReset.onClick.AddListener(OnClickReset);

            m_BtnNext.gameObject.SetActive(false);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            // StartLevel runs before OnLevelEnter is sent and before this panel registers its own
            // level handlers.
            TSingleton<LevelMgr>.S.StartLevel();

            TSingleton<EventSystem>.S.Send(EventID.OnLevelEnter);

            RegisterEvent<EventID>(EventID.OnLevelStart, OnLevelStart);

            RegisterEvent<EventID>(EventID.OnLevelPass, ShowHooray);

            // The handler is added on every open and removed in OnPanelHideBegin. An open without
            // a matching hide would add it twice.
            EasyTouch.On_TouchStart += OnTouchStart;

            m_TxtHint.DOFade(1.0f, 0.1f);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void ShowHooray(int key,params object[] param)
        {
            // Picks one combo word from Define.COMBO_ANIM_ARRAY, using a random index from 0 up to
            // the array length.
            int index = RandomHelper.Range(0, Define.COMBO_ANIM_ARRAY.Length);
            m_TxtCombo.text = Define.COMBO_ANIM_ARRAY[index];

            m_TxtCombo.transform.localScale = Vector3.zero;
            m_TxtCombo.gameObject.SetActive(true);
            // Kills any tween left from an earlier pass before the new pop-in, so repeated passes
            // restart the animation instead of stacking on it.
            m_TxtCombo.transform.DOKill();
            // Tilts the text by a random angle about the x axis, between -15 and 15 degrees.
            m_TxtCombo.transform.localEulerAngles = new Vector3(RandomHelper.Range(-15, 15.0f), 0, 0);
            m_TxtCombo.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic);
            // After the 0.8 s shake, the text shrinks back to zero over 0.2 s. It stays active but
            // is invisible at scale zero.
            m_TxtCombo.transform.DOShakePosition(0.8f, 2f, 10,90f,false).OnComplete(()=> {
                m_TxtCombo.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBounce);
            });
            
        }

        protected override void OnPanelHideBegin()
        {
            base.OnPanelHideBegin();
            
            EasyTouch.On_TouchStart -= OnTouchStart;
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }

        private void OnClickReset()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            // false marks the level as not passed; OnClickNext sends true for the same event.
            TSingleton<EventSystem>.S.Send(EventID.OnLevelComplete, false);

            TMonoSingleton<GameplayMgr>.S.PlayMainInter("ResetLevel_Inter");
        }

        private void OnClickNext()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound);

            TSingleton<EventSystem>.S.Send(EventID.OnLevelComplete, true);
        }

        private void OnTouchStart(Gesture ges)
        {
            if (m_TxtHint != null)
            {
                // Stops any running fade, including the fade-in from open or level start, so the
                // 0.5 s fade-out takes over.
                m_TxtHint.DOKill();
                m_TxtHint.DOFade(0.0f, 0.5f);
            }
                
        }

        private void OnLevelStart(int key, params object[] param)
        {
            m_TxtHint.DOKill();
            m_TxtHint.DOFade(1f, 0.1f);
        }
    }
}
