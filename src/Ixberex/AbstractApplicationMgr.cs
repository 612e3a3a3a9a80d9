namespace Ixberex
{
	/// <summary>
	/// App start-up: on Start runs InitThirdLibConfig, InitAppEnvironment and StartGame in that
	/// order, and turns the engine's pause, focus and quit messages into framework events.
	/// </summary>
	public abstract class AbstractApplicationMgr<T> : TMonoSingleton<T> where T : AbstractApplicationMgr<T>
	{
		protected abstract void InitThirdLibConfig();

		protected abstract void InitAppEnvironment();

		protected abstract void StartGame();

		#region Engine messages
		private void Start()
		{
			InitThirdLibConfig();
			InitAppEnvironment();
			StartGame();
		}

		private void OnApplicationPause(bool pause)
		{
			EventSystem.S.Send(EngineEventID.OnApplicationPauseChange, pause);
		}

		private void OnApplicationFocus(bool focus)
		{
			EventSystem.S.Send(EngineEventID.OnApplicationFocusChange, focus);
		}

		private void OnApplicationQuit()
		{
			isApplicationQuit = true;
		}
		#endregion
	}
}
