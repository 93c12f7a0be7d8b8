/*
 * Wraps the Social API for leaderboards and achievements. It signs in at Start. When loggedIn is
 * false, each call authenticates first and then calls itself again. Failed logins and failed
 * reports are retried by recursion, with counters that reset only on success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class LDBandACHI : MonoBehaviour {

	/// <summary>
	/// Set only by authentication callbacks; nothing here clears it.
	/// </summary>
	bool	loggedIn;
	int		logInRetry;//... 3 maximummmmm
	/// <summary>
	/// Shared by score posts and achievement unlocks.
	/// </summary>
	int		postScoreRetry;//... 3 maximummmmm

	void Start () {
		signIN();
	}
	
	void signIN(){
		Social.localUser.Authenticate((bool success) => {
			if(success){
				loggedIn = true;
				logInRetry = 0;
			}
		});
	}
	public void postScoreToLeaderBoard(int theScoreToPost, string ldbID){
		if(loggedIn){
			Social.ReportScore(theScoreToPost, ldbID, 
			                   (bool success) => {
				if(success){
					postScoreRetry = 0;
				}
				else{
					// The check comes before the increment, so starting from 0 a failing post is
					// retried four times, until the counter reaches 4.
					if(postScoreRetry <= 3){
						postScoreRetry ++;
						postScoreToLeaderBoard(theScoreToPost, ldbID);
					}
				}
			});
		}
		else{
			Social.localUser.Authenticate((bool lgs) => 
			                              { 
				if(lgs){
					loggedIn = true;
					logInRetry = 0;
					
					postScoreToLeaderBoard(theScoreToPost, ldbID);
				}
				else{
					// Here the increment comes first, so a failing login is retried three times.
					// The count then stays at 4, so later calls get no retry until a login
					// succeeds.
					logInRetry ++;
					
					if(logInRetry <= 3){
						postScoreToLeaderBoard(theScoreToPost, ldbID);
					}
				}
			});	
		}
	}
	
	public void showTheLeaderBoard(){
		if(loggedIn){
			Social.ShowLeaderboardUI();
		}
		else{
			Social.localUser.Authenticate((bool lgs) => 
			                              { 
				if(lgs){
					loggedIn = true;
					logInRetry = 0;
					
					showTheLeaderBoard();
				}
				else{
					logInRetry ++;
					
					if(logInRetry <= 3){
						showTheLeaderBoard();
					}
				}
			});	
		}
		
	}

	public void showSpecificLeaderBoard(string idOfLDB){
		if(loggedIn){
			// Opens the board with this ID through the Play Games instance.
			PlayGamesPlatform.Instance.ShowLeaderboardUI(idOfLDB);
		}
		else{
			Social.localUser.Authenticate((bool lgs) => 
			                              { 
				if(lgs){
					loggedIn = true;
					logInRetry = 0;
					
					showSpecificLeaderBoard(idOfLDB);
				}
				else{
					logInRetry ++;
					
					if(logInRetry <= 3){
						showSpecificLeaderBoard(idOfLDB);
					}
				}
			});	
		}
		
	}
	
	public void showAchievement(){
		Social.ShowAchievementsUI();
	}
	public void unlockAchievement(string achiCode){

		if(loggedIn){
			// A progress of 100 marks the achievement as fully unlocked.
			Social.ReportProgress(achiCode, 100.0f, 
			                   (bool success) => {
				if(success){
					postScoreRetry = 0;
				}
				else{
					if(postScoreRetry <= 3){
						postScoreRetry ++;
						unlockAchievement(achiCode); 
					}
				}
			});



		}
		else{
			Social.localUser.Authenticate((bool lgs) => 
			                              { 
				if(lgs){
					loggedIn = true;
					logInRetry = 0;
					
					unlockAchievement(achiCode);
				}
				else{
					logInRetry ++;
					
					if(logInRetry <= 3){
						unlockAchievement(achiCode);
					}
				}
			});	
		}
	}
}
