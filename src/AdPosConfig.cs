namespace SydaTia.Game
{
	/// <summary>
	/// Ad placements; the names are the placement ids.
	/// </summary>
	public enum AdPosConfig
	{
		Reward0,
		LackOfMoneyReward,
		RetryLevel_Inter,
		LevelReward,
	}
}
