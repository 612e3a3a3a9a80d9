/*
 * Game-wide constants: string keys, a control exit range, the minimum wheel chance count, the
 * sling power ratio, the starting coin count, combo banner texts and a guide key.
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class Define
	{
        public const string AD_CLOSE_PANEL_INTER = "ClosePanelInter";
        public const string AD_GAMING_BANNER = "GamingBanner";
        
        public const string BUZZ_STATE = "BuzzState";
        
        public const string START_GAME = "StartGaming";
        public const string START_WHEEL = "StartWheel";
        public const string START_LEVEL = "StartGamingLevel";
        public const string COMPLETE_LEVEL = "CompleteGamingLevel";
        public const string LEVEL_GRADE = "Level_Grade";
   
        public const float CTRL_EXIT_RANG = 57f;
        public const int MIN_WHEEL_CHANCE = 1;

        public const float SLING_POWER_RATIO = 30f;

        /// <summary>
        /// Unlike the constants, this field and COMBO_ANIM_ARRAY are static but not const or
        /// readonly, so other code can change them at runtime; -1 is the grade's starting value.
        /// </summary>
        public static int MAX_LEVEL_GRADE = -1;
        
        public const string EVT_SIGN = "SignDay";
        public const string EVT_SHARE = "ShareGameLink";
        
        public const int DEFAULT_GAME_COIN = 80;
        
        public static string[] COMBO_ANIM_ARRAY = new[] {
            "Brilliant!", 
            "Coooool!", 
            "Hoo!", 
            "Excellent!", 
            "Yes!Yes!Yes!"
        };
        
        public const string LOTTERY_GUIDE = "ps_lottery_guide";
	}
}
