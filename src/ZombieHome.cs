/*
 * Runs a decorative zombie through a random animation loop: it starts burrowing, then alternates
 * between a random idle clip and a random dance clip, each held for its listed duration. A random
 * body texture is picked once in Start.
 */
using UnityEngine;

public class ZombieHome : MonoBehaviour {

	public enum myState {
		Burrowing = 0,
		Dancing = 1,
		Idle = 2,
	}

	public myState zState;
	private float nextActionTime;
	private string theNextAnim;
	private Animation anim;
	/// <summary>
	/// idleAnim/idleDura and danceAnim/danceDura are parallel arrays: one random index picks both a
	/// clip and how long it lasts, so each pair must have equal length.
	/// </summary>
	private string[] idleAnim = new string[] {"idle_lookAround", "idle_scratchHead"};
	private float[] idleDura = new float[] {2.29f, 1.2f};
	private string[] danceAnim = new string[] {"happy", "danceThriller"};
	private float[] danceDura = new float[] {2.14f, 4f};

	public Texture[] myTexture;
	public Renderer myBodyRender;

		
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation> ();
		myBodyRender.material.mainTexture = myTexture[Random.Range(0, myTexture.Length)];
		nextActionTime = Time.time + CommonStats.dura_burrowUp * 0.9f;
		zState = myState.Burrowing;
	}
	
	// Update is called once per frame
	void Update () {
		if(zState == myState.Burrowing || zState == myState.Dancing){
			if (Time.time >= nextActionTime) {
				switchAnim (myState.Idle, idleAnim, idleDura);
			} 
		}
		if (zState == myState.Idle) {
			if (Time.time >= nextActionTime) {
				switchAnim (myState.Dancing, danceAnim, danceDura);
			} 
		}
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so aIndex stays inside both arrays.
	/// </summary>
	void switchAnim(myState nState, string[] aLib, float[] dLib){
		int aIndex = Random.Range (0, aLib.Length);
		theNextAnim = aLib[aIndex];
		nextActionTime = Time.time + dLib[aIndex];
		anim.CrossFade (theNextAnim);
		zState = nState;
	}
}
