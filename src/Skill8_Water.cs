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

	private void checkUnlockAchi(){
		string ach9Key = "WaterKilled";
		int ach9Count = 0;
		if (PlayerPrefs.HasKey(ach9Key)) {
			ach9Count = PlayerPrefs.GetInt (ach9Key);
		}
		ach9Count++;
		PlayerPrefs.SetInt (ach9Key, ach9Count);
		int ach9Num = 500;

		if (ach9Count >= ach9Num) {
			ldb.unlockAchievement (ACV.Trap);
		}

	}
}
