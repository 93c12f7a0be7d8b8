/*
 * Makes every killable zombie dance, then sinks it into the ground and reports the kill to ZSpawn,
 * one coroutine per zombie. giveItToMe must run first to supply the spawner and achievement
 * handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill4_Mind : MonoBehaviour {

	public SkillLoader loaderControl;
	public Sprite myIcon;
	public float myRefillTime;
	private ZSpawn spawn;

	private LDBandACHI ldb;

	private void giveItToMe(SkillLoader sk){
		loaderControl = sk;
		sk.getSkillInfo (myIcon, myRefillTime);
		spawn = sk.spawnControl;
		ldb = sk.ldb;
	}

	private void useSkill(){
		List<GameObject> candidate = new List<GameObject> ();

		for(int i = 0 ; i < spawn.currentZombie.Count ; i ++){
			if (spawn.currentZombie[i].GetComponent<ZControl>().iCanDie) {
				candidate.Add (spawn.currentZombie [i]);
			}
		}

		if (candidate.Count > 0) {
			int usedSkill = 0;
			// All candidates are taken, not a random subset; clearing iCanDie keeps them from
			// being picked again while they dance.
			foreach (GameObject theZ in candidate) {
				if (theZ.GetComponent<ZControl> ().iCanDie) {
					theZ.GetComponent<ZControl>().iCanDie = false;
					theZ.GetComponent<ZControl> ().gSign.SetActive (false);
					theZ.GetComponent<ZControl> ().changeToDance ();
					StartCoroutine (processTheSkill (theZ));
					usedSkill++;
				}
			}

			loaderControl.hasJustUsed ();
			checkUnlockAchi (usedSkill);
		}


	}

	private IEnumerator processTheSkill(GameObject theZ){

		PlayAudioClips theBGM = spawn.gControl.theBGM;
		theBGM.makeFadeOut (0.5f, true);

		GetComponent<AudioSource>().Play ();

		yield return new WaitForSeconds (CommonStats.dura_dance);
		Animation anim = theZ.GetComponent<Animation> ();
		anim.Play (CommonStats.anim_burrowUp);
		anim [CommonStats.anim_burrowUp].speed = -1;
		// Starting at the clip's end with speed -1 plays the burrow-up clip backwards.
		anim [CommonStats.anim_burrowUp].time = anim [CommonStats.anim_burrowUp].length;

		// The zombie is removed after 0.9 × dura_burrowUp rather than the full duration.
		yield return new WaitForSeconds (CommonStats.dura_burrowUp * 0.9f);
		theBGM.makeFadeIn (1);
		theZ.SetActive (false);
		spawn.aZombieKilled (theZ);
	}
	/// <summary>
	/// Adds the dancers to a saved total; 500 unlocks the achievement, e.g. 490 saved plus 12 now
	/// gives 502.
	/// </summary>
	private void checkUnlockAchi(int added){
		string dancingHistory = "DancingHistory";
		int danceCount = 0;
		if (PlayerPrefs.HasKey(dancingHistory)) {
			danceCount = PlayerPrefs.GetInt (dancingHistory);
		}
		danceCount += added;
		PlayerPrefs.SetInt (dancingHistory, danceCount);
		int danceNum = 500;

		if (danceCount >= danceNum) {
			ldb.unlockAchievement (ACV.MindMaster);
		}

	}	
}
