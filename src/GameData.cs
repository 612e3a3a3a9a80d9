/*
 * Holds the saved player profile: coin and gem totals kept as decimal strings and cached as
 * BigInteger on first use, play-day bookkeeping, ball data and level progress. InitWithEmptyData
 * fills a fresh profile. OnDataLoadFinish reattaches the dirty recorder to the loaded child
 * objects and merges in balls added to the table since the save. The add methods update the cached
 * value, write it back to the string and mark the data dirty.
 */
using System;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GameData : IDataClass
    {
        private BigInteger m_GoldCount = null;
        private BigInteger m_GemCount = null;

        public string strCoins;
        public string strGems;
        public string lastPlayTimeString;
        public string fistStartTimeString;
        public int playedDays;

        public BallData ballData;

        public LevelData levelData;

        public int boxShowCount = 0;

        public GameData() : base() {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        #region IDataClass
        public override void InitWithEmptyData()
        {
            // Existing strings are kept, so a reset through ResetData keeps coin and gem totals.
            // Play days, the first-start date, ball data and level progress start over.
            if (string.IsNullOrEmpty(strCoins))
            {
                strCoins = "0";
            }

            if (string.IsNullOrEmpty(strGems))
            {
                strGems = "0";
            }

            playedDays = 0;

            lastPlayTimeString = "0";

            fistStartTimeString = System.DateTime.Now.ToLongDateString();

            m_GoldCount = new BigInteger(strCoins);

            m_GemCount = new BigInteger(strGems);

            ballData = new BallData();
            ballData.InitBalls();

            levelData = new LevelData();

        }

        public override void OnDataLoadFinish()
        {
            if (string.IsNullOrEmpty(fistStartTimeString))
            {
                fistStartTimeString = System.DateTime.Now.ToLongDateString();
            }

            ballData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);

            levelData.SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);

			ballData.InitBalls();
		}
        #endregion

        public void ResetData() {
            InitWithEmptyData();
        }

        public BigInteger GetCoins() {
            if (m_GoldCount == null)
            {
                m_GoldCount = new BigInteger(strCoins);
            }
            return m_GoldCount;
        }

        public BigInteger GetGems() {
            if (m_GemCount == null)
            {
                m_GemCount = new BigInteger(strGems);
            }
            return m_GemCount;
        }

        public void AddPlayedDay() {
            playedDays++;
            SetDataDirty();
        }

        public void AddGoldCount(BigInteger count) {
            // This works on the cached value, so GetCoins or InitWithEmptyData must have set it
            // first.
            m_GoldCount += count;
            // Negative results clamp to zero, so 50 coins plus -80 leaves 0.
            if (m_GoldCount < 0)
                m_GoldCount = 0;
            strCoins = m_GoldCount.ToString();

           SetDataDirty();

        }

        public void AddGemCount(BigInteger count) {
            m_GemCount += count;
            if (m_GemCount < 0)
                m_GemCount = 0;
            strGems = m_GemCount.ToString();

            SetDataDirty();
        }

        public void SetLastPlayTime(string time) {
            // Both strings are parsed as long, and long.Parse throws on non-numeric text. Only a
            // larger time replaces the stored one, and the initial "0" lets any positive time win.
            if (long.Parse(time) > long.Parse(lastPlayTimeString))
            {
                lastPlayTimeString = time;

                SetDataDirty();
            }

        }

        public int GetPassDay() {
            DateTime firstDate = DateTime.Parse(fistStartTimeString);
            DateTime currentDate = DateTime.Now;

            // Each year counts as 365 days. For example, a first start on day 360 of a year and
            // now day 5 of the next gives 5 - 360 + 365 = 10.
            int PassDays = currentDate.DayOfYear - firstDate.DayOfYear;
            if (currentDate.Year != firstDate.Year) {
                PassDays += (currentDate.Year - firstDate.Year) * 365;
            }

            return PassDays;
        }
    }

    public class LevelData : DataDirtyHandler
    {
        public EInt currentLvl = 0;
	
        public void ProgressLvl() {
            currentLvl = currentLvl + 1;
            // Wraps back to the first level after the last table entry; with 5 levels, level 4
            // advances to 0.
            if (currentLvl > TDLevelArrangeTable.count - 1) {
                currentLvl = 0;
            }
            SetDataDirty();
        }
	}

}
