/*
 * Manages pooled life labels that float over world targets: OnUIInit publishes the instance as S
 * and registers the pool, AllocateTarLife hands out a reset label, SetTarLife places and shows it,
 * and HideTarLife hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class WorldUIPanel : AbstractPanel
    {
        public static WorldUIPanel S;
        [SerializeField]
        private TargetLifeHandler m_TargetLife;

        private Vector2 m_LastTouchPos;

        protected override void OnUIInit()
        {
            S = this;
            GameObjectPoolMgr.S.AddPool("p_TargetLife", m_TargetLife.gameObject, 5, 1);
        }

        protected override void OnOpen()
        {
        }

        public TargetLifeHandler AllocateTarLife()
        {
            GameObject go = GameObjectPoolMgr.S.Allocate("p_TargetLife");
            // Parents the copy beside the template and zeroes scale and rotation so Show grows it
            // from nothing.
            go.transform.parent = m_TargetLife.transform.parent;
            go.transform.localScale = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            return go.GetComponent<TargetLifeHandler>();
        }

        public void SetTarLife(TargetLifeHandler handler, Transform target, int count)
        {
            // Does nothing outside play; otherwise the label sits 3 units above the target.
            if (!GameplayMgr.S.isPlaying) return;

            handler.followPosition = target.position + Vector3.up * 3;
            handler.Show(count);
        }

        public void HideTarLife(TargetLifeHandler handler, bool ins)
        {
            handler.Hide(ins);
        }
    }
}
