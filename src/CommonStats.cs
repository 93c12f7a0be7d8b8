/*
 * Shared static tuning and cross-scene state: spawn columns, wave pacing, animation clip names
 * with their lengths, and speed pairs. ChooseSkill writes chosenSkill and GameControl reads it to
 * load skills. GameControl also writes pausedTime on resume.
 */
using UnityEngine;

public class CommonStats {


	/// <summary>
	/// Seconds between pausing and resuming, set by GameControl.onResume.
	/// </summary>
	public	static	float		pausedTime;

	public	static	float					attackPosi = -1.5f;
	/// <summary>
	/// Thirteen x positions, one unit apart, from -6 to 6.
	/// </summary>
	public	static	float[]					spawnX = {
		-6.0f, -5.0f, -4.0f, -3.0f, -2.0f, -1.0f, 0.0f, 1.0f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f
	};

	/// <summary>
	/// Three slots, matching the three-pick limit in ChooseSkill.
	/// </summary>
	public	static	int[]					chosenSkill = new int[3];

	public	static	float					normalTimeScale = 1.0f;
	public	static	float					rateOfWave = 0.8f; 	//between 0.5f to 0.8f : morre faster morr intense;
	public	static	int						waveMin = 2;
	public	static	int						waveMax = 6;


	public	static	string					anim_burrowUp = "burrowUp";
	/// <summary>
	/// Each dura_ value is the length in seconds of the anim_ name just above it.
	/// </summary>
	public	static	float					dura_burrowUp = 3.09f;

	public	static	string					anim_idle = "idle_scratchHead";
	public	static	float					dura_idle = 1.2f;

	public	static	string					anim_dance = "danceThriller";
	public	static	float					dura_dance = 4.0f;




	public	static	string[]				animMove0 = {
		"crouchMove", "simpleWalk", "shamble", "funnyWalk"
	};
	public	static	string[]				animMove1 = {
		"shamble", "shamble", "simpleWalk", "funnyWalk", "crouchMove", "crouchMove", "run"
	};
	/// <summary>
	/// Repeated names weight any uniform pick: here run fills 3 of the 10 slots.
	/// </summary>
	public	static	string[]				animMove2 = {
		"simpleWalk", "shamble", "shamble", "funnyWalk", "crouchMove", "crouchMove", "crouchMove", "run", "run", "run"
	};

	public	static	float[]					speedNormal = {
		0.8f, 1.1f
	};
	public	static	float[]					speedScare = {
		1.0f, 1.4f
	};
	public	static	float[]					speedRun = {
		1.5f, 2.0f
	};

	public	static	string[]				animFall = {
		"fallToBack", "fallToFace"
	};
	/// <summary>
	/// Lined up by index with animFall.
	/// </summary>
	public	static	float[]					duraFall = {
		0.27f, 0.28f
	};

	public 	static	string[]				animAttack = {
		"attack1",
		"attack2"
	};

	public	static	string[]				animHit = {
		"hit1", "hit2"
	};
	public	static	string				anim_jump = "jump";
	public	static	float				dura_jump = 0.29f;


}
