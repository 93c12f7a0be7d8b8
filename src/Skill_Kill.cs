/*
 * Kills zombies at once: with killAll every killable one, otherwise up to zAmount picked at
 * random, placing an effect at each and reporting each kill to ZSpawn. achiID chooses the saved
 * counter, threshold and achievement; values other than 0, 1 and 2 record nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Skill_Kill : MonoBehaviour {

	public SkillLoader loaderControl;
	private ZSpawn spawn;
	public Sprite myIcon;
	public float myRefillTime;
	public GameObject sfx;
	public randomizeArray rdma;
	public int zAmount = 5;

	public bool killAll;

	public int achiID;
	private LDBandACHI ldb;

	/// <summary>
	/// Preloads 20 effect objects in kill-all mode and zAmount otherwise.
	/// </summary>
	private void giveItToMe(SkillLoader sk){
		loaderControl = sk;
		sk.getSkillInfo (myIcon, myRefillTime);
		spawn = sk.spawnControl;
		if (killAll) {
			CFX_SpawnSystem.PreloadObject (sfx, 20);
		} else {
			CFX_SpawnSystem.PreloadObject (sfx, zAmount);
		}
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
			int usedTime = 0;
			if(this.killAll){
				foreach(GameObject theZ in candidate){
					if (theZ.GetComponent<ZControl>().iCanDie) {
						theZ.GetComponent<ZControl>().imHit ();

						GameObject theFX = CFX_SpawnSystem.GetNextObject (sfx, false);
						Vector3 zPos = theZ.transform.position;
						theFX.transform.position = new Vector3(zPos.x, 0, zPos.z);
						theFX.SetActive (true);

						spawn.aZombieKilled (theZ);
						usedTime++;
					}
				}
			} else {

				// A shuffled 0..n-1 index array picks each zombie at most once; e.g. 8 candidates
				// with zAmount 5 kills 5.
				int[] ranKeys = rdma.creatAnSimpleIntArray (candidate.Count);
				ranKeys = rdma.shuffleInt (ranKeys);

				int zRound = candidate.Count;
				if (candidate.Count > zAmount) {
					zRound = zAmount;
				}
				for (int i = 0; i < zRound; i++) {
					GameObject theZ = candidate [ranKeys [i]];
					if (theZ.GetComponent<ZControl>().iCanDie) {
						theZ.GetComponent<ZControl> ().imHit ();

						GameObject theFX = CFX_SpawnSystem.GetNextObject (sfx, false);
						Vector3 zPos = theZ.transform.position;
						// The effect sits at height 1 here, but at 0 in kill-all mode.
						theFX.transform.position = new Vector3(zPos.x, 1, zPos.z);
						theFX.SetActive (true);

						spawn.aZombieKilled (theZ);
						usedTime++;
					}
				}
			}
			loaderControl.hasJustUsed ();
			if (achiID == 0) {
				checkUnlockAchi ("WindKilled", usedTime, 100);
			} else if (achiID == 1) {
				checkUnlockAchi ("EarthKilled", usedTime, 500);
			} else if (achiID == 2) {
				checkUnlockAchi ("FireKilled", usedTime, 100);
			}
		}


	}
	/// <summary>
	/// Adds this use's kills to the PlayerPrefs total under historyKey and unlocks once the total
	/// reaches unlockNum.
	/// </summary>
	private void checkUnlockAchi(string historyKey, int added, int unlockNum){
		int killCount = 0;
		if (PlayerPrefs.HasKey(historyKey)) {
			killCount = PlayerPrefs.GetInt (historyKey);
		}
		killCount += added;
		PlayerPrefs.SetInt (historyKey, killCount);

		if (killCount >= unlockNum) {
			// The array is indexed by achiID, so its order must match the 0, 1, 2 branches that
			// chose the key: wind, earth, fire.
			ldb.unlockAchievement (new string[] {ACV.WindSurfer, ACV.EarthPower, ACV.Pyromancer}[achiID]);
		}
	}	
}
