/*
 * Teleport skill that SkillLoader instantiates and drives through SendMessage: giveItToMe links it
 * to the loader, the spawner and the achievement object, and useSkill pushes every current zombie
 * 8 units back along z, re-aims it and plays an effect at its new spot. After a use it restarts
 * the loader's cooldown and adds one to a teleport count kept in PlayerPrefs.
 */
using UnityEngine;

public class Skill1_Tele : MonoBehaviour {

	public SkillLoader loaderControl; 

	public Sprite myIcon;
	public float myRefillTime;

	public GameObject sfx;
	ZSpawn spawn;

	LDBandACHI ldb;
	

	void giveItToMe(SkillLoader sk) {
		loaderControl = sk;
		sk.getSkillInfo(myIcon, myRefillTime);
		spawn = sk.spawnControl;
		CFX_SpawnSystem.PreloadObject(sfx, 20);
		ldb = sk.ldb; 
	}

	void useSkill() {
		// With no zombies on the field nothing happens and the cooldown is not restarted, so the
		// skill stays ready.
		if(spawn.currentZombie.Count > 0) {
			foreach(GameObject zom in spawn.currentZombie) {
				Vector3 target = new Vector3(0f, zom.transform.position.y, CommonStats.attackPosi);
				transform.LookAt(target);
				Vector3 pos = zom.transform.position;
				pos.z -= 8f;
				zom.transform.position = pos;

				zom.GetComponent<ZControl>().rotateToTarget();

				GameObject apf = CFX_SpawnSystem.GetNextObject(sfx);
				Vector3 zPos = zom.transform.position;
				apf.transform.position = new Vector3(zPos.x, 0.5f, zPos.z); 
				apf.SetActive(true);
			}

			//reset skil 
			loaderControl.hasJustUsed();

			checkUnlockAchi();
		}
	}

	void checkUnlockAchi() {
		//how many telepot has been made ? 
		//telepot achi 
		string thisAchi = "TeleportHistory";
		int howMany = 0; 
		if(PlayerPrefs.HasKey(thisAchi)) {
			howMany = PlayerPrefs.GetInt(thisAchi);
		}
		// The count persists across sessions; from the 20th teleport on, every use calls
		// unlockAchievement again.
		howMany++; 
		PlayerPrefs.SetInt(thisAchi, howMany);
		int needed = 20;
		if(howMany >= needed) {
			ldb.unlockAchievement(ACV.Teleportation);
		}
	}

}
