namespace SydaTia.Game
{
	/// <summary>
	/// Game event ids; they start at 1 and share the int key space of EventSystem.
	/// </summary>
	public enum EventID
	{
		OnBallChange = 1,
		OnCheckerHit,
		OnBulletEmpty,
		OnLevelEnter,
		OnLevelStart,
		OnLevelPass,
		OnLevelComplete,
		OnTopInfoUpdate,
		OnTargetPass,
		OnBulletSupply,
		OnBallClick,
		OnLoginGuest,
		OnManagedBack,
		OnCoinsAdd,
	}
}
