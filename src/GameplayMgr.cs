/*
 * Boots the game session and then drives it. InitGameplay sets up camera size, the "Game" loader,
 * pause and focus listeners, panels, the level manager, pools, audio and the offline-time check.
 * After 0.5 s it closes the logo panel and sets m_Inited, and only then does Update tick LevelMgr
 * each frame. Play time is kept as a timestamp in GameData: a repeating timer writes it every
 * minute, resume refreshes it, and losing focus saves the data. It also gates interstitial ads on
 * no-ads mode and limits vibration to one buzz per 0.1 s.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        PlayerInfoMgr m_PlayerInfoMgr;

        public Transform trsRootEffect;
        public Transform trsRootEntity;

        ResLoader m_Loader;
        public ResLoader MainLoader {  get { return m_Loader; } }

        SpritesHandler m_SprHandler;
        public SpritesHandler GameSprHandler { get {  return m_SprHandler; } }

        /// <summary>
        /// Handle returned by Timer.Post2Really when the per-minute record is scheduled.
        /// </summary>
        int m_GameplayTimer;

        /// <summary>
        /// Set only by the delayed callback in InitGameplay; until then Update does not tick
        /// LevelMgr.
        /// </summary>
        bool m_Inited;
        
        // 游戏中的时间流逝控制
        bool m_IsPlaying;
        /// <summary>
        /// WallBase reads this to decide whether collisions spawn hit effects and buzz.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                return m_IsPlaying;
            }
            set
            {
                m_IsPlaying = value;
            }
        }

        /// <summary>
        /// Seconds left before GameBuzz may vibrate again; Update counts it down each frame.
        /// </summary>
        float m_BuzzLocker;

        public void InitGameplay()
        {
            Input.multiTouchEnabled = false;
            TMonoSingleton<GameCamMgr>.S.AdjustCamSize();

            m_PlayerInfoMgr = new PlayerInfoMgr();
            m_Loader = ResLoader.Allocate("Game");
            m_SprHandler = new SpritesHandler();

            TSingleton<EventSystem>.S.Register<EngineEventID>(EngineEventID.OnApplicationPauseChange, OnGamePauseChange);
            TSingleton<EventSystem>.S.Register<EngineEventID>(EngineEventID.OnApplicationFocusChange, OnGameFocusChange);

            TMonoSingleton<DataAnalysisMgr>.S.CustomEventDailySingle(Define.START_GAME);

            TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.TopPanel);
            TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.WorldUIPanel);
            TMonoSingleton<UIMgr>.S.OpenPanel<UIID>(UIID.MainPanel);

            // LevelMgr.Init comes before InitGamePool, which calls LevelMgr.InitLevelPool.
            TSingleton<LevelMgr>.S.Init();

            // Must follow the loader allocation above, since EffectControl loads its prefabs
            // through m_Loader.
            InitGamePool();
            InitAudio();

            // With the default argument, CheckTimeReward ends by calling StartTimeRecord, so the
            // per-minute timer starts here.
            CheckTimeReward();
            CheckGameDay();

            this.CallWithDelay(() => {
                TMonoSingleton<UIMgr>.S.ClosePanelAsUIID<UIID>(UIID.LogoPanel);

                m_Inited = true;
            }, 0.5f);
        }

        void InitAudio()
        {
            int handle = TMonoSingleton<AudioMgr>.S.PlayBg(TDConstTable.QueryString<ConstType>(ConstType.SOUND_MAINBGM));
            TMonoSingleton<AudioMgr>.S.SetVolume(handle, 0.3f);

            SoundButton.defaultClickSound = TDConstTable.QueryString<ConstType>(ConstType.SOUND_DEFAULT_BUTTON);
        }

        void CheckGameDay()
        {
            if (GameExtensions.CheckIsNewDay())
            {
                // Adds a played day only when GameExtensions.CheckIsNewDay reports a new day.
                DataClassHandler<GameData>.data.AddPlayedDay();
            }
        }

        protected void InitGamePool()
        {
            TSingleton<LevelMgr>.S.InitLevelPool();
            TMonoSingleton<EffectControl>.S.InitEffectControl(m_Loader);
        }

        /// <summary>
        /// Every minute recoord
        /// </summary>
        public void StartTimeRecord()
        {
            // Writes and saves the timestamp once right away, then schedules OnGameTimeRecord
            // every 60 seconds.
            OnGameTimeRecord();

            m_GameplayTimer = TMonoSingleton<Timer>.S.Post2Really(OnGameTimeRecord, 60f, -1);
        }

        void Update()
        {
            if (m_Inited)
            {
                TSingleton<LevelMgr>.S.Tick(Time.deltaTime);
            }

            // The countdown is not clamped, so it can end slightly below zero; GameBuzz tests for
            // <= 0.
            if(m_BuzzLocker > 0)
            {
                m_BuzzLocker -= Time.deltaTime;
            }
        }

        private void OnGamePauseChange(int key, params object[] args)
        {
            // args[0] is cast to bool, and false is handled as the app resuming. The resume check
            // may show the offline interstitial and only refreshes the stored time, without
            // starting a second timer.
            bool state = (bool)args[0];
            
            if(!state)
            {
                Log.i("Game Unpause.");

                CheckTimeReward(true);
            }
        }

        private void OnGameFocusChange(int key, params object[] args)
        {
            bool state = (bool)args[0];
            // Saves only when focus is lost.
            if (state) return;

            DataClassHandler<GameData>.Save(false);
        }

        /// <summary>
        /// count is ignored; the parameter lets the method serve as the timer callback.
        /// </summary>
        private void OnGameTimeRecord(int count = 0)
        {
            DataClassHandler<GameData>.data.SetLastPlayTime(GameExtensions.GetTimeStamp());
            DataClassHandler<GameData>.Save(false);
        }

        void CheckTimeReward(bool isPauseCheck = false)
        {
            string lastTime = DataClassHandler<GameData>.data.lastPlayTimeString;
            // "0" is treated as no recorded play time, which skips the gap check entirely.
            if (lastTime != "0")
            {
                System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);

                string curTime = GameExtensions.GetTimeStamp();

                if (!string.IsNullOrEmpty(curTime))
                {
                    long lastStamp = long.Parse(curTime);
                    // If lastTime fails to parse, TryParse sets lastStamp to 0, so the difference
                    // is measured from 1970.
                    long.TryParse(lastTime, out lastStamp);

                    // 时间流逝
                    System.DateTime lastPlayTime = startTime.AddMilliseconds(lastStamp);
                    // Timestamps are read as milliseconds since the Unix epoch and compared with
                    // UtcNow. The gap is truncated to whole minutes, so 2 min 59 s gives 2 and is
                    // not counted.
                    int diff = (int)(System.DateTime.UtcNow - lastPlayTime).TotalMinutes;
                    Log.i(diff);
                    if (diff > 2)
                    {
                        if(isPauseCheck)
                        {
                            PlayMainInter("OffTimeInter");
                        }
                        
                        Log.i("from last time played: " + diff);
                    }
                }
            }

            // On resume the timestamp is only set, not saved; at startup the repeating record
            // starts instead.
            if (isPauseCheck)
            {
                DataClassHandler<GameData>.data.SetLastPlayTime(GameExtensions.GetTimeStamp());
            }
            else
            {
                StartTimeRecord();
            }
        }

        public bool CheckisOnline()
        {
            // Only NotReachable counts as offline; carrier or local-network reachability returns
            // true.
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }
            return true;
        }

        #region Ads

        /// <summary>
        /// Does nothing in no-ads mode. Otherwise it shows the "MainInter" placement and passes
        /// tag, such as "OffTimeInter", to Show.
        /// </summary>
        public void PlayMainInter(string tag)
        {
            if (TSingleton<AdsMgr>.S.isNoAdsMode) return;

            AdDisplayer.Builder()
                .SetPlacementID("MainInter")
                .Show(tag);
        }

        #endregion

        #region Game Buzz

        public void GameBuzz()
        {
            // Example: two wall hits 0.05 s apart give one buzz, because the second finds the
            // locker still positive.
            if(m_BuzzLocker <= 0)
            {
                GameExtensions.DoBuzz();
                m_BuzzLocker = 0.1f;
            }
        }

        #endregion
    }
}
