/*
 * Calls slowDown(0.5f) on every current zombie, killable or not, and puts a ground-level effect
 * under each; with no zombies present nothing happens and the skill is not marked used.
 */
using UnityEngine;

public class Skill7_Slow : MonoBehaviour {

	public SkillLoader loaderControl;
	public Sprite myIcon;
	public float myRefillTime;
	private ZSpawn spawn;
	public GameObject sfx;
	private LDBandACHI ldb;

	private void giveItToMe(SkillLoader sk){
		loaderControl = sk;
		sk.getSkillInfo (myIcon, myRefillTime);
		spawn = sk.spawnControl;
		CFX_SpawnSystem.PreloadObject (sfx, 20);
		ldb = sk.ldb;
	}

	private void useSkill(){
		if (spawn.currentZombie.Count > 0) {
			foreach (GameObject theZ in spawn.currentZombie) {
				theZ.GetComponent<ZControl> ().slowDown (0.5f);

				GameObject theFX = CFX_SpawnSystem.GetNextObject (sfx, false);
				Vector3 zPos = theZ.transform.position;
				theFX.transform.position = new Vector3 (zPos.x, 0, zPos.z);
				theFX.SetActive (true);
			}
				
			loaderControl.hasJustUsed ();
			checkUnlockAchi ();
		}
	}

	/// <summary>
	/// Counts casts, not zombies: the saved total rises by one per use and the achievement unlock
	/// is called from the 20th use on.
	/// </summary>
	private void checkUnlockAchi(){
		string slowHistory = "SlowDownHistory";
		int slowCount = 0;
		if (PlayerPrefs.HasKey(slowHistory)) {
			slowCount = PlayerPrefs.GetInt (slowHistory);
		}
		slowCount++;
		PlayerPrefs.SetInt (slowHistory, slowCount);
		int slowNum = 20;

		if (slowCount >= slowNum) {
			ldb.unlockAchievement (ACV.Slowmo);
		}

	}	

}
