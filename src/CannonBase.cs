/*
 * Lets the player fire balls by touch. A touch start moves the cannon to Shooting, and while the
 * touch is held a shot goes out each time the 0.15 s cooldown has run down, until the fired count
 * reaches the cannon's hp. Once out of shots, the check runs every 3 seconds or on a tap; when
 * none of the fired balls is still active it sends OnBulletEmpty and locks the cannon. Balls come
 * from the pool by the selected skin, or are instantiated in the Demo scene, and SetHp resets the
 * count for a new round.
 */
using System;
using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using TMPro;
using UnityEngine.SceneManagement;

namespace SydaTia.Game
{
	public class CannonBase : MonoBehaviour
	{
        /// <summary>
        /// Idle accepts a new touch, Shooting fires while the touch is held, and Locked ignores
        /// input until CtrlLock is cleared.
        /// </summary>
        public enum StateEnum {
			Idle,
			Shooting,
			Locked
		}
        #region Interface member var
		[SerializeField] private int m_CannonHp = 30;
		[SerializeField] private TextMeshPro m_TxtHp;
		[SerializeField] private GameObject m_Ball;
		[SerializeField] private ParticleSystem m_PSFire;
		[SerializeField] private Animation m_Anim;
        [SerializeField] private Transform m_TrsFire;
		#endregion

		private List<BulletBase>	m_FiredBalls = new List<BulletBase>();
        private int					m_FiredHp;
		private bool				m_InDemo;
		private GameObject		m_BackUpBall;

        private float				m_Counter;
        private float				m_OutChecker = 3f;

        private float				m_ShotTimer;
        private float				m_ShotCD = 0.15f;
        private StateEnum			m_CurState;
		public bool CtrlLock {
			get {
				return m_CurState == StateEnum.Locked;
			}

			set {
				// Clearing the lock always returns to Idle, even if the cannon was Shooting.
				m_CurState = value ? StateEnum.Locked : StateEnum.Idle;
			}
		}
		#region Mono interface
		private void Awake()
		{
			m_Ball.SetActive(false);

			m_InDemo = (SceneManager.GetActiveScene().name == "Demo");
		}

		private void OnEnable()
		{
            EasyTouch.On_TouchStart += OnTouchStart;
			EasyTouch.On_TouchDown += OnTouchDown;
            EasyTouch.On_TouchUp += OnTouchUp;
		}

		private void OnDisable()
		{
            EasyTouch.On_TouchStart -= OnTouchStart;
			EasyTouch.On_TouchDown -= OnTouchDown;
            EasyTouch.On_TouchUp -= OnTouchUp;
		}

		private void Update()
		{
            if (m_ShotTimer > 0) {
                m_ShotTimer -= Time.deltaTime;
            }

            // The periodic out-of-balls check only runs after SetHp has armed m_Counter and while
            // the cannon is unlocked. Once it locks, the counter stops.
            if (!CtrlLock && m_Counter > 0)
            {
                m_Counter -= Time.deltaTime;
                if (m_Counter <= 0)
                {
                    CheckBallOut();
                    m_Counter = m_OutChecker;
                }
            }
		}
		#endregion

		#region Touch
		/// <summary>
        /// 点击屏幕监听
		/// </summary>
		/// <param name="ges"></param>
		private void OnTouchStart(Gesture ges)
        {
			// Touches over GUI are ignored, as is a new touch while already shooting or locked.
			if (ges.isOverGui || ges.IsOverUIElement () || 
				m_CurState != StateEnum.Idle)
				return;
			m_CurState = StateEnum.Shooting;
			if (m_ShotTimer <= 0)
            	UpdateShooting();
		}


		private void OnTouchDown(Gesture ges)
        {
			if (m_CurState == StateEnum.Shooting && m_ShotTimer <= 0)
				UpdateShooting();
		}

		private void OnTouchUp(Gesture ges)
        {
			if (m_CurState == StateEnum.Shooting)
				m_CurState = StateEnum.Idle;
        }
		#endregion

        private void UpdateShooting() {
            // For example, hp 30 allows shots while m_FiredHp is 0 through 29, and the 31st
            // attempt shakes the cannon instead of firing.
            if (m_FiredHp < m_CannonHp)
            {
                Fire();
                //发射子弹
                FireBall();

                m_ShotTimer = m_ShotCD;
            }
            else {
                //震动提示
                transform.DOKill(true);

                transform.DOShakePosition(0.15f, new Vector3(0.2f, 0, 0.2f), 2, 90f, false);
                //延时回收
                CheckBallOut();
            }
            UpdateCannonHp();
        }

        private void CheckBallOut() {
            if (m_FiredHp < m_CannonHp)
                return;

			bool ballsOver = true;
            // Null entries count as finished, and any ball still active in the hierarchy keeps the
            // cannon from locking.
            m_FiredBalls.ForEach((p) => {
				if (p != null && p.gameObject.activeInHierarchy)
					ballsOver = false;
			});
			if (ballsOver)
			{
				TSingleton<EventSystem>.S.Send(EventID.OnBulletEmpty, this);
				CtrlLock = true;
			}
        }

        private void UpdateCannonHp()
        {
            if (m_TxtHp != null)
                m_TxtHp.text = (m_CannonHp - m_FiredHp).ToString();   
        }

		/// <summary>
		/// 发射动画
		/// </summary>
		public void Fire() {
			if (m_Anim != null)
			{
				m_Anim.Play("anim_fire", PlayMode.StopAll);
                // Rewinding right after Play restarts the clip from its first frame when shots
                // come faster than the animation.
                m_Anim.Rewind("anim_fire");
            }
		}

        public void SetHp(int hp) {
            m_CannonHp = hp;
            m_FiredHp = 0;

            UpdateCannonHp();

            m_BackUpBall = null;

            m_FiredBalls.Clear();

            m_Counter = m_OutChecker;
        }

        /// <summary>
        /// Unlike SetHp, this keeps the fired-ball list and the check counter as they are.
        /// </summary>
        public void ResetCurrent()
        {
            m_FiredHp = 0;

            m_BackUpBall = null; 

            UpdateCannonHp();
        }

        public void RecycleBalls() {
            m_FiredBalls.ForEach((p) => {
                // Each ball is forced past its lifetime so it fades and resets on its next Update,
                // and the list is then emptied.
                p.SetTimeOver();
            });
            m_FiredBalls.Clear();
        }

        #region Bullet
        public void FireBall() {

            bool demoBall = m_InDemo;
			GameObject ball = m_InDemo ? Instantiate(m_Ball) :
             TMonoSingleton<GameObjectPoolMgr>.S.Allocate(DataClassHandler<GameData>.data.ballData.GetBallName());

			// The first ball obtained is kept as a template. If the pool later returns nothing, a
			// copy is instantiated and flagged as demo so Reset destroys it rather than sending it
			// to the pool.
			if (m_BackUpBall == null && ball != null)
            {
                m_BackUpBall = ball;
            }
            if (ball == null && m_BackUpBall != null) {
                ball = Instantiate(m_BackUpBall);
                demoBall = true;
            }
            

            if (ball != null)
            {
                ball.SetActive(true);

                ball.transform.parent = TMonoSingleton<GameplayMgr>.S.trsRootEntity;
                ball.transform.position = m_TrsFire.position;
                ball.transform.localEulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 360), 0);
                ball.transform.localScale = Vector3.one;

                var ballScript = ball.GetComponentInChildren<BulletBase>();
                ballScript.InitBallInfo(this, demoBall);
                ballScript.OnFire();

                m_FiredBalls.Add(ballScript);
                // A shot is counted only when a ball was actually spawned.
                m_FiredHp++;
            }
            else {
                Log.e("ball not found");
            }
        } 
        #endregion
    }
}
