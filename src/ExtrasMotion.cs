/*
 * Animates a transform from a list of motion settings. MoveObject snapshots the local position,
 * rotation and scale on enable, and each frame passes them to every MoveMoments entry, which
 * rewrites the transform. Translation, Yoyo and Scaling add a per-axis sine wave of the given
 * amplitude and frequency to the snapshot, while Rotation spins at amplitude degrees per second. A
 * pivot makes Rotation and Yoyo turn around the pivot's world position instead of in place.
 */
using System;
using UnityEngine;

namespace SydaTia.Game
{
    [Serializable]
    public class MoveMoments
    {
        public enum Type
        {
            Translation,
            Rotation,
            Yoyo,
            Scaling,
        }

        public Type type;
        [Header("振幅")]
        public Vector3 amplitude;
        [Header("频率")]
        public Vector3 frequency;
        [Header("中心")]
        public Transform pivot;

        public void Update(Transform transform, Vector3 initialLocalPosition, Quaternion initialLocalRotation, Vector3 initialLocalScale)
        {
            Vector3 targetPos = initialLocalPosition;    // 偏移位置

            if (transform.parent != null)
                targetPos = transform.parent.position + initialLocalPosition;   // 偏移位置
            else
                targetPos = initialLocalPosition;

            if (pivot != null)
                targetPos = pivot.transform.position;

            switch (type)
            {
                case MoveMoments.Type.Translation:  //-- 平移,局部轴向移动
                        if (frequency.x != 0 && amplitude.x != 0)
                        {
                            // Each axis reads the current localPosition, so the other axes keep
                            // what was written this frame.
                            Vector3 posX = transform.localPosition;
                            // Example: frequency.x 2 and amplitude.x 0.5 make x swing between
                            // start minus 0.5 and start plus 0.5, with a period of 2π/2, about
                            // 3.14 s.
                            posX.x = initialLocalPosition.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                            transform.localPosition = posX;
                        }

                        if (frequency.y != 0 && amplitude.y != 0)
                        {
                            Vector3 posY = transform.localPosition;
                            posY.y = initialLocalPosition.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                            transform.localPosition = posY;
                        }

                        if (frequency.z != 0 && amplitude.z != 0)
                        {
                            Vector3 posZ = transform.localPosition;
                            posZ.z = initialLocalPosition.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                            transform.localPosition = posZ;
                        }

                    break;
                case MoveMoments.Type.Rotation:     //-- 旋转
                    if (pivot == null)
                        transform.Rotate(amplitude * Time.deltaTime);
                    else
                    {
                        // Three separate turns around world axes through the pivot point, applied
                        // x, then y, then z, and accumulating frame to frame.
                        transform.RotateAround(targetPos, Vector3.right, amplitude.x * Time.deltaTime);
                        transform.RotateAround(targetPos, Vector3.up, amplitude.y * Time.deltaTime);
                        transform.RotateAround(targetPos, Vector3.forward, amplitude.z * Time.deltaTime);
                    }

                    break;
                case MoveMoments.Type.Yoyo:     //-- 悠悠球
                    if (pivot == null)
                    {
                        if (frequency.x != 0 && amplitude.x != 0)
                        {
                            Vector3 rotX = transform.localRotation.eulerAngles;
                            // The sine offset is added to the snapshot's Euler angle for that
                            // axis, in degrees.
                            rotX.x = initialLocalRotation.eulerAngles.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                            transform.localRotation = Quaternion.Euler(rotX);
                        }

                        if (frequency.y != 0 && amplitude.y != 0)
                        {
                            Vector3 rotY = transform.localRotation.eulerAngles;
                            rotY.y = initialLocalRotation.eulerAngles.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                            transform.localRotation = Quaternion.Euler(rotY);
                        }

                        if (frequency.z != 0 && amplitude.z != 0)
                        {
                            Vector3 rotZ = transform.localRotation.eulerAngles;
                            rotZ.z = initialLocalRotation.eulerAngles.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                            transform.localRotation = Quaternion.Euler(rotZ);
                        }
                    }
                    else
                    {
                        // Restoring the snapshot first makes the swing absolute each frame instead
                        // of accumulating. The object then sits exactly sin(time × frequency) ×
                        // amplitude degrees around the pivot from its rest pose.
                        transform.localRotation = initialLocalRotation;
                        transform.localPosition = initialLocalPosition;

                        transform.RotateAround(targetPos, Vector3.right, Mathf.Sin(Time.time * frequency.x) * amplitude.x);
                        transform.RotateAround(targetPos, Vector3.up, Mathf.Sin(Time.time * frequency.y) * amplitude.y);
                        transform.RotateAround(targetPos, Vector3.forward, Mathf.Sin(Time.time * frequency.z) * amplitude.z);
                    }

                    break;
                // Nothing is skipped here. An axis with zero frequency stays at its start scale
                // because sin(0) is 0, and an amplitude larger than the start scale lets that axis
                // go negative.
                case MoveMoments.Type.Scaling:   //-- 缩放
                    Vector3 posS = initialLocalScale;
                    posS.x = initialLocalScale.x + Mathf.Sin(Time.time * frequency.x) * amplitude.x;
                    posS.y = initialLocalScale.y + Mathf.Sin(Time.time * frequency.y) * amplitude.y;
                    posS.z = initialLocalScale.z + Mathf.Sin(Time.time * frequency.z) * amplitude.z;
                    transform.localScale = posS;

                    break;
            }
        }
    }

    public class MoveObject : MonoBehaviour
    {
        [SerializeField] private MoveMoments[] m_MoveMents;

        Vector3 m_LocalPos;
        Quaternion m_LocalRotation;
        Vector3 m_LocalScale;

        #region Mono interface
        private void Start()
        {

        }

        private void OnEnable()
        {
            // Taken on every enable, so the motion oscillates around wherever the object sits when
            // it is enabled.
            m_LocalPos = transform.localPosition;
            m_LocalRotation = transform.localRotation;
            m_LocalScale = transform.localScale;
        }

        private void Update()
        {
            if (m_MoveMents != null)
            {
                for (int i = 0; i < m_MoveMents.Length; i++)
                {
                    // Entries run in array order each frame, so a later entry can overwrite what
                    // an earlier one set.
                    m_MoveMents[i].Update(transform, m_LocalPos, m_LocalRotation, m_LocalScale);
                }
            }
        }
        #endregion
    }
}
