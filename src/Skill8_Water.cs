/*
 * Trigger volume for the water skill: a still-killable object tagged "Zombie" that enters is hit
 * and reported killed to ZSpawn. Skill8_control assigns spawn and ldb.
 */
using UnityEngine;

public class Skill8_Water : MonoBehaviour {
	
	public ZSpawn spawn;
	private string zTag = "Zombie";
	public LDBandACHI ldb;

	private void OnTriggerEnter(Collider other){

		GameObject theZ = other.gameObject;
		if (theZ.tag == zTag && theZ.GetComponent<ZControl> ().iCanDie) {
			theZ.GetComponent<ZControl> ().imHit ();
			spawn.aZombieKilled (theZ);
			checkUnlockAchi ();
		}
	}

	/// <summary>
	/// Counts each zombie the water kills; the saved total unlocks the achievement at 500.
	/// </summary>
	private void checkUnlockAchi(){
		string waterHistory = "WaterKilled";
		int waterCount = 0;
		if (PlayerPrefs.HasKey(waterHistory)) {
			waterCount = PlayerPrefs.GetInt (waterHistory);
		}
		waterCount++;
		PlayerPrefs.SetInt (waterHistory, waterCount);
		int waterNum = 500;

		if (waterCount >= waterNum) {
			ldb.unlockAchievement (ACV.Trap);
		}

	}
}
