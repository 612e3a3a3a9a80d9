using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// The player's wallet, on top of the save data.
	/// </summary>
	public class PlayerInfoMgr
	{
		/// <summary>
		/// Shared by the save data and its parts; marks the save as changed.
		/// </summary>
		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		public static BigInteger playerCoins
		{
			get { return DataClassHandler<GameData>.data.GetCoins(); }
		}

		/// <summary>
		/// Adds (or, when negative, spends) coins; false when the coins don't cover the spend.
		/// </summary>
		public static bool AddCoins(int count)
		{
			// GetCoins parses the stored count before AddGoldCount uses it.
			var coins = DataClassHandler<GameData>.data.GetCoins();
			if (count < 0 && coins + count < 0) return false;

			DataClassHandler<GameData>.data.AddGoldCount(count);
			TSingleton<EventSystem>.S.Send(EventID.OnCoinsAdd, count);
			return true;
		}

		public static void AddGems(int count)
		{
			DataClassHandler<GameData>.data.GetGems();
			DataClassHandler<GameData>.data.AddGemCount(count);
		}
	}
}
