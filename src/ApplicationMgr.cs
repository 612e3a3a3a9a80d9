/*
 * Sets up the app in three overrides of the base manager. One sets frame rate, vsync and DOTween
 * defaults and starts the SDK. One keeps the screen from sleeping, and one starts the game
 * manager. AppLoader's Awake reads the ApplicationMgr singleton and logs its type name, and its
 * Start destroys the loader's own object.
 */
using Ixberex;
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
    // App启动流程控制器.
    // 管理第三方库的初始化以及App环境的初始化.
    [TMonoSingletonAttribute("[App]/ApplicationMgr")]
    public class ApplicationMgr : AbstractApplicationMgr<ApplicationMgr>
    {
        protected override void InitThirdLibConfig()
        {
            // Application
            Application.targetFrameRate = 60;

            // Quality Setting
            QualitySettings.vSyncCount = 0;

            // DoTween
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
            // Linear becomes the ease for any tween that does not set one itself.
            DOTween.defaultEaseType = Ease.Linear;
            
            // SDK Init
            SDKMgr.S.Init();
		}

		protected override void InitAppEnvironment()
		{
		    //  不锁屏
		    Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

        protected override void StartGame()
        {
            // init all the managers.
            GameMgr.S.InitGameMgr();
        }
    }

    public class AppLoader : MonoBehaviour
    {
		void Awake()
		{
            Log.i("Init[{0}]", TMonoSingleton<ApplicationMgr>.S.GetType().Name);
		}

		void Start()
		{
			Destroy(this.gameObject);
		}
	}
}
