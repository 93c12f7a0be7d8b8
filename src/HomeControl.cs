/*
 * Main menu. It activates the Google Play Games platform so Social calls go through it, opens the
 * tutorial on the first start and the play scene after that, opens the leaderboard and
 * achievements, and quits on Escape.
 */
using UnityEngine;

public class HomeControl : MonoBehaviour {
	
	public GameObject _Loading;
	private 	string 				scnPlay = "Play";
	private		string				scnHow	= "HowTo";
	private		string				firstPlayKey = "firstTimePlay";


	public		LDBandACHI			ldb;


	private void Awake()	{
		GooglePlayGames.PlayGamesPlatform.Activate();

		Time.timeScale = 1.0f;}
	
	
	public void clickStartGame()	{

		// HowTo writes this key after its last page.
		if(PlayerPrefs.HasKey(firstPlayKey)){
			Application.LoadLevel(scnPlay);
		}
		else{
			Application.LoadLevel(scnHow);
		}

		
		_Loading.SetActive(true);
	}
	public void clickHowTo()	{ 
		Application.LoadLevel(scnHow);
		_Loading.SetActive(true);
	}
	public void clickLeader()	{
		ldb.showSpecificLeaderBoard("LEADERBOARD_ID");
	}
	public void clickAchi()		{
		ldb.showAchievement();
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

}
