/*
 * A timed skill that switches the water trap on for 15 seconds while a UI bar drains, then hides
 * both. Setting skillHaveTime tells the loader this skill has a duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skill8_control : MonoBehaviour {

	public SkillLoader loaderControl;

	public Sprite myIcon;
	public float myRefillTime;
	private float endTime;
	private float remainTime = 15;
	private Image uiIcon;
	private RectTransform uiScale;
	private float fullScale = 360;
	private bool counting;
	public GameObject myWater;
	private ZSpawn spawn;

	private void giveItToMe(SkillLoader sk){
		loaderControl = sk;
		sk.getSkillInfo (myIcon, myRefillTime);
		uiIcon = sk.uiIcon;
		uiScale = sk.uiScale;
		sk.skillHaveTime = true;
		spawn = sk.spawnControl;
		myWater.GetComponent<Skill8_Water> ().ldb = sk.ldb;
	}

	private void useSkill(){
		myWater.SetActive (true);
		myWater.GetComponent<Skill8_Water> ().spawn = spawn;
		uiIcon.sprite = myIcon;
		uiScale.sizeDelta = new Vector2(fullScale, uiScale.sizeDelta.y);
		endTime = Time.time + remainTime;
		counting = true;
		loaderControl.uiDisplay.SetActive(true);
		loaderControl.hasJustUsed ();
	}

	private void Update(){
		if (counting) {
			if(Time.time < endTime){
				// Width falls linearly from fullScale to 0; with 5 s of 15 left it is 5 × 360 / 15
				// = 120.
				float f = (endTime - Time.time) * fullScale / remainTime;
				uiScale.sizeDelta = new Vector2(f, uiScale.sizeDelta.y);
			} else {
				counting = false;
				loaderControl.uiDisplay.SetActive(false);
				myWater.SetActive (false);
			}
		}
	}
	private void onResume(){
		// Moves the deadline later by CommonStats.pausedTime, so the water and the bar last that
		// much longer.
		endTime = endTime + CommonStats.pausedTime;
	}
}
