/*
 * Drives one fired ball. OnFire gives its rigidbody an impulse along the firing cannon's forward
 * axis, and Update counts flight time. Once the 2.5 s lifetime passes, the model fades over 0.5 s
 * and Reset then either recycles the ball to the pool with a boom effect or, in demo mode,
 * destroys it. InitBallInfo must run before OnFire, since it supplies the cannon transform that
 * the impulse uses.
 */
using Ixberex;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace SydaTia.Game
{
	public class BulletBase : MonoBehaviour
	{
        #region Interface member var
        private bool m_InDemo;
		[SerializeField]
		protected GameObject m_ObjModel;
		[SerializeField]
		protected TrailRenderer m_Trail;
		#endregion

		
		protected Rigidbody 		m_RigidBody;
        protected Vector3 			m_InitPos;
		protected Transform 		m_InitTrs;
        protected float 			m_LifeTime = 2.5f;
        protected float 			m_RunTime;
        protected bool				m_IsShot;
		protected bool				m_IsHit;
		protected Color	 			m_OriginColor;
        public bool isHit
        {
            get { return m_IsHit; }
            set { m_IsHit = value; }
        }
		private void Awake()
		{
			m_RigidBody = gameObject.AddMissingComponent<Rigidbody>();
			// Caches the model's starting colour so InitBallInfo can undo the fade to clear from a
			// previous flight of a pooled ball.
			m_OriginColor = m_ObjModel.GetComponentInChildren<MeshRenderer>().material.color;
			m_Trail.gameObject.SetActive(false);
		}

		private void OnDisable()
		{
			if (m_RigidBody != null)
			{
				m_RigidBody.velocity = Vector3.zero;
				m_RigidBody.angularVelocity = Vector3.zero;
			}

		}

		public bool StaticBody
        {
			set
			{
				// May run before Awake has cached the body, so the component is fetched or added
				// here too.
				if (m_RigidBody == null)
                    m_RigidBody = gameObject.AddMissingComponent<Rigidbody>();
				m_RigidBody.isKinematic = value;
			}
		}

		public virtual void InitBallInfo(CannonBase c, bool demo)
        {
			m_InitPos = transform.localPosition;
            m_IsShot = false;
            m_ObjModel.GetComponentInChildren<MeshRenderer>().material.color = m_OriginColor;

            m_InitTrs = c.transform;
			m_InDemo = demo;
		}


		private void Update()
		{
            if (m_IsShot)
            {
                m_RunTime += Time.deltaTime;
                if (m_RunTime > m_LifeTime)
                {
                    // Cleared first so the fade and the delayed Reset are scheduled only once per
                    // flight.
                    m_IsShot = false;
                    m_ObjModel.GetComponentInChildren<MeshRenderer>().material.DOColor(Color.clear, 0.5f);
                    this.CallWithDelay(() => {
                        Reset(true);
                    }, 0.5f);
                }
            }
		}
	
		public virtual void OnFire() 
		{
            m_IsHit = false;
			// Making the body non-kinematic is what lets the impulse below move it.
			StaticBody = false;
            m_IsShot = true;
            m_RunTime = 0;

			m_RigidBody.velocity = Vector3.zero;
			m_RigidBody.angularVelocity = Vector3.zero;
			
			// The direction comes from the cannon's forward axis, so the ball's own random yaw
			// does not affect its path.
			m_RigidBody.AddForce(m_InitTrs.forward * 30, ForceMode.Impulse);
		}

        public void SetTimeOver() {
            // Pushes run time past the lifetime so the next Update starts the fade and reset.
            m_RunTime = 999;
        }
		public virtual void Reset(bool die = false)
        {
            
            if (!m_InDemo)
            {
                TMonoSingleton<EffectControl>.S.PlayBoomEffect(transform.position, "p_boom");
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            }
			else
				Destroy(gameObject);
		}
	}
}
