/*
 * Strikes up to zAmount randomly chosen killable zombies: each is locked out of further hits,
 * frozen idle under an effect, then sunk into the ground before ZSpawn is told of the kill.
 * giveItToMe must run before useSkill to supply the spawner and achievement handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill2_Light : MonoBehaviour {

	private ZSpawn spawn;
	public SkillLoader loaderControl;
	public Sprite myIcon;
	public float myRefillTime;
	public GameObject sfx;
	public randomizeArray rdma;

	private float lightDura = 3;
	private float rateCross = 0.9f;
	public int zAmount = 5;

	private LDBandACHI ldb;

	/// <summary>
	/// Preloads zAmount effect objects, the most that one use can place.
	/// </summary>
	private void giveItToMe(SkillLoader sk){
		loaderControl = sk;
		sk.getSkillInfo (myIcon, myRefillTime);
		spawn = sk.spawnControl;
		CFX_SpawnSystem.PreloadObject (sfx, zAmount);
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
			// A shuffled 0..n-1 index array gives distinct picks; with 8 candidates and zAmount 5,
			// five random zombies are hit.
			int[] ranKeys = rdma.creatAnSimpleIntArray (candidate.Count);
			ranKeys = rdma.shuffleInt (ranKeys);

			int zRound = candidate.Count;
			if (candidate.Count > zAmount) {
				zRound = zAmount;
			}

			int usedSkill = 0;

			for (int i = 0; i < zRound; i++) {
				GameObject theZ = candidate [ranKeys [i]];
				if (theZ.GetComponent<ZControl> ().iCanDie) {
					// Clearing iCanDie first keeps any skill that filters on it from choosing this
					// zombie while its coroutine runs.
					theZ.GetComponent<ZControl>().iCanDie = false;
					theZ.GetComponent<ZControl> ().gSign.SetActive (false);
					theZ.GetComponent<ZControl> ().changeToIdle ();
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

		Animation anim = theZ.GetComponent<Animation>();
		GameObject theFX = CFX_SpawnSystem.GetNextObject (sfx, false);
		Vector3 zPos = theZ.transform.position;
		theFX.transform.position = new Vector3(zPos.x, 0, zPos.z);
		theFX.SetActive (true);

		yield return new WaitForSeconds (CommonStats.dura_idle);
		anim.Play (CommonStats.anim_burrowUp);
		// Speed -1 starting from the clip's end plays burrow-up backwards, so the zombie sinks.
		anim [CommonStats.anim_burrowUp].speed = -1;
		anim [CommonStats.anim_burrowUp].time = anim [CommonStats.anim_burrowUp].length;

		yield return new WaitForSeconds (CommonStats.dura_burrowUp);
		theBGM.makeFadeIn (1);
		theZ.SetActive (false);
		spawn.aZombieKilled (theZ);
	}
	/// <summary>
	/// Adds this use's hits to a PlayerPrefs total; at 100 or more the achievement unlocks, e.g. 98
	/// saved plus 3 hits gives 101.
	/// </summary>
	private void checkUnlockAchi(int added){
		string lightHistory = "LightHistory";
		int lightCount = 0;
		if (PlayerPrefs.HasKey(lightHistory)) {
			lightCount = PlayerPrefs.GetInt (lightHistory);
		}
		lightCount += added;
		PlayerPrefs.SetInt (lightHistory, lightCount);
		int lightNum = 100;

		if (lightCount >= lightNum) {
			ldb.unlockAchievement (ACV.Lightning);
		}

	}	
}
