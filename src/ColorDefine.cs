/*
 * Shared hex colour strings for the gift, level and level-puzzle panels. The named constants carry
 * eight hex digits, while each of the five level-panel entries has six.
 */
namespace SydaTia.Game
{
	public class ColorDefine
	{

		public const string GIFTPANEL_TXTCOLOR = "E96015FF";
		public const string GIFTPANEL_TXTCOLOR_GRAY = "9F9F9FFF";
		public const string GIFTPANEL_BGCOLOR_DEFAULT = "F9F7EFFF";
		public const string GIFTPANEL_BGCOLOR_UNLOCK = "CFCDC4FF";
		public const string GIFTPANEL_BGCOLOR_DOUBLE = "E65879FF";

		public static readonly string[] LEVELPANEL_TXTCOLOR =
		{
			"fe5115",
			"792f9d",
			"225db6",
			"5d9254",
			"b37941"
		};

		public const string LEVELPUZZLE_SHINYCOLOR = "A9FFB8FF";
		public const string LEVELPUZZLE_NOSHINECOLOR = "A9FFB800";
	}
}
