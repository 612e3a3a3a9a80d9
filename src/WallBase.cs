/*
 * A collision wall whose type sets its colours and response. While physics auto-simulation is on,
 * each collision restarts a 0.75 s fade from the hit colour back to the origin colour. During
 * gameplay it also spawns a hit effect and a buzz, then applies the type rule. Bouncers add extra
 * impulse, and life-limited walls darken and disable themselves after m_Life hits. Every
 * collision, simulated or not, also calls the overridable OnSomeThingHit. OnEnable resets hits and
 * colours by type, so re-enabling restores a worn wall.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class WallBase : MonoBehaviour
    {
        /// <summary>
        /// Follows the ratio, not m_Type, so a wall with any type and a ratio above 1 reports true.
        /// </summary>
        public bool BounceWall { get { return m_BounceMultiRatio > 1f; } }

        public bool MoveObject { get {
                // Looks the component up again on every access.
                return GetComponent<MoveObject>() != null;
            } }

        public enum WallTypeEnum
        {
            Normal,
            LifeLimit,
            Mover,
            Bouncer,
        }

        [SerializeField]
        private WallTypeEnum m_Type;

        [SerializeField]
        [Range(1f, 3f)]
        private float m_BounceMultiRatio = 1f;

        [SerializeField]
        protected Color m_ColorOrigin = Color.white;

        /// <summary>
        /// when we hit the object we will turn bright for a while
        /// </summary>
        [SerializeField]
        protected Color m_ColorHit = new Color(0.5f, 0.6f, 1, 1);

        private float m_FadeDuration = 0.75f;

        [SerializeField]
        private int m_Life = 10;

        private int m_HitLife = 0;

        protected float m_Timer;

        Material m_WallMat;

        /// <summary>
        /// Shared by all walls; each Awake assigns the same value again.
        /// </summary>
        static Color m_DeathWallColor;

        void Awake()
        {
            m_DeathWallColor = Helper.String2ColorHex("3E0707FF");
        }

        /// <summary>
        /// On first enable this runs before Start, so the type colours are set before Start takes
        /// the material.
        /// </summary>
        void OnEnable()
        {
            ResetParams();
        }

        private void CheckColorByType()
        {
            switch (m_Type)
            {
                case WallTypeEnum.Normal:
                    SetNormal();
                    break;
                case WallTypeEnum.Bouncer:
                    SetGreenColor();
                    break;
                case WallTypeEnum.LifeLimit:
                    SetRedColor();
                    break;
                case WallTypeEnum.Mover:
                    SetYellowColor();
                    break;
                default:
                    break;
            }
        }

        public void ResetParams()
        {
            m_HitLife = 0;
            // If the wall was inactive, this activates it, and OnEnable runs ResetParams once
            // more.
            this.gameObject.SetActive(true);
            CheckColorByType();
        }

        void Start()
        {
            // Renderer.material gives each wall its own material, so colour changes stay on this
            // wall.
            m_WallMat = GetComponent<MeshRenderer>().material;
            m_Timer = 0;

            UpdateColor();
        }

        void UpdateColor()
        {
            if (m_Type != WallTypeEnum.LifeLimit)
            {
                // m_Timer over the fade time goes from 1 just after a hit (hit colour) to 0
                // (origin). For example, 0.375 s after a hit the colour is halfway.
                m_WallMat.color = Color.Lerp(m_ColorOrigin, m_ColorHit, m_Timer / m_FadeDuration);
            }
            else
            {
                // Life-limited walls never flash; instead, CheckWallType darkens their origin
                // colour.
                m_WallMat.color = m_ColorOrigin;
            }
        }

        void Update()
        {
            UpdateColor();

            m_Timer = Mathf.Max(0, m_Timer - Time.deltaTime);
        }

        void OnCollisionEnter(Collision collision)
        {
            if (Physics.autoSimulation)
            {
                m_Timer = m_FadeDuration;

                // Midpoint between the other body's pivot and the first contact point.
                Vector3 pos = (collision.transform.position + collision.contacts[0].point) / 2f;

                if (TMonoSingleton<GameplayMgr>.S.isPlaying)
                {
                    TMonoSingleton<EffectControl>.S.PlayHitEffect(pos);

                    TMonoSingleton<GameplayMgr>.S.GameBuzz();
                }

                CheckWallType(collision);
            }


            OnSomeThingHit(collision);
        }

        private void CheckWallType(Collision collision)
        {
            switch (m_Type)
            {
                case WallTypeEnum.Bouncer:
                    // Scales by ratio − 1, so a ratio of 1.5 adds half the collision impulse
                    // again, and 1 adds nothing.
                    collision.rigidbody.AddForce(collision.impulse * (m_BounceMultiRatio - 1f), ForceMode.Impulse);
                    break;
                case WallTypeEnum.LifeLimit:
                    m_HitLife += 1;
                    // The lerp acts on the already-darkened colour, so the shift builds up. With
                    // m_Life 10, hits move 5%, 10%, 15% toward the death colour, and so on, until
                    // the tenth hit at 50% disables the wall.
                    m_ColorOrigin = Color.Lerp(m_ColorOrigin, m_DeathWallColor, m_HitLife * 0.5f / m_Life);

                    if (m_Life <= m_HitLife)
                    {
                        this.gameObject.SetActive(false);

                        if (TMonoSingleton<GameplayMgr>.S.isPlaying)
                            TMonoSingleton<EffectControl>.S.PlayBingoEffect(this.transform.position, m_ColorOrigin);
                    }


                    break;
                default:
                    break;
            }
        }

        public virtual void OnSomeThingHit(Collision collision)
        {
            if(collision.rigidbody != null)
            {
                // torque
                float torqe = collision.transform.position.x > 0 ? 30f : -30;
                // Bodies on the positive-x side spin one way and the rest the other, with an
                // impulse of 9 to 21 around the up axis.
                collision.rigidbody.AddTorque(Vector3.up * torqe * UnityEngine.Random.Range(0.3f, 0.7f), ForceMode.Impulse);
            }
        }

        public void SetNormal()
        {
            m_ColorOrigin = Helper.String2ColorHex("CECFD4FF");
            m_ColorHit = Helper.String2ColorHex("6D88F0FF");
        }

        public void SetRedColor()
        {
            m_ColorOrigin = Helper.String2ColorHex("FF3A3AFF");
            m_ColorHit = Helper.String2ColorHex("A15A24FF");
        }

        public void SetGreenColor()
        {
            m_ColorOrigin = Helper.String2ColorHex("00D5FFFF");
            m_ColorHit = Helper.String2ColorHex("51585EFF");
        }

        public void SetYellowColor()
        {
            m_ColorOrigin = Helper.String2ColorHex("AEF078FF");
            m_ColorHit = Helper.String2ColorHex("E1FFA9FF");
        }
    }
}
