/*
 * Loads a skill prefab from Resources by id and shows its cooldown as a bar growing from 0 to 130
 * units high, faint while filling and opaque once ready. The skill reports its icon and refill
 * time back through getSkillInfo. onUse forwards to the skill only when ready, the skill calls
 * hasJustUsed to restart the cycle, and onResume shifts both timers by the paused time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillLoader : MonoBehaviour {

	public Image sIcon, uiIcon;
	public RectTransform uiScale;
	float fullFillHeight = 130f;
	bool imReady = false;

	public RectTransform backFill;
	Image imgBackFill;
	float refillTime;
	float nextFullTime, startCountTime;

	public GameObject mySkillOBJ;
	public GameObject uiDisplay;
	public bool skillHaveTime;

	public ZSpawn spawnControl;
	public LDBandACHI ldb;

	public void loadTheSkill(int sid) {
		backFill.sizeDelta = new Vector2(backFill.sizeDelta.x, 0f);
		imgBackFill = backFill.gameObject.GetComponent<Image>();
		imgBackFill.color = new Color(1f, 1f, 1f, 0.3f);

		string thePath = "Skills/skill" + sid.ToString();
		GameObject theSkill = Resources.Load<GameObject>(thePath);
		mySkillOBJ = Instantiate(theSkill);
		// SendMessage runs the skill's giveItToMe right away, and that calls getSkillInfo, so
		// refillTime is set before gameStart reads it.
		mySkillOBJ.SendMessage("giveItToMe", GetComponent<SkillLoader>());
	}

	public void getSkillInfo(Sprite si, float rft) {
		sIcon.sprite = si;
		refillTime = rft;
	}

	public void gameStart() {
		startCountTime = Time.time;
		nextFullTime = Time.time + refillTime;
	}
	void Update () {
	
		if(GameControl.gState == GameControl.GameState.Playing) {
			//not ready
			if(!imReady){ 

				//not full
				if(Time.time < nextFullTime) {
					// Bar height grows linearly with elapsed time: with refillTime 10, five
					// seconds in gives 5 * 130 / 10 = 65.
					float percen = (Time.time - startCountTime) * fullFillHeight / refillTime; 
					backFill.sizeDelta = new Vector2(backFill.sizeDelta.x, 
						percen);
				} else {
						// Once ready, Update leaves the bar alone until hasJustUsed clears
						// imReady.
						imReady = true; 
						imgBackFill.color = new Color(1f,1f,1f,1f);
				}
			}
		}
	}

	public void onUse() {
		if(imReady) {
			mySkillOBJ.SendMessage("useSkill"); 
		}
	}

	public void hasJustUsed() {
		startCountTime = Time.time;
		nextFullTime = Time.time + refillTime; 
		imReady = false;

		backFill.sizeDelta = new Vector2(backFill.sizeDelta.x, 0f);
		imgBackFill.color = new Color(1f, 1f, 1f, 0.3f);
	}

	public void onResume() {
		nextFullTime += CommonStats.pausedTime;
		startCountTime += CommonStats.pausedTime;
		// Only skills flagged skillHaveTime receive onResume, since only they keep timers of their
		// own.
		if(skillHaveTime) {
			mySkillOBJ.SendMessage("onResume"); 
		}
	}

}
