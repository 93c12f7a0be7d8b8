/*
 * Drives the home and tutorial scenes through the host and checks what the player would meet:
 * scene changes, home zombies, the stroke demo, music and the Play Games calls. The platform's
 * failCalls counter makes its next calls fail. The last test exercises helper components on a bare
 * object.
 */
using System.Collections;
using System.IO;
using System.Linq;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 6 and the parts every scene uses (25 to 27).</summary>
public class HomeTests {

	[Fact]
	public void StartGoesToTheTutorialFirstThenToPlay() {
		Game.Home();
		Game.Call("HomeControl", "clickStartGame");
		// Without firstTimePlay, start leads to the tutorial; Game.Start sets it, so the same
		// click then reaches play.
		Assert.Equal(1, Application.loadedLevel);
		Game.Start();
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void HomeActivatesPlayGamesOpensTheTutorialAndQuitsOnEscape() {
		// Time scale is zeroed before the load, and home must restore it to 1.
		Game.Home(() => Time.timeScale = 0f);
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		Assert.Equal(1f, Time.timeScale);
		Game.Call("HomeControl", "clickHowTo");
		Assert.Equal(1, Application.loadedLevel);
		Game.Home();
		Host.PressKey(KeyCode.Escape);
		Assert.True(Host.Quit);
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInWhenNeeded() {
		// The first platform call fails, yet both screens still print, so a failed sign-in must be
		// retried.
		Game.Home(() => PlayGamesPlatform.failCalls = 1);
		string shown = Game.Output(() => {
			Game.Call("HomeControl", "clickLeader");
			Game.Call("HomeControl", "clickAchi");
		});
		Assert.Contains("leaderboard LEADERBOARD_ID", shown);
		Assert.Contains("achievements unlocked", shown);
	}

	[Fact]
	public void HomeZombiesBurrowThenIdleAndDanceInTurn() {
		Game.Home();
		ZombieHome z = Game.Get<ZombieHome>("ZombieHome1");
		Animation anim = z.GetComponent<Animation>();
		Assert.Contains(z.myBodyRender.material.mainTexture, z.myTexture);
		Assert.Equal(ZombieHome.myState.Burrowing, z.zState);
		// Burrowing ends within 2.9 s, and dancing follows idle within 2.5 s more.
		Host.Wait(2.9f);
		Assert.Equal(ZombieHome.myState.Idle, z.zState);
		Assert.True(anim.IsPlaying("idle_lookAround") || anim.IsPlaying("idle_scratchHead"));
		Assert.True(Game.Until(() => z.zState == ZombieHome.myState.Dancing, 2.5f));
		Assert.True(anim.IsPlaying("happy") || anim.IsPlaying("danceThriller"));
	}

	[Fact]
	public void TutorialPagesLeadToPlayAndEscapeGoesHome() {
		Game.Home();
		Game.Call("HomeControl", "clickHowTo");
		Text title = Game.Get<Text>("Title");
		Assert.Equal("How To Play 1 / 3", title.text);
		Assert.NotNull(Host.Find("Overlay1"));
		Game.Call("HowTo", "clickNext");
		Assert.Equal("How To Play 2 / 3", title.text);
		Assert.Null(Host.Find("Overlay1"));
		Assert.NotNull(Host.Find("Overlay2"));
		Assert.Null(Host.Find("Page1"));
		Game.Call("HowTo", "clickNext");
		Assert.Null(Host.Find("Overlay2"));
		Game.Call("HowTo", "clickNext");
		// The third Next records firstTimePlay and loads play.
		Assert.True(PlayerPrefs.HasKey("firstTimePlay"));
		Assert.Equal(2, Application.loadedLevel);

		Game.Home();
		Game.Call("HomeControl", "clickHowTo");
		Host.PressKey(KeyCode.Escape);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void StrokeDemoMovesThroughItsPointsWhileDrawingThenRepeats() {
		Game.Home();
		Game.Call("HomeControl", "clickHowTo");
		ExpDraw demo = Game.Get<ExpDraw>("ExpDraw");
		LineRenderer line = demo.GetComponent<LineRenderer>();
		Host.Wait(2f);
		// After 2 s the pen rests on the third waypoint with 40 to 55 line points; 0.7 s later the
		// line has restarted with at most 5.
		Assert.True((demo.transform.position - demo.posi[2].position).magnitude < 0.01f);
		Assert.InRange(line.positionCount, 40, 55);
		Host.Wait(0.7f);
		Assert.InRange(line.positionCount, 1, 5);
	}

	[Fact]
	public void MusicPlaysShuffledAutoPlaysNextFadesAndStops() {
		Game.Home();
		PlayAudioClips music = Game.Get<PlayAudioClips>("Music");
		AudioSource source = music.GetComponent<AudioSource>();
		// homeMusic1 first depends on the shuffle after Host.Reset; after 60.2 s the next clip has
		// started by itself.
		Assert.Equal("homeMusic1", source.clip.name);
		Host.Wait(60.2f);
		Assert.Equal("homeMusic0", source.clip.name);
		Assert.True(source.isPlaying);
		// A 1 s fade-out is near half volume at 0.5 s, then stops and resets volume to 1, and
		// nothing restarts in the next second.
		music.makeFadeOut(1f, true);
		Host.Wait(0.5f);
		Assert.InRange(source.volume, 0.4f, 0.6f);
		Host.Wait(0.6f);
		Assert.False(source.isPlaying);
		Assert.Equal(1f, source.volume);
		Host.Wait(1f);
		Assert.False(source.isPlaying);
		music.makeFadeIn(1f);
		Assert.True(source.isPlaying);
		music.StopAll();
		Host.Wait(1f);
		Assert.False(source.isPlaying);
		// From 0, a 1 s fade-in is near half at 0.5 s and at least 1 by the end.
		source.volume = 0f;
		music.makeFadeIn(1f);
		Host.Wait(0.5f);
		Assert.InRange(source.volume, 0.4f, 0.6f);
		Host.Wait(0.6f);
		Assert.True(source.volume >= 1f);
	}

	[Fact]
	public void ScoresAndAchievementsArePostedAndShown() {
		Game.Home();
		LDBandACHI ldb = Game.Get<LDBandACHI>("LDBandACHI");
		ldb.postScoreToLeaderBoard(30, "LEADERBOARD_ID");
		ldb.unlockAchievement(ACV.Trap);
		Assert.Equal(30, PlayGamesPlatform.Instance.bestScores["LEADERBOARD_ID"]);
		Assert.Equal(new[] { ACV.Trap }, Game.Unlocked);
		Assert.Contains("LEADERBOARD_ID, best 30", Game.Output(ldb.showTheLeaderBoard));
	}

	[Fact]
	public void FailedSignInsAndReportsAreRetriedABoundedNumberOfTimes() {
		Game.Home();
		LDBandACHI ldb = Game.Get<LDBandACHI>("LDBandACHI");
		// failCalls counts down per failed call. Three failures are absorbed and the score still
		// posts. From 10, the unlock gives up after five, leaving 5 and nothing unlocked.
		PlayGamesPlatform.failCalls = 3;
		ldb.postScoreToLeaderBoard(12, "LEADERBOARD_ID");
		Assert.Equal(12, PlayGamesPlatform.Instance.bestScores["LEADERBOARD_ID"]);
		PlayGamesPlatform.failCalls = 10;
		ldb.unlockAchievement(ACV.Trap);
		Assert.Equal(5, PlayGamesPlatform.failCalls);
		Assert.Empty(Game.Unlocked);

		// Set before the load, 11 ends at 6 with no score stored.
		Game.Home(() => PlayGamesPlatform.failCalls = 11);
		Game.Get<LDBandACHI>("LDBandACHI").postScoreToLeaderBoard(12, "LEADERBOARD_ID");
		Assert.Equal(6, PlayGamesPlatform.failCalls);
		Assert.Empty(PlayGamesPlatform.Instance.bestScores);
	}

	[Fact]
	public void HelpersShuffleWrapTextPulseButtonsAndUseFiles() {
		Game.Home();
		GameObject button = new GameObject("Button");
		randomizeArray r = button.AddComponent<randomizeArray>();
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, r.creatAnSimpleIntArray(5));
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, r.shuffleInt(r.creatAnSimpleIntArray(5)).OrderBy(i => i));
		Assert.Equal(new[] { "a", "b", "c" }, r.shuffleStringArray(new[] { "a", "b", "c" }).OrderBy(s => s));
		ArrayList list = r.shuffleArrayList(r.creatSimpleArrayListInt(4));
		Assert.Equal(new[] { 0, 1, 2, 3 }, list.Cast<int>().OrderBy(i => i));
		// Among 20 two-item shuffles at least one must keep the first in place. A shuffle that
		// always moves every item fails, and a fair one fails with chance 1 in 2^20.
		Assert.Contains(Enumerable.Range(0, 20), _ => r.shuffleInt(new[] { 0, 1 })[0] == 0);
		Assert.Contains(Enumerable.Range(0, 20), _ => r.shuffleStringArray(new[] { "a", "b" })[0] == "a");
		Assert.Contains(Enumerable.Range(0, 20), _ => (int) r.shuffleArrayList(r.creatSimpleArrayListInt(2))[0] == 0);

		// At width 10, "the quick" (9 characters) fits but adding " brown" (15) doesn't, so the
		// line breaks there.
		Assert.Equal("the quick\nbrown fox\njumps", button.AddComponent<resizeTheText>().ResolveTextSize("the quick brown fox jumps", 10));

		button.AddComponent<buttonClickEff>().clickScaleEff(button, 1f);
		Host.Wait(0.6f);
		// The button reaches 1.2 scale by 0.6 s and is back at 1 after 0.5 s more.
		Assert.Equal(1.2f, button.transform.localScale.x, 2);
		Host.Wait(0.5f);
		Assert.Equal(1f, button.transform.localScale.x, 2);

		string path = Path.Combine(Path.GetTempPath(), "filetools-test.txt");
		FileTools.Write(path, "saved");
		Assert.True(FileTools.Exists(path));
		Assert.Equal("saved", FileTools.Read(path));
		File.Delete(path);
		Assert.False(FileTools.Exists(path));
	}
}
