/*
 * Drives one pooled zombie through a time-based state machine. callMeUp resets it for a new spawn,
 * choosing a texture, a gesture id, a move animation and a speed scaled by level. Update then
 * moves it from Burrowing to Moving, walks it forward until its z reaches the attack line, and
 * repeats attacks that call GameControl.onHit. imHit switches it to PrepareToDie and plays
 * effects, after which Update deactivates it so the pool can reuse it.
 */
using UnityEngine;
using System.Collections;

public class ZControl : MonoBehaviour {

	//basic stuffs 
	public myState zState;
	int myLevel = 0;
	/// <summary>
	/// Idle has no branch in Update, so an Idle zombie stops moving and attacking and just holds
	/// its animation.
	/// </summary>
	public enum myState {Burrowing,Moving,Attacking,PrepareToDie,Idle};

	//texture 
	public Texture[] myTexture;
	public Renderer myBodyRender;

	//animation 
	float nextActionTime, attackDelay = 2f; 
	Vector3 myMove;
	string theNextAnim;
	Animation anim;
	public GameObject dieEffect, explodeEff;
	public bool iCanDie;

	//controller 
	public GameControl gControl;

	//gesture
	public int myID; 
	public GameObject gSign;
	public Sprite[] myGesture;
	public SpriteRenderer gShow;

	//sfx 
	float mySpeed = 1f;
	public PlayAudioClips sfx_groan, sfx_atk, sfx_hit;

	//--------------------------------------------------------
	public void callMeUp(int theLevel) {
		anim = GetComponent<Animation>();
		anim[CommonStats.anim_burrowUp].speed = 1.0f;
		anim[CommonStats.anim_burrowUp].time  = 0f;

		myLevel = theLevel;

		//choose random texture 
		myID = Random.Range(0, myGesture.Length);
		myBodyRender.material.mainTexture = myTexture[Random.Range(0, myTexture.Length)];

		//gesture 
		myID = Random.Range(0, myGesture.Length);
		gShow.sprite = myGesture[myID];
		gSign.SetActive(false);

		rotateToTarget();
		//animations 
		string[] whichGroup = null;
		// Levels 0 to 2 use the first move group, 3 to 5 the second, 6 and above the third; a
		// negative level falls into the first.
		if(theLevel < 3) {
			whichGroup = CommonStats.animMove0; 
		} else if (theLevel >= 3 && theLevel < 6) {
			whichGroup = CommonStats.animMove1;
		} else if(theLevel >= 6) {
			whichGroup = CommonStats.animMove2;
		}   
		theNextAnim = whichGroup[Random.Range(0, whichGroup.Length)];
		// Animations not named here keep the current mySpeed, which on a reused zombie is whatever
		// the last spawn left.
		if(theNextAnim == "simpleWalk" || theNextAnim == "funnyWalk") {
			mySpeed = Random.Range(CommonStats.speedNormal[0], CommonStats.speedNormal[1]);
		} else if(theNextAnim == "shamble" || theNextAnim == "crouchMove") {
			mySpeed = Random.Range(CommonStats.speedScare[0], CommonStats.speedScare[1]);
		} else if(theNextAnim == "run") {
			mySpeed = Random.Range(CommonStats.speedRun[0], CommonStats.speedRun[1]);
		} 

		//speed increase 6% for each level
		float levelBoost = 1f + (0.06f * theLevel);
		mySpeed = mySpeed * levelBoost; 

		myMove = new Vector3(0f, 0f, mySpeed); 
		// Movement starts at 90% of the burrow-up duration, a little before the animation ends.
		nextActionTime = Time.time + (CommonStats.dura_burrowUp * 0.9f);
		zState = myState.Burrowing;
	}

	public void rotateToTarget() {
		float spawnX = transform.position.x;
		float intendedX = 0f;
		// Aims by spawn side: x below -2 targets x in [-1, -0.4], above 2 targets [0.4, 1],
		// otherwise [-0.4, 0.4], always at the attack line's z.
		if (spawnX < -2f) {
			intendedX = Random.Range(-1f, -0.4f);
		} else if(spawnX > 2f) {
			intendedX = Random.Range(0.4f, 1f);
		} else if(spawnX >= -2f && spawnX <= 2f) {
			intendedX = Random.Range(-0.4f, 0.4f);
		}
		Vector3 target = new Vector3(intendedX, transform.position.y, CommonStats.attackPosi);
		transform.LookAt(target);
	}
	//--------------------------------------------------------
	void Update () {
		//burrowing
		if(zState == myState.Burrowing) {
			// gSign and iCanDie are only switched on here, so a burrowing zombie can't be matched
			// or killed by a gesture.
			if(Time.time >= nextActionTime) {
				zState = myState.Moving; 
				StartCoroutine(makeSomeNoise());
				gSign.SetActive(true); 
				anim.CrossFade(theNextAnim);
				iCanDie = true;
			}
		}

		//Moving
		if(zState == myState.Moving){
			// Translate moves along the zombie's own forward axis, set by LookAt, and stops once
			// world z reaches attackPosi.
			if(transform.position.z < CommonStats.attackPosi){
				//still move
				transform.Translate(myMove * Time.deltaTime);

				//idle or walkfunny
				if(!anim.IsPlaying(theNextAnim)) {
					anim.CrossFade(theNextAnim);
				}
			} else {
				//hmm ready to attack 
				zState = myState.Attacking;
				// The first attack starts at once; takeTheAttack then sets nextActionTime so later
				// ones come every attackDelay, 2 seconds.
				theNextAnim = CommonStats.animAttack[Random.Range(0, CommonStats.animAttack.Length)];
				StartCoroutine(takeTheAttack());
			}
		}

		//Attacking
		if(zState == myState.Attacking) {
			if(Time.time >= nextActionTime) { 
				StartCoroutine(takeTheAttack()); 
			}
		}

		//prepare to die -> die 
		if(zState == myState.PrepareToDie) {
			// Deactivating marks it free for getObjFromPool in ZSpawn.
			if(Time.time >= nextActionTime) {
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// While Moving it groans every 1.5 to 3.5 seconds by starting a new copy of itself; in
	/// Attacking or PrepareToDie it plays one sound. State is checked only on entry, so a groan
	/// already waiting still plays.
	/// </summary>
	IEnumerator makeSomeNoise() {
		if(zState == myState.Moving) {
			float delayNow = Random.Range(0.5f, 1f);
			yield return new WaitForSeconds(delayNow);
			sfx_groan.playNext();
			float delayNext = Random.Range(1f, 2.5f);
			yield return new WaitForSeconds(delayNext);
			StartCoroutine(makeSomeNoise());
		} else if (zState == myState.Attacking) {
			sfx_atk.playNext();
		} else if(zState == myState.PrepareToDie) {
			sfx_hit.playNext();
		}
	}

	IEnumerator takeTheAttack() {
		if(zState == myState.Attacking) {
			nextActionTime = Time.time + attackDelay; 

			anim.CrossFade(theNextAnim);

			// Damage lands 0.2 seconds after the swing begins, and only if the zombie is still
			// attacking then.
			yield return new WaitForSeconds(0.2f); 

			if(zState == myState.Attacking) {
				gControl.onHit();
			}

			//next atk
			StartCoroutine(makeSomeNoise());
		}
	}

	public void imHit() {
		// Clearing iCanDie first means later hits on the same zombie do nothing.
		if(iCanDie) {
		iCanDie = false;
		gSign.SetActive(false);
		int fallID = Random.Range(0, CommonStats.animFall.Length);
		theNextAnim = CommonStats.animFall[fallID];
		// The zombie stays visible for three times the fall animation's length before it is
		// deactivated.
		nextActionTime = Time.time + (CommonStats.duraFall[fallID] * 3f);
		zState = myState.PrepareToDie;

		StartCoroutine(makeSomeNoise());

		anim.CrossFade(theNextAnim);
		GameObject dieFX = CFX_SpawnSystem.GetNextObject(dieEffect);
		dieFX.transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);
		dieFX.SetActive(true);

		GameObject boom = CFX_SpawnSystem.GetNextObject(explodeEff);
		boom.transform.position = new Vector3(transform.position.x, 2f, transform.position.z);
		boom.SetActive(true);
		} 
	}

	//lock anim for dance
	public void changeToIdle() {
		zState = myState.Idle;
		anim.CrossFade(CommonStats.anim_idle);
	}

	public void changeToDance() {
		zState = myState.Idle;

		sfx_groan.StopAll();
		sfx_atk.StopAll();

		anim.CrossFade(CommonStats.anim_dance);
	}

	public void slowDown(float percen) {
		// Multiplies the current speed, so 0.5 halves it and repeated calls compound.
		mySpeed = mySpeed * percen;
		myMove = new Vector3(0f, 0f, mySpeed);
	}

	public void onResume() {
		nextActionTime += CommonStats.pausedTime;
	}
}
