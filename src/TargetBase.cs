/*
 * A stacked target whose child transforms are layers, each given a BingoChecker and a share of the
 * total hit points. While enabled it listens for OnCheckerHit. Each hit on one of its own checkers
 * adds one hit and refreshes the life bar. When the current layer's share is used up, the broken
 * layers are hidden and the rest drop by one layer height. When hits reach the total or every
 * layer breaks, it sinks the remaining layers, reveals the prize box and sends OnTargetPass.
 * SetInitial must run before hits arrive because it builds the layer lists; in a scene named
 * "Demo", OnEnable does this itself and bingo effects are skipped.
 */
using DG.Tweening;
using Ixberex;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SydaTia.Game
{
    public class TargetBase : MonoBehaviour
    {
        [SerializeField]
        private int m_TargetHp = 40;

        private bool m_InDemo;

        /// <summary>
        /// Hits so far. It becomes -1 once the target passes, which makes OnCheckerHit ignore hits
        /// until ResetCurrent or SetInitial sets it back to 0.
        /// </summary>
        private int m_HitHp = 0;
        /// <summary>
        /// Sum of the shares of broken layers; the next layer breaks when hits reach this plus its
        /// own share.
        /// </summary>
        private int m_BrokenHp = 0;

        private List<BingoChecker> m_LayerCheckers;
        private List<int> m_LayerHps;
        /// <summary>
        /// -1 means not yet measured. AllocateLayer takes the first child's localScale.z, and
        /// OnCheckerBroken drops layers by that distance.
        /// </summary>
        private float m_LayerHeight = -1;

        /// <summary>
        /// Index of the lowest unbroken layer, which is also the layer whose share is being used
        /// up.
        /// </summary>
        private int m_BrokenIndex = 0;

        BoxPrizeChecker m_TargetBox;

        /// <summary>
        /// Takes a handle from WorldUIPanel on first use. ShowLife(false) clears it, so the next
        /// display gets a fresh handle.
        /// </summary>
        private TargetLifeHandler LifeHandler
        {
            get
            {
                if (m_LifeHandler == null && WorldUIPanel.S != null)
                {
                    m_LifeHandler = WorldUIPanel.S.AllocateTarLife();
                }
                return m_LifeHandler;
            }
        }

        TargetLifeHandler m_LifeHandler;

        void Awake()
        {
            //check demo level
            m_InDemo = SceneManager.GetActiveScene().name == "Demo";
        }

        void OnEnable()
        {
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnCheckerHit, OnCheckerHit);

            if (m_InDemo)
            {
                SetInitial(40, 5, Color.grey, Color.yellow);
            }
        }

        void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnCheckerHit, OnCheckerHit);
        }

        public void SetInitial(int hp, int layerHp, Color bottom, Color top)
        {
            /// reset height
            m_LayerHeight = -1;

            m_TargetHp = hp;
            m_HitHp = m_BrokenHp = 0;

            AllocateLayer(layerHp, bottom, top);

            m_BrokenIndex = 0;
        }

        /// <summary>
        /// Only the first box given is kept; later calls ignore the argument but still place the
        /// kept box half a unit above the top layer.
        /// </summary>
        public void SetBox(BoxPrizeChecker box)
        {
            if (m_TargetBox == null)
            {
                m_TargetBox = box;
            }

            m_TargetBox.ShowBox(m_LayerCheckers[m_LayerCheckers.Count - 1].transform.position + Vector3.up * 0.5f);
        }

        /// <summary>
        /// Set enemy's hp bar state
        /// if we don't destroy it we could recycle and drawcall
        /// </summary>
        public void ShowLife(bool state = true, bool ins = false)
        {
            if (WorldUIPanel.S != null)
            {
                if (state)
                {
                    // The bar is anchored to the top layer and shows total minus hits, never below
                    // 0.
                    WorldUIPanel.S.SetTarLife(LifeHandler, m_LayerCheckers[m_LayerCheckers.Count - 1].transform, Mathf.Max(0, m_TargetHp - m_HitHp));
                }
                else
                {
                    WorldUIPanel.S.HideTarLife(LifeHandler, ins);
                    m_LifeHandler = null;
                }
            }
        }

        public void ShowBox(bool state = true)
        {
            if (m_TargetBox == null) return;

            if(state)
            {
                m_TargetBox.UpdatePos(m_LayerCheckers[m_LayerCheckers.Count - 1].transform.position + Vector3.up * 0.5f);
            }
            else
            {
                // Destroys the box itself, and the null reference lets a later SetBox accept a new
                // one.
                GameObject.Destroy(m_TargetBox.gameObject);
                m_TargetBox = null;
            }
            
        }

        /// <summary>
        /// Example: hp 40, limit 5 and six children give five layers of 5 and a top layer of the
        /// remaining 15. With ten children, the first eight get 5 and the last two get 0.
        /// </summary>
        private void AllocateLayer(int limit, Color bottom, Color top)
        {
            var list = this.transform.GetChildTrsList();

            m_LayerHps = new List<int>();
            m_LayerCheckers = new List<BingoChecker>();

            int count = 0;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].gameObject.SetActive(true);

                // Only the first child is measured, because SetInitial resets the height to -1
                // before calling this.
                if (m_LayerHeight < 0) m_LayerHeight = list[i].localScale.z;

                // AddMissingComponent reuses a checker already on the layer, so repeated
                // SetInitial calls don't stack checkers.
                var checker = list[i].gameObject.AddMissingComponent<BingoChecker>();

                int layerHp = 0;
                if (i == list.Count - 1)
                {
                    layerHp = Mathf.Max(m_TargetHp - count, 0);
                }
                else
                {
                    layerHp = (m_TargetHp > count + limit) ? limit : Mathf.Max(m_TargetHp - count, 0);
                }

                m_LayerHps.Add(layerHp);

                // Colours run from bottom at the first child to top at the last; a single child
                // takes the bottom colour.
                checker.RecordInitial(Color.Lerp(bottom, top, list.Count > 1 ? i * 1f / (list.Count - 1) : 0f));
                count += layerHp;

                m_LayerCheckers.Add(checker);
            }
        }

        /// <summary>
        /// Called directly, before m_BrokenIndex is incremented, so m_BrokenIndex is the layer just
        /// broken. Layers above it drop by one layer height with a bounce after 0.1 s. It and all
        /// layers below are hidden. The top layer's tween moves the box when it completes.
        /// </summary>
        private void OnCheckerBroken(int key, params object[] args)
        {
            for (int i = 0; i < m_LayerCheckers.Count; i++)
            {
                if (i > m_BrokenIndex)
                {
                    var tweener = m_LayerCheckers[i].transform.DOLocalMoveY(m_LayerCheckers[i].transform.localPosition.y - m_LayerHeight, 0.2f).SetEase(Ease.OutBounce).SetDelay(0.1f);
                    if(i == m_LayerCheckers.Count - 1)
                    {
                        tweener.OnComplete(() =>
                        {
                            ShowBox(true);
                        });
                    }
                }
                else
                {
                    m_LayerCheckers[i].gameObject.SetActive(false);
                }
            }

            if (!m_InDemo)
            {
                TMonoSingleton<EffectControl>.S.PlayBingoEffect(this.transform.position, m_LayerCheckers[m_BrokenIndex].layerColor);
            }
        }

        private void OnCheckerHit(int key, params object[] args)
        {
            if (m_HitHp < 0) return;

            if (args != null && args.Length > 0)
            {
                BingoChecker checker = (BingoChecker)args[0];
                // Every TargetBase receives the same event, so hits on other targets' checkers are
                // filtered out here.
                if (!m_LayerCheckers.Contains(checker)) return;

                m_HitHp += 1;
                ShowLife();
                // m_BrokenIndex stays within range here, because reaching the layer count trips
                // the pass block below, which sets m_HitHp to -1. Example with shares [5,5,15]:
                // hit 5 breaks layer 0 and hit 10 breaks layer 1.
                if (m_HitHp >= m_BrokenHp + m_LayerHps[m_BrokenIndex])
                {
                    m_BrokenHp += m_LayerHps[m_BrokenIndex];
                    OnCheckerBroken(0);
                    m_BrokenIndex++;
                }

                if (m_HitHp >= m_TargetHp || m_BrokenIndex >= m_LayerCheckers.Count)
                {
                    m_HitHp = -1;

                    for (int i = 0; i < m_LayerCheckers.Count; i++)
                    {
                        if(i >= m_BrokenIndex)
                        {
                            var layer = m_LayerCheckers[i];
                            // Stops any pending drop tween without completing it, so it doesn't
                            // fight the sinking tween.
                            layer.transform.DOKill(false);
                            var tweener = layer.transform.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutBounce).OnComplete(() =>
                            {
                                layer.gameObject.SetActive(false);
                            });
                        }
                    }

                    // The 0.2 s delay matches the sinking tween. m_TargetBox is used without a
                    // null check, so SetBox must have been called.
                    this.CallWithDelay(() =>
                    {
                        ShowBox(true);
                        m_TargetBox.OnBoxGet();
                    }, 0.2f);

                    TSingleton<EventSystem>.S.Send<EventID>(EventID.OnTargetPass, new object[] { this });

                    ShowLife(false);
                }
            }
        }

        /// <summary>
        /// Restores the current layout without recomputing hp shares. m_TargetBox is read without a
        /// null check, so a box must already be set.
        /// </summary>
        public void ResetCurrent()
        {
            
            m_BrokenIndex = m_HitHp = m_BrokenHp = 0;

            if (m_LayerCheckers != null)
            {
                m_LayerCheckers.ForEach(p => {
                    p.transform.DOKill(false);
                    p.gameObject.SetActive(true);
                    p.OnReset();
            });
            }
            

            ShowLife();

            if(m_TargetBox.Showing)
            {
                ShowBox(true);
            }
                
        }

        /// <summary>
        /// Hides the life bar and destroys the box; the layers are left as they are.
        /// </summary>
        public void CleanCurrent()
        {
            ShowLife(false);
            ShowBox(false);
        }
    }
}
