/*
 * A timed skill that sets the game controller's imInvicible flag for 15 seconds while a UI bar
 * shrinks, clearing both when time runs out. Each use also adds one to a saved achievement
 * counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skill_invi : MonoBehaviour {

	public SkillLoader loaderControl;
	public Sprite myIcon;
	public float myRefillTime;
	private float endTime;
	private float remainTime = 15;
	private Image uiIcon;
	private RectTransform uiScale;
	private float fullScale = 360;
	private ZSpawn spawn;
	private bool counting;
	private LDBandACHI ldb;

	private void giveItToMe(SkillLoader sk){
		loaderControl = sk;
		sk.getSkillInfo (myIcon, myRefillTime);
		uiIcon = sk.uiIcon;
		uiScale = sk.uiScale;
		spawn = sk.spawnControl;
		sk.skillHaveTime = true;
		ldb = sk.ldb;
	}

	private void useSkill(){
		spawn.gControl.imInvicible = true;
		uiIcon.sprite = myIcon;
		uiScale.sizeDelta = new Vector2(fullScale, uiScale.sizeDelta.y);
		endTime = Time.time + remainTime;
		counting = true;
		loaderControl.uiDisplay.SetActive(true);
		loaderControl.hasJustUsed ();
		checkUnlockAchi ();
	}

	private void Update(){
		if (counting) {
			if(Time.time < endTime){
				// Same linear drain as the water skill: width equals remaining seconds × 360 / 15.
				float f = (endTime - Time.time) * fullScale / remainTime;
				uiScale.sizeDelta = new Vector2(f, uiScale.sizeDelta.y);
			} else {
				counting = false;
				loaderControl.uiDisplay.SetActive(false);
				spawn.gControl.imInvicible = false;
			}
		}
	}

	private void onResume(){
		// Moves the deadline later by CommonStats.pausedTime, so the flag and the bar last that
		// much longer.
		endTime = endTime + CommonStats.pausedTime;
	}
	/// <summary>
	/// Counts casts; the 20th and every later cast call unlockAchievement.
	/// </summary>
	private void checkUnlockAchi(){
		string invisibleHistory = "InvisibleHistory";
		int invisibleCount = 0;
		if (PlayerPrefs.HasKey(invisibleHistory)) {
			invisibleCount = PlayerPrefs.GetInt (invisibleHistory);
		}
		invisibleCount++;
		PlayerPrefs.SetInt (invisibleHistory, invisibleCount);
		int invisibleNum = 20;

		if (invisibleCount >= invisibleNum) {
			ldb.unlockAchievement (ACV.Invisible);
		}
	}	
}
