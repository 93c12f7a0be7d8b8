/*
 * Moves a scene through loading, skill choice, play, pause and game over. Start enters Preing,
 * which shows the loading panel and has ZSpawn fill its pool. onPreloadComplete then shows skill
 * choice, and StartTheGame hands each chosen skill to a SkillLoader before starting the spawner.
 * Resume stores the pause length in CommonStats.pausedTime and calls onResume on the spawner and
 * on each loader. Losing the fifth life ends the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {

	public	enum	GameState{Preing, Playing, Pausing, GameOver}
	/// <summary>
	/// Static, so other scripts can read the current state; Start resets it to Preing on every
	/// scene load.
	/// </summary>
	public static GameState			gState = GameState.Playing;

	public	GameObject				_gstControl;
	public	GameObject				_loading;
	public	GameObject				_pause;
	public	GameObject				_gameover;
	public	GameObject				_playUI;
	public	GameObject				_ChooseSkill;

	public	PlayAudioClips			theBGM;
	public	ZSpawn					zControl;
	private	float					timeOnPause;

	int								myLife = 5;
	public	Image[]					hth;

	public	GameObject				bloodWall;

	public	SkillLoader[]			sLoader;
	public	bool					imInvicible;
	public	admobOnly				_AD;

	void Start () {
		Time.timeScale = 1.0f;
		onChangeState(GameControl.GameState.Preing);
	}

	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape during loading leaves to scene 0, during play it pauses, and in any other
			// state it does nothing.
			if(gState == GameState.Preing){
				_AD.destroyInter();
				Application.LoadLevel(0);
			}
			if(gState == GameState.Playing){
				onPause();
			}
		}
	}
	
	public	void	onPreloadComplete(){
		_loading.SetActive(false);
		_ChooseSkill.SetActive(true);

	}

	public	void	StartTheGame(){
		_ChooseSkill.SetActive(false);
		onChangeState(GameControl.GameState.Playing);
		//startGame
		for(int i=0; i<sLoader.Length; ++i){
			// Loader i takes the skill in slot i, so there can be no more loaders than the three
			// chosenSkill slots.
			sLoader[i].loadTheSkill(CommonStats.chosenSkill[i]);
			sLoader[i].gameStart();
		}
		zControl.startTheGame();
	}
	
	private	void	onChangeState(GameState changeTo){
		gState = changeTo;
		if(gState == GameState.Preing){
			Time.timeScale = CommonStats.normalTimeScale;
			_gstControl.SetActive(false);
			_playUI.SetActive(false);
			_pause.SetActive(false);
			_gameover.SetActive(false);
			_ChooseSkill.SetActive(false);
			_loading.SetActive(true);

			zControl.preloadPool();

		}
		else if(gState == GameState.Pausing){
			Time.timeScale = 0.0f;
			_playUI.SetActive(false);
			_gstControl.SetActive(false);
			_pause.SetActive(true);
			timeOnPause = Time.time;
			_AD.showTheInter();
		}
		else if(gState == GameState.Playing){
			Time.timeScale = CommonStats.normalTimeScale;
			_loading.SetActive(false);
			_gstControl.SetActive(true);
			_playUI.SetActive(true);
			_pause.SetActive(false);


		}
	}
	public	void	onHit(){
		if(myLife > 0 && !imInvicible){
			myLife --;
			// The heart dimmed is the one at the new life count. From 5 lives the first hit dims
			// hth[4], so hth needs five entries.
			hth[myLife].color = new Color(1.0f, 1.0f, 1.0f, 0.5f);


			if(myLife <= 0){
				_gstControl.SetActive(false);
				// GameOver is set directly because onChangeState has no branch for it.
				gState = GameState.GameOver;
				_playUI.SetActive(false);
				CFX_SpawnSystem.GetNextObject(bloodWall, true);
				StartCoroutine(makeGameOver());
			}
		}
	}
	
	IEnumerator	makeGameOver(){
		theBGM.makeFadeOut(2.0f, true);
		yield return new WaitForSeconds(0.6f);
		zControl.gamesOver();
		_gameover.SetActive(true);
	}
	
	public	void	onPause(){
		onChangeState(GameControl.GameState.Pausing);
	}
	public	void	onResume(){
		CommonStats.pausedTime = Time.time - timeOnPause;
		zControl.onResume();
		for(int i=0; i<sLoader.Length; ++i){
			sLoader[i].onResume();
		}
		onChangeState(GameControl.GameState.Playing);
	}
	public	void	onQuit(){
		_AD.destroyInter();
		Application.LoadLevel(0);
	}
	public	void	onRetry(){
		_AD.destroyInter();
		Application.LoadLevel(Application.loadedLevel);
	}
}
