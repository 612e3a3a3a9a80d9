/*
 * Keeps the player's selected ball id and per-ball unlock state, serialized as a list and mirrored
 * into a dictionary keyed by id that is built on first use. InitBalls adds any ball in the TDBall
 * table that the saved data lacks, so it can run on fresh data and again after a load. Each method
 * that changes state marks the data dirty so it gets saved.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class BallData : DataDirtyHandler
    {
        public int ballId;
        public List<BallUnlockInfo> lstBalls;

		private Dictionary<int,BallUnlockInfo> m_DictBalls;

		/// <summary>
		/// The dictionary is built once from lstBalls, and a duplicate id keeps its first entry. It
		/// is never rebuilt, so later additions must go into both collections, as InitBalls does.
		/// </summary>
		public Dictionary<int,BallUnlockInfo> GetDictBalls()
		{
			if (m_DictBalls == null)
			{
				m_DictBalls = new Dictionary<int, BallUnlockInfo>();
				if (lstBalls == null)
				{
					lstBalls = new List<BallUnlockInfo>();
				}
				else 
				{
					for (int i = 0; i < lstBalls.Count; i++) {
						if (!m_DictBalls.ContainsKey(lstBalls[i].id))
						{
							m_DictBalls.Add(lstBalls[i].id, lstBalls[i]);
						}
					}
				}
			}
			return m_DictBalls;
		}
		public void	InitBalls()
		{
			for (int i = 0; i < TDBallTable.count; i++) {
				TDBall ball = TDBallTable.dataList[i];
				if (!GetDictBalls().ContainsKey(ball.id))
				{
					BallUnlockInfo newInfo = new BallUnlockInfo();
					newInfo.id = ball.id;
					// A ball starts unlocked only when its table entry needs zero ads.
					newInfo.unlock = ball.adsCount == 0;
					newInfo.isHidden = ball.isHidden > 0;
                    newInfo.SetDirtyRecorder(m_Recorder);
					GetDictBalls().Add(newInfo.id, newInfo);
					lstBalls.Add(newInfo);
				}
			}

            SetDataDirty();
		}

		public void BallUnlock(int id) 
		{
			if (GetDictBalls().ContainsKey(id))
			{
				BallUnlockInfo info = GetDictBalls()[id];
				info.unlock = true;
                info.SetDataDirty();
				SetDataDirty();				
			}
		}

        public void SetBallId(int id) {
            ballId = id;
            TSingleton<EventSystem>.S.Send(EventID.OnBallChange);
			SetDataDirty();
		}
		public BallUnlockInfo GetBallInfo(int id)
		{
			BallUnlockInfo retBall = null;
			if (GetDictBalls().ContainsKey(id))
			{
				retBall = GetDictBalls()[id];
			}
			return retBall;
		}

        public string GetBallName() {
			TDBall cfg = TDBallTable.GetData(ballId);
			if (cfg == null)
			{
				// Falls back to this skin name when ballId has no table entry.
				return "p_CannonBall";
			}
			else 
			{
                return cfg.skin;
            }
		}

		/// <summary>
		/// Gathers every ball still flagged hidden and returns one of them chosen by RandomHelper.
		/// Returns -1 when none is left.
		/// </summary>
		public int GetHiddenBallToUnlock()
		{
			int retBall = -1;
			List<BallUnlockInfo> availableBalls = new List<BallUnlockInfo>();
			foreach (var key in GetDictBalls().Keys) {
				if (GetDictBalls().ContainsKey(key) && GetDictBalls()[key].isHidden)
				{
					availableBalls.Add(GetDictBalls()[key]);
				}
			}

			if (availableBalls.Count > 0)
			{
				BallUnlockInfo availableBallInfo = availableBalls[RandomHelper.Range(0, availableBalls.Count)];
				return availableBallInfo.id;
			}

			return retBall;
		}

		public void UnlockHiddenBall(int id)
		{
			if (GetDictBalls().ContainsKey(id))
			{
				BallUnlockInfo info = GetDictBalls()[id];
				info.unlock = true;
				info.isHidden = false;

				SetDataDirty();				
			}
		}
    }

	public class BallUnlockInfo : DataDirtyHandler
	{
		public int id;
		public bool unlock;
		public bool isHidden;
	}
}
