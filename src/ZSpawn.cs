/*
 * Spawns zombies in waves from two pre-built pools of 30 male and 30 female objects. preloadPool
 * must run first; it tells GameControl when done, and startTheGame then begins the wave coroutine.
 * Each wave draws a random size that grows with waveCount, and the next wave starts when
 * aliveInWave falls to zero. A matching gesture kills the eligible zombie nearest the attack line,
 * and currentZombie lists the zombies that are alive and in play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ZSpawn : MonoBehaviour {

	//zombies 
	public List<GameObject> currentZombie; 

	/// <summary>
	/// An object counts as free when inactive; ZControl deactivates itself after dying.
	/// </summary>
	GameObject[] mPool, fPool;
	public GameObject prfMale, prfFemale;
	public GameObject contain_current, contain_pool;
	public GameObject appearFX;

	//cross script
	public GameControl gControl; 

	//wave
	int waveCount = 0;
	int waveAmount, aliveInWave;
	public Text waveText;
	float nextSpawnTime;

	//stats 
	public int zKilled = 0;

	//--------------------------------------------------------
	//instantitating the pool first
	public void preloadPool() {
		currentZombie = new List<GameObject>();
		int poolSize = 30; 
		mPool = new GameObject[poolSize]; 
		fPool = new GameObject[poolSize]; 

		for(int i=0; i<poolSize; i++) {
			mPool[i] = Instantiate(prfMale); 
			mPool[i].transform.parent = contain_pool.transform;
			fPool[i] = Instantiate(prfFemale); 
			fPool[i].transform.parent = contain_pool.transform;
		}

		gControl.onPreloadComplete();
	}

	public void startTheGame() {
		StartCoroutine(takeTheSpawn());	
	}
	//--------------------------------------------------------
	IEnumerator takeTheSpawn() {
		yield return new WaitForSeconds(0.5f);

		//show waves 
		waveText.text = "WAVE " + (waveCount+1).ToString();

		//how many
		float addAmount = CommonStats.rateOfWave * waveCount;
		int minAmount = CommonStats.waveMin + (int)addAmount;
		int maxAmount = CommonStats.waveMax + (int)addAmount;
		waveAmount = Random.Range(minAmount, maxAmount);

		// Set before spawning starts, so kills during the spawn loop already count down toward the
		// next wave.
		aliveInWave = waveAmount;

		yield return new WaitForSeconds(1.5f);

		waveText.text = string.Empty;

		//instantiating 
		for(int i=0; i<waveAmount; i++) {

			int zsex = Random.Range(0, 2);
			GameObject[] poolToChoose = null; 
			if(zsex == 0) {
				poolToChoose = mPool; 
			}else {
				poolToChoose = fPool;
			}

			GameObject theZombie = getObjFromPool(poolToChoose);
			if(theZombie) {

				setPosiForZ(theZombie); 
				theZombie.SetActive(true);

				// The wave index is the zombie level, so the first wave spawns level 0 zombies.
				theZombie.GetComponent<ZControl>().callMeUp(waveCount);
				theZombie.GetComponent<ZControl>().gControl = gControl;

				currentZombie.Add(theZombie);

				theZombie.transform.parent = contain_current.transform;

				GameObject apf = CFX_SpawnSystem.GetNextObject(appearFX);
				apf.transform.position = new Vector3(theZombie.transform.position.x, 0.1f, theZombie.transform.position.z);
				apf.SetActive(true);

				float delayBetween = Random.Range(0.2f, 0.8f);
				// The pause only follows a successful spawn; a failed one moves on at once.
				yield return new WaitForSeconds(delayBetween);
			} else {
				// A zombie that isn't spawned doesn't count as alive in this wave.
				aliveInWave--;
				// If this brings the count to zero, a new wave coroutine starts while this loop
				// keeps running.
				checkWave();
			}
		}
	}

	GameObject getObjFromPool(GameObject[] thePool) {
		GameObject thatZ = null;
		for(int i=0; i<thePool.Length; i++) {
			if(!thePool[i].activeSelf) {
				thatZ = thePool[i]; 
				break;
			} 
		}
		if(!thatZ) { 
			Debug.Log("ZOM null"); 
		}
		return thatZ;
	}

	void setPosiForZ(GameObject theZ) {
		float posiX = CommonStats.spawnX[Random.Range(0, CommonStats.spawnX.Length)];
		float posiY = prfMale.transform.position.y;
		// z is drawn between -12 and -7, behind the attack line.
		float posiZ = Random.Range(-7f, -12f);
		theZ.transform.position = new Vector3(posiX, posiY, posiZ);
	}
	//--------------------------------------------------------
	public void aGestureMatch(int gID){
		List<GameObject> matchedZ = new List<GameObject>(); 

		//take out the zombie match the id
		for(int i=0; i<currentZombie.Count; i++) {
			ZControl zCon = currentZombie[i].GetComponent<ZControl>();
			// Matches on the gesture id that callMeUp picked for each zombie.
			if(zCon.myID == gID) {
				matchedZ.Add(currentZombie[i]);
			}
		}

		//there some in the list 
		if(matchedZ.Count > 0) {
			
			// toKill keeps 100 as a marker for none chosen. The loop keeps the largest z, the one
			// nearest the attack line, among zombies that can still die; with equal z the later
			// one wins, and any with z below -50 are never picked.
			int toKill = 100;
			float theZ = -50f;
			for(int j=0; j<matchedZ.Count; j++) {
				//match and isnt onedead
				if(matchedZ[j].transform.position.z >= theZ
					&& matchedZ[j].GetComponent<ZControl>().iCanDie) {

					theZ = matchedZ[j].transform.position.z;
					toKill = j; 
				}
			}
				
			// The index check catches the no-match marker; the object test rejects a destroyed
			// GameObject.
			if(toKill < matchedZ.Count && matchedZ[toKill]) {
				matchedZ[toKill].GetComponent<ZControl>().imHit();
				aZombieKilled(matchedZ[toKill]);
			}
		} 
	}

	public void aZombieKilled(GameObject thatZombie) {
		// Once removed, the zombie is no longer teleported, resumed or matched, though it stays
		// visible until it deactivates itself.
		currentZombie.Remove(thatZombie);

		aliveInWave--;
		zKilled++;
	
		checkWave(); 
	}

	void checkWave() {
		if(aliveInWave <= 0) {
			waveCount++;
			StartCoroutine(takeTheSpawn());
		} 
	}

	//--------------------------------------------------------
	public void onResume() {
		nextSpawnTime += CommonStats.pausedTime;

		//refresh all z 
		foreach(GameObject eachZ in currentZombie) {
			eachZ.GetComponent<ZControl>().onResume();
		}
	}
	//--------------------------------------------------------
	public void gamesOver() { 
		// Hides every spawned zombie at once by deactivating their shared parent.
		contain_current.SetActive(false); 
	}
}
