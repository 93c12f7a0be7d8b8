/*
 * Static keys and IDs for the kill-count achievements: the PlayerPrefs key for the lifetime kill
 * total, the kill thresholds and the achievement ID strings. EndGame walks killStep and killAchiID
 * together by index, so both arrays must keep the same length and order.
 */
using UnityEngine;

public class ACV {

	public	static		string					killKey = "TotalZombieKilled";
	/// <summary>
	/// Thresholds must rise, because EndGame stops at the first one not reached. Entry i unlocks
	/// killAchiID[i]; for example, a lifetime total of 120 reaches indices 0 to 2.
	/// </summary>
	public	static		float[]					killStep = {10, 50, 100, 200, 500, 1000, 2000, 5000, 7000, 10000};

	//10 achievement
	public	static		string					achievementApprentice	= "ACHIEVEMENT_ID_APPRENTICE";
	public	static		string					achievementCallMeBabe	= "ACHIEVEMENT_ID_CALL_ME_BABE";
	public	static		string					achievementHeartAttack	= "ACHIEVEMENT_ID_HEART_ATTACK";
	public	static		string					achievementGrowl		= "ACHIEVEMENT_ID_GROWL";
	public	static		string					achievementWolf			= "ACHIEVEMENT_ID_WOLF";
	public	static		string					achievementLetOutTheBeast = "ACHIEVEMENT_ID_LET_OUT_THE_BEAST";

	public	static		string					achievementOverdose		= "ACHIEVEMENT_ID_OVERDOSE";
	public	static		string					achievementLucky		= "ACHIEVEMENT_ID_LUCKY";
	public	static		string					achievementTheStar		= "ACHIEVEMENT_ID_THE_STAR";
	public	static		string					achievementMiraclesInDecember = "ACHIEVEMENT_ID_MIRACLES_IN_DECEMBER";
		
	/// <summary>
	/// Ten entries, one for each killStep threshold, in the same order.
	/// </summary>
	public	static		string[]				killAchiID = new string[10] {
		achievementApprentice, 
		achievementCallMeBabe, 
		achievementHeartAttack, 
		achievementGrowl, 
		achievementWolf, 
		achievementLetOutTheBeast,
		achievementOverdose,
		achievementLucky,
		achievementTheStar,
		achievementMiraclesInDecember
	};

	/// <summary>
	/// Skill-named achievement IDs, kept apart from the kill ladder above.
	/// </summary>
	public	static		string					WindSurfer				= "ACHIEVEMENT_ID_WIND_SURFER";
	public	static		string					Teleportation			= "ACHIEVEMENT_ID_TELEPORTATION";
	public	static		string					Lightning				= "ACHIEVEMENT_ID_LIGHTNING";
	public	static		string					EarthPower				= "ACHIEVEMENT_ID_EARTH_POWER";

	public	static		string					MindMaster				= "ACHIEVEMENT_ID_MIND_MASTER";
	public	static		string					Pyromancer				= "ACHIEVEMENT_ID_PYROMANCER";
	public	static		string					Invisible				= "ACHIEVEMENT_ID_INVISIBLE";
	public	static		string					Slowmo				= "ACHIEVEMENT_ID_SLOWMO";
	public	static		string					Trap				= "ACHIEVEMENT_ID_TRAP";

}
