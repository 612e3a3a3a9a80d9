namespace SydaTia.Game
{
	/// <summary>
	/// Game panel ids; each (but LogoPanel) has its prefab at "UI/" + name.
	/// </summary>
	public enum UIID
	{
		TopPanel = 1,
		WorldUIPanel,
		MainPanel,
		LogoPanel,
		GamingPanel,
		SkipPanel,
		LevelBonusPanel,
		ShopPanel,
		// The WaittingPanel class
		NetWaitingPanel,
		// Panels that no game code opens yet
		SettingPanel,
		SignPanel,
		SignInPanel,
		RewardPanel,
		WheelRewardPanel,
		LevelBoxPrizePanel,
		RedeemCashPanel,
		IAPPanel,
		GuideWordsPanel,
		LoadingPanel,
	}
}
