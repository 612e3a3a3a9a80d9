/*
 * Loads particle prefabs through a ResLoader and registers each in the shared GameObjectPoolMgr
 * under the same key it was loaded by, then spawns pooled instances at world positions on request.
 * InitEffectControl must run before any Play method, because Allocate looks pools up by those
 * keys. If Allocate yields null, the Play methods return early, and the two that return a
 * ParticleCtrller return null. Spawned effects are parented under this object and get a
 * ParticleCtrller if they lack one. The bingo and boom methods pass their optional callback to it
 * as overCallback.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class EffectControl : TMonoSingleton<EffectControl>
    {
        ResLoader m_Loader;

        /// <summary>
        /// The loader is stored before Init runs, because Init reads m_Loader for every prefab it
        /// loads.
        /// </summary>
        public void InitEffectControl(ResLoader loader)
        {
            Log.i("InitEffectControl.");
            m_Loader = loader;

            Init();
        }

        /// <summary>
        /// Each pool key equals its asset name, so any name given to PlayBoomEffect must be one of
        /// the five "p_boom" keys registered here.
        /// </summary>
        void Init()
        {
            GameObject prfbCorrect = m_Loader.LoadSync("p_Correct") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_Correct", prfbCorrect, 20, 1);

            GameObject prfbBingo = m_Loader.LoadSync("Eff_BoomPar") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("Eff_BoomPar", prfbBingo, 5, 1);

            GameObject prfbBoom = m_Loader.LoadSync("p_boom") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_boom", prfbBoom, 10, 1);

            // prfbBoom is reused for each colour variant; each pool keeps the prefab it was given
            // at registration.
            prfbBoom = m_Loader.LoadSync("p_boom_blue") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_boom_blue", prfbBoom, 10, 1);

            prfbBoom = m_Loader.LoadSync("p_boom_purple") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_boom_purple", prfbBoom, 10, 1);

            prfbBoom = m_Loader.LoadSync("p_boom_funky") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_boom_funky", prfbBoom, 10, 1);

            prfbBoom = m_Loader.LoadSync("p_boom_green") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("p_boom_green", prfbBoom, 10, 1);
        }

        /// <summary>
        /// Clear drops particles left from an earlier play. SetParent keeps the world placement,
        /// and the position is then set to the given point before Play restarts emission.
        /// </summary>
        private void PlayParticleSystem(GameObject p, Vector3 position)
        {
            var ps = p.GetComponent<ParticleSystem>();
            ps.Clear();

            ps.transform.SetParent(this.transform, true);
            ps.transform.position = position;

            ps.Play();
        }

        /// <summary>
        /// Returns -1 for a looping system and 0 when emission is off. Otherwise it returns start
        /// delay plus lifetime, or delay plus the longer of duration and lifetime when rate over
        /// distance is positive. Example: delay 0.5, duration 2, lifetime 1 gives 2.5 with a
        /// positive rate and 1.5 with rate 0.
        /// </summary>
        float ParticleSystemLength(ParticleSystem ps)
        {
            float maxLength = 0;

            if (ps.emission.enabled)
            {
                if (ps.main.loop)
                {
                    return -1;
                }
                else
                {
                    float length = 0f;
                    if (ps.emission.rateOverDistanceMultiplier <= 0f)
                    {
                        length = ps.main.startDelayMultiplier + ps.main.startLifetimeMultiplier;
                    }
                    else
                    {
                        length = ps.main.startDelayMultiplier + Mathf.Max(ps.main.duration, ps.main.startLifetimeMultiplier);
                    }

                    if (length > maxLength)
                    {
                        maxLength = length;
                    }
                }
            }

            return maxLength;
        }

        /// <summary>
        /// A plain hit spark: no callback and no return value, at full scale.
        /// </summary>
        public void PlayHitEffect(Vector3 pos)
        {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("p_Correct");

            if (go == null)
                return;

            go.AddMissingComponent<ParticleCtrller>();

            go.transform.SetParent(this.transform);
            go.transform.position = pos;

            go.transform.localScale = Vector3.one;
        }

        public ParticleCtrller PlayBingoEffect(Vector3 pos, Color c, System.Action callback = null)
        {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("Eff_BoomPar");
            if (go == null)
                return null;

            var parCtrller = go.AddMissingComponent<ParticleCtrller>();
            parCtrller.overCallback = callback;
            // Renderer.material gives this instance its own material, so the tint leaves the
            // shared prefab material unchanged; only the first Renderer in the hierarchy is
            // tinted.
            go.GetComponentInChildren<Renderer>().material.color = c;

            go.transform.SetParent(this.transform);
            go.transform.position = pos;

            go.transform.localScale = Vector3.one;
            // This is the same component as parCtrller, because AddMissingComponent either added
            // it or found it.
            return go.GetComponent<ParticleCtrller>();
        }

        /// <summary>
        /// name selects the pool, so each colour variant registered in Init can be spawned through
        /// this one method.
        /// </summary>
        public ParticleCtrller PlayBoomEffect(Vector3 pos, string name = "p_boom", System.Action callback = null)
        {
            GameObject go = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(name);
            if (go == null)
                return null;

            var parCtrller = go.AddMissingComponent<ParticleCtrller>();
            parCtrller.overCallback = callback;

            go.transform.SetParent(this.transform);
            go.transform.position = pos;

            // Boom effects spawn at half scale, unlike the hit and bingo effects, which reset to
            // 1.
            go.transform.localScale = Vector3.one * 0.5f;
            return go.GetComponent<ParticleCtrller>();
        }
    }
}
