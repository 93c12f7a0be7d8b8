/*
 * Runs when a game ends. It compares the game's kill count with the stored best and posts a new
 * best to the leaderboard. It then adds the kills to a lifetime total that drives the kill
 * achievements and shows an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour {

	public	Text					txtScore;
	public	ZSpawn					zpa;
	public	LDBandACHI				ldb;
	public	admobOnly				_AD;

	string 							sKey = "ZombieBest";
	string							lID = "LEADERBOARD_ID";


	void Start () {
		Time.timeScale = 1.0f;
		int theScore = zpa.zKilled;
		int bestScore = 0;
		if(PlayerPrefs.HasKey(sKey)){
			bestScore = PlayerPrefs.GetInt(sKey);
		}

		if(theScore > bestScore){
			txtScore.text = "ZOMBIE KILLED: " + theScore.ToString() + "\nnew best score";
			PlayerPrefs.SetInt(sKey, theScore);
			ldb.postScoreToLeaderBoard(theScore, lID);
		}
		else{
			// Reached only when the game did not beat the stored best; with no earlier best, this
			// means zero kills.
			if(bestScore > 0){
				txtScore.text = "ZOMBIE KILLED: " + theScore.ToString() + "\nbest score:" + bestScore.ToString();
			}
			else{
				txtScore.text = "NO SCORE";
			}
		}

		//CHECK ACHIEVEMENT
		int cur = 0;
		if(PlayerPrefs.HasKey(ACV.killKey)){
			cur = PlayerPrefs.GetInt(ACV.killKey);
		}
		int total = cur + theScore;
		PlayerPrefs.SetInt(ACV.killKey, total);

		// Unlocks every threshold the lifetime total has reached, again on each game end, and
		// stops at the first one still out of reach.
		for(int i=0; i<ACV.killStep.Length; ++i){
			if(total >= ACV.killStep[i]){
				ldb.unlockAchievement(ACV.killAchiID[i]);
			}
			else{
				break;
			}
		}

		_AD.showTheInter();
	}

	public	void	onReplay(){
		_AD.destroyInter();
		Application.LoadLevel(Application.loadedLevel);
	}
	public	void	onQuit(){
		_AD.destroyInter();
		Application.LoadLevel(0);
	}

	public	void	onLeader(){
		ldb.showSpecificLeaderBoard(lID);
	}

}
