/*
 * Controls the gameplay camera rig. At singleton init it records the rig's start pose and the
 * child camera's orthographic size, and follow, resize and shake controls build on those. While
 * following is on and a target is set, LateUpdate eases the rig toward the target's XZ position
 * plus an offset. Size changes always scale from the recorded base size. Shakes go through
 * EZCameraShake's CameraShaker: one persistent instance is kept in m_ShakeInstance and faded in
 * and out again, while ShakeExtraOnce fires separate one-off shakes.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;
using EZCameraShake;

namespace SydaTia.Game
{
    public class GameCamMgr : TMonoSingleton<GameCamMgr>
    {
        [SerializeField]
        private Transform m_TrsCamTarget;
        [SerializeField]
        private Vector3 m_Offset = new Vector3(0, 0.5f, -2);
        [SerializeField]
        private float m_SmoothSpeed = 100f;

        [SerializeField]
        private Vector3 m_ShakeCamInfluence = new Vector3(0, 0.15f, 0);

        private bool m_OpenFollow;

        public Camera gameplayCamera { get { return m_Cam; } }

        Camera m_Cam;

        CameraShaker m_Shaker;
        CameraShakeInstance m_ShakeInstance;

        Vector3 m_OriginPos, m_OriginRotate;

        public Vector3 camPosition
        {
            get
            {
                return this.transform.position;
            }
            set
            {
                this.transform.position = value;
            }
        }

        float m_BaseSize;

        /// <summary>
        /// Runs before AdjustCamSize and SmoothCam can be used, because both read m_Cam and
        /// m_BaseSize set here.
        /// </summary>
        public override void OnSingletonInit()
        {
            m_OriginPos = this.transform.position;
            m_OriginRotate = this.transform.eulerAngles;

            m_Cam = this.GetComponentInChildren<Camera>();
            m_Shaker = this.GetComponentInChildren<CameraShaker>();

            m_BaseSize = m_Cam.orthographicSize;

            Log.i("InitCameraMgr");
        }

        public void AdjustCamSize()
        {
            // 判断屏幕比例
            float ratio = Screen.height * 1f / Screen.width;
            if (ratio > 1.778f)
            {
                // Example: a 1080x2340 screen gives ratio 2.1667, so the size becomes base ×
                // 1.2186. Ratios up to 1.778 leave the size unchanged, and m_BaseSize itself is
                // never modified.
                m_Cam.orthographicSize = m_BaseSize * (ratio / 1.778f);
            }
        }

        public void ResetCam()
        {
            this.transform.position = m_OriginPos;
            this.transform.eulerAngles = m_OriginRotate;
        }

        public void SetFollowState(bool state)
        {
            m_OpenFollow = state;
        }

        void LateUpdate()
        {
            if (m_TrsCamTarget != null && m_OpenFollow)
            {
                // The target's y is replaced by 0, so vertical target motion never moves the
                // camera.
                this.transform.position = Vector3.Lerp(
                    this.transform.position,
                    new Vector3(m_TrsCamTarget.position.x, 0, m_TrsCamTarget.position.z) + m_Offset,
                    m_SmoothSpeed * Time.deltaTime);
            }
        }

        /// <summary>
        /// Same effect as AddCamTarget: either one replaces the single follow target.
        /// </summary>
        public void SetTargeter(Transform target)
        {
            m_TrsCamTarget = target;
        }

        /// <summary>
        /// Flags the persistent shake for removal once it goes inactive and drops the reference, so
        /// the next StartShakeCam builds a new one.
        /// </summary>
        protected void CleanCam()
        {
            m_ShakeInstance.DeleteOnInactive = true;
            m_ShakeInstance = null;
        }

        public void AddCamTarget(Transform trsTarget)
        {
            m_TrsCamTarget = trsTarget;
        }

        /// <summary>
        /// The first call creates a sustained shake with DeleteOnInactive false so it survives
        /// fade-outs. Later calls reuse it, updating magnitude and roughness and fading it back in.
        /// </summary>
        public void StartShakeCam(float magn = 0.1f, float rough = 5f, float fadeInTime = 0.2f)
        {
            if (m_ShakeInstance == null)
            {
                m_ShakeInstance = CameraShaker.Instance.StartShake(magn, rough, fadeInTime);
                m_ShakeInstance.PositionInfluence = m_ShakeCamInfluence;
                m_ShakeInstance.DeleteOnInactive = false;
            }
            else
            {
                m_ShakeInstance.Magnitude = magn;
                m_ShakeInstance.Roughness = rough;
                m_ShakeInstance.StartFadeIn(fadeInTime);
            }
        }

        public void StopShakeCam(float fadeOutTime = 0.2f)
        {
            if (m_ShakeInstance != null)
            {
                // The reference is kept after the fade-out, so a later StartShakeCam fades this
                // same instance back in.
                m_ShakeInstance.StartFadeOut(fadeOutTime);
            }
        }

        public void SmoothCam(float sizeRate, float duration = 0.3f)
        {
            if (m_Cam != null)
            {
                // The tween target is relative to the recorded base. For example, sizeRate 1.2 on
                // base 5 tweens to 6, so a rate of 1 returns to the base, not to the size set by
                // AdjustCamSize.
                m_Cam.DOOrthoSize(m_BaseSize * sizeRate, duration);
            }
        }

        public void ShakeExtraOnce(float magn = 0.1f, float rough = 5f, float fadeTime = 0.2f)
        {
            // The same fadeTime is used for fade-in and fade-out. Position follows this rig's
            // influence, while rotation uses the shaker's default.
            var instance = CameraShaker.Instance.ShakeOnce(magn, rough, fadeTime, fadeTime);
            instance.PositionInfluence = m_ShakeCamInfluence;
            instance.RotationInfluence = m_Shaker.DefaultRotInfluence;
        }
    }

}
