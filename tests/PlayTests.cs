/*
 * Plays through the game scene: the skill chooser, waves from a pool of 60 zombies, the zombie
 * life cycle, hearts and game over, sign drawing, pause, the end screen and each skill with its
 * achievement. Most tests call Game.Start(a, b, c), whose first skill sits in sLoader[0] and the
 * object SkillLoader1. They then advance time with Host.Wait or Game.Until and assert on object
 * state. Achievement tests seed a history pref near its threshold so a use can be checked against
 * Game.Unlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 7 to 24, in the Play scene, and the rules they rest on.</summary>
public class PlayTests {

	/// <summary>
	/// Hits lower a heart's alpha, so anything below 1 is a lost life.
	/// </summary>
	static bool Full(Image heart) { return heart.color.a >= 1f; }

	[Fact]
	public void PlayPreparesThePoolOpensTheChooserAndEscapeGoesHome() {
		Game.Start();
		// Start with no skills stops before play, in Preing with all 60 zombies in the pool
		// container.
		Assert.Equal(GameControl.GameState.Preing, GameControl.gState);
		Assert.Equal(60, Game.Spawn.contain_pool.transform.childCount);
		Assert.NotNull(Host.Find("ChooseSkill"));
		Assert.Null(Host.Find("Loading"));
		Host.PressKey(KeyCode.Escape);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ThreeDistinctSkillsArePickedASecondPickUnpicksAndSlotsMoveDown() {
		Game.Start(4, 1);
		Assert.Null(Host.Find("StartButton"));
		// The third pick shows the start button.
		Game.Call("Skill7", "pickMe");
		Assert.Equal(new[] { 4, 1, 7 }, CommonStats.chosenSkill);
		Assert.NotNull(Host.Find("StartButton"));
		// A fourth pick is ignored: the list stays [4, 1, 7] and the image keeps a red of 1.
		Game.Call("Skill2", "pickMe");
		Assert.Equal(new[] { 4, 1, 7 }, CommonStats.chosenSkill);
		Assert.Equal(1f, Game.Get<Image>("Skill2").color.r);
		// Picking a chosen skill again removes it and later picks move down, so [4, 1, 7] becomes
		// [1, 7] and the button hides until a third pick.
		Game.Call("Skill4", "pickMe");
		Assert.Equal(new[] { 1, 7 }, CommonStats.chosenSkill.Take(2));
		Assert.Null(Host.Find("StartButton"));
		Game.Call("Skill2", "pickMe");
		Assert.Equal(new[] { 1, 7, 2 }, CommonStats.chosenSkill);
		Assert.NotNull(Host.Find("StartButton"));
	}

	[Fact]
	public void StartingLoadsEachChosenSkillAndStartsTheSpawner() {
		GameControl gc = Game.Start(0, 6, 8);
		Assert.Equal(GameControl.GameState.Playing, GameControl.gState);
		// Icons follow pick order: skills 0, 6, 8 give wind, invisible, water.
		Assert.Equal(new[] { "windIcon", "invisibleIcon", "waterIcon" }, gc.sLoader.Select(l => l.sIcon.sprite.name));
		Assert.NotNull(Host.Find("skill8"));
		Assert.Null(Host.Find("ChooseSkill"));
		Assert.True(Game.Until(() => Game.Zombies.Count > 0, 2.5f));
	}

	/// <summary>Draws the sign of each zombie of the wave once it can die, until none is left.</summary>
	static void KillTheWave() {
		// The loop ends only when the wave's list is empty. Each pass waits up to 8 s for a zombie
		// that can die and draws the sign mapped to its myID.
		while (Game.Zombies.Count > 0) {
			Assert.True(Game.Until(() => Game.Killable.Count > 0, 8f));
			Game.Draw(Scenes.Signs[Game.Killable[0].myID]);
		}
	}

	[Fact]
	public void WavesAreShownSpawnFromThePoolAndTheNextStartsWhenTheLastIsKilled() {
		Game.Start(0, 1, 2);
		Text wave = Game.Get<Text>("WaveText");
		// Each wave is announced by text that clears once its first zombie spawns.
		Host.Wait(1f);
		Assert.Equal("WAVE 1", wave.text);
		Assert.True(Game.Until(() => Game.Zombies.Count > 0, 1.5f));
		Assert.Equal(string.Empty, wave.text);
		Transform spawned = Game.Zombies[0].transform;
		// x comes from CommonStats.spawnX and z from -12 to -7. Pool plus current always totals
		// 60, so zombies move between containers rather than being created.
		Assert.Contains(spawned.position.x, CommonStats.spawnX);
		Assert.InRange(spawned.position.z, -12f, -7f);
		Assert.Equal(60, Game.Spawn.contain_pool.transform.childCount + Game.Spawn.contain_current.transform.childCount);
		Host.Wait(5f);
		int first = Game.Zombies.Count;
		// After 5 s the wave is out, sized waveMin up to waveMax - 1.
		Assert.InRange(first, CommonStats.waveMin, CommonStats.waveMax - 1);
		KillTheWave();
		Assert.Equal(first, Game.Spawn.zKilled);
		Assert.True(Game.Until(() => wave.text == "WAVE 2", 1f));
		// An exhausted pool: the zombies it can't give don't hold the next wave back.
		typeof(ZSpawn).GetField("mPool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Game.Spawn, new GameObject[0]);
		Host.Wait(5f);
		KillTheWave();
		Assert.True(Game.Until(() => wave.text == "WAVE 3", 1f));
	}

	[Fact]
	public void ZombiesBurrowWalkToTheLineAttackAndDieBackToThePool() {
		GameControl gc = Game.Start(0, 1, 2);
		// Zombies spawn burrowing and can't die until they move, when the sign appears.
		Assert.True(Game.Until(() => Game.Zombies.Count > 0, 2.5f));
		ZControl z = Game.Zombies[0];
		Assert.Equal(ZControl.myState.Burrowing, z.zState);
		Assert.False(z.iCanDie);
		Assert.True(Game.Until(() => z.zState == ZControl.myState.Moving, 3f));
		Assert.True(z.iCanDie && z.gSign.activeSelf);
		float from = z.transform.position.z;
		Host.Wait(0.5f);
		// Moving zombies walk toward larger z, up to CommonStats.attackPosi.
		Assert.True(z.transform.position.z > from);
		Assert.True(Game.Until(() => z.zState == ZControl.myState.Attacking, 15f));
		Assert.True(z.transform.position.z >= CommonStats.attackPosi);
		Host.Wait(0.3f);
		// 0.3 s into the attack a heart has dimmed.
		Assert.Contains(gc.hth, h => !Full(h));
		// Killed in the wind-up of its next attack, it doesn't hit.
		Host.Wait(1.8f);
		int full = gc.hth.Count(Full);
		z.imHit();
		Host.Wait(0.3f);
		// No heart dims after the kill, and the dying zombie can't be targeted; 1 s later it is
		// deactivated.
		Assert.Equal(full, gc.hth.Count(Full));
		Assert.Equal(ZControl.myState.PrepareToDie, z.zState);
		Assert.False(z.iCanDie || z.gSign.activeSelf);
		Host.Wait(1f);
		Assert.False(z.gameObject.activeSelf);
	}

	[Fact]
	public void HitsDimHeartsUnlessInvincibleAndTheFifthEndsTheGame() {
		GameControl gc = Game.Start(0, 1, 2);
		gc.imInvicible = true;
		// While invincible, a hit leaves every heart full.
		gc.onHit();
		Assert.All(gc.hth, h => Assert.True(Full(h)));
		gc.imInvicible = false;
		for (int i = 0; i < 4; i++) gc.onHit();
		// Hearts dim from the last back; after four hits only the first is full and play
		// continues.
		Assert.Equal(new[] { true, false, false, false, false }, gc.hth.Select(Full));
		Assert.Equal(GameControl.GameState.Playing, GameControl.gState);
		gc.onHit();
		Assert.Equal(GameControl.GameState.GameOver, GameControl.gState);
		// The blood wall shows at once, the end panel by 0.7 s with the zombie container gone, and
		// music has stopped 1.5 s later.
		Assert.NotNull(Host.Find("BloodWall"));
		Host.Wait(0.7f);
		Assert.NotNull(Host.Find("GameOver"));
		Assert.Null(Host.Find("Zombies"));
		Host.Wait(1.5f);
		Assert.False(Game.Get<AudioSource>("Music").isPlaying);
		Host.PressKey(KeyCode.Escape);
		// Escape on game over neither pauses nor leaves it.
		Assert.Equal(GameControl.GameState.GameOver, GameControl.gState);
	}

	[Fact]
	public void ADrawnSignKillsAZombieShowingIt() {
		Game.Start(0, 1, 2);
		Assert.True(Game.Until(() => Game.Killable.Count > 0, 8f));
		ZControl z = Game.Killable[0];
		// The stroke kills the zombie at once, and the draw line keeps one position per stroke
		// point.
		Game.Draw(Scenes.Signs[z.myID]);
		Assert.Equal(1, Game.Spawn.zKilled);
		Assert.Equal(ZControl.myState.PrepareToDie, z.zState);
		Assert.Equal(GestureTests.Strokes[Scenes.Signs[z.myID]].Split(' ').Length,
			Game.Get<GesReg>("DrawPanel").ldraw.GetComponent<LineRenderer>().positionCount);
		// A one-point draw matches nothing, so kills stay at 1.
		Host.Draw(new List<Vector2> { new Vector2(300f, 300f) });
		Assert.Equal(1, Game.Spawn.zKilled);
	}

	[Fact]
	public void TheNearestKillableZombieWithTheSignIsKilled() {
		Game.Start(0, 1, 2);
		Assert.True(Game.Until(() => Game.Killable.Count >= 2, 10f));
		List<ZControl> z = Game.Killable.Take(2).ToList();
		for (int i = 0; i < 2; i++) {
			// Both get sign 4, at z -6 and -3; the one at -3 is further toward the attack line.
			z[i].myID = 4;
			z[i].transform.position = new Vector3(0f, 0f, -6f + 3f * i);
		}
		// Sign 5 matches neither, so nothing dies.
		Game.Spawn.aGestureMatch(5);
		Assert.Equal(0, Game.Spawn.zKilled);
		// Of two matches, the larger z dies and leaves currentZombie.
		Game.Spawn.aGestureMatch(4);
		Assert.Equal(ZControl.myState.PrepareToDie, z[1].zState);
		Assert.DoesNotContain(z[1].gameObject, Game.Spawn.currentZombie);
		z[0].iCanDie = false;
		// The remaining match can't die, so kills stay at 1.
		Game.Spawn.aGestureMatch(4);
		Assert.Equal(1, Game.Spawn.zKilled);
	}

	[Fact]
	public void PauseStopsTimeShowsAnAdAndResumeGoesOnWhereItWas() {
		GameControl gc = Game.Start(0, 1, 2);
		Host.Wait(2f);
		SkillLoader wind = gc.sLoader[0];
		// Charge is read as the fill bar's height before pausing.
		float charge = wind.backFill.sizeDelta.y;
		Assert.Contains("Ad: interstitial shown", Game.Output(() => Host.PressKey(KeyCode.Escape)));
		Assert.Equal(GameControl.GameState.Pausing, GameControl.gState);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Host.Find("Pause"));
		List<float> at = Game.Zombies.Select(z => z.transform.position.z).ToList();
		// Ten seconds at time scale 0 move no zombie, and a second Escape doesn't resume.
		Host.Wait(10f);
		Host.PressKey(KeyCode.Escape);
		Assert.Equal(GameControl.GameState.Pausing, GameControl.gState);
		Assert.Equal(at, Game.Zombies.Select(z => z.transform.position.z));
		Game.Call("GameControl", "onResume");
		Assert.Equal(GameControl.GameState.Playing, GameControl.gState);
		Assert.Equal(1f, Time.timeScale);
		Host.Wait(1f);
		// Charge grew only in the 1 s after resume, 20 to 32, not over the 11 s that passed, and
		// isn't full.
		Assert.InRange(wind.backFill.sizeDelta.y - charge, 20f, 32f);
		Assert.False(Game.Ready(wind));
	}

	[Fact]
	public void QuitAndRetryFromPause() {
		Game.Start(0, 1, 2);
		Game.Call("GameControl", "onPause");
		Game.Call("GameControl", "onRetry");
		// Retry reloads play in Preing with time scale 1; quit from pause goes home.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(GameControl.GameState.Preing, GameControl.gState);
		Assert.Equal(1f, Time.timeScale);
		Game.Call("GameControl", "onPause");
		Game.Call("GameControl", "onQuit");
		Assert.Equal(0, Application.loadedLevel);
	}

	static EndGame GameOver(int best, int kills) {
		GameControl gc = Game.Start(0, 1, 2);
		// best 0 leaves ZombieBest unset, so GetInt later reads its default 0.
		if (best > 0) PlayerPrefs.SetInt("ZombieBest", best);
		// Lifetime kills start at 45 for every end-screen test.
		PlayerPrefs.SetInt(ACV.killKey, 45);
		Game.Spawn.zKilled = kills;
		for (int i = 0; i < 5; i++) gc.onHit();
		// Five hits end the game, and 1 s covers the 0.7 s before the end panel appears.
		Host.Wait(1f);
		return Game.Get<EndGame>("GameOver");
	}

	/// <summary>
	/// Best 5 with 8 kills is a new best, saved and posted. Best 8 with 8 is a tie, shown and not
	/// posted. 0 kills shows NO SCORE and saves nothing.
	/// </summary>
	[Theory]
	[InlineData(5, 8, "ZOMBIE KILLED: 8\nnew best score", 8)]
	[InlineData(8, 8, "ZOMBIE KILLED: 8\nbest score:8", 8)]
	[InlineData(0, 0, "NO SCORE", 0)]
	public void TheEndScreenShowsTheScoreAndSavesOnlyANewBest(int best, int kills, string shown, int saved) {
		GameOver(best, kills);
		Assert.Equal(shown, Game.Get<Text>("ScoreText").text);
		Assert.Equal(saved, PlayerPrefs.GetInt("ZombieBest"));
		Assert.Equal(best < kills, PlayGamesPlatform.Instance.bestScores.ContainsKey("LEADERBOARD_ID"));
	}

	[Fact]
	public void TheEndCountsLifetimeKillsUnlocksTheStepsReachedAndOffersItsButtons() {
		string printed = Game.Output(() => GameOver(0, 8));
		Assert.Contains("Ad: interstitial shown", printed);
		// Lifetime kills add the run's: 45 + 8 = 53, and two achievements unlock, in this order.
		Assert.Equal(53, PlayerPrefs.GetInt(ACV.killKey));
		Assert.Equal(new[] { ACV.achievementApprentice, ACV.achievementCallMeBabe }, Game.Unlocked);
		Assert.Contains("LEADERBOARD_ID, best 8", Game.Output(() => Game.Call("GameOver", "onLeader")));
		Game.Call("GameOver", "onReplay");
		Assert.Equal(2, Application.loadedLevel);
		// A second game over with no kills gives the panel to test quit.
		GameOver(0, 0);
		Game.Call("GameOver", "onQuit");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ASkillChargesOverItsRefillTimeAndFiresOnlyWhenFull() {
		GameControl gc = Game.Start(1, 0, 2);
		SkillLoader tele = gc.sLoader[0];
		Host.Wait(2f);
		// After 2 s the teleport bar is 60 to 70 high.
		Assert.InRange(tele.backFill.sizeDelta.y, 60f, 70f);
		Assert.True(Game.Until(() => Game.Zombies.Count > 0, 2f));
		float z = Game.Zombies[0].transform.position.z;
		Game.Call("SkillLoader1", "onUse");
		// Used before full it does nothing; the zombie's z is unchanged to one decimal.
		Assert.Equal(z, Game.Zombies[0].transform.position.z, 1);
		Assert.True(Game.Until(() => Game.Ready(tele), 2.5f));
		Game.Call("SkillLoader1", "onUse");
		// Firing empties the bar to at most 2.
		Assert.False(Game.Ready(tele));
		Assert.InRange(tele.backFill.sizeDelta.y, 0f, 2f);
	}

	[Fact]
	public void TeleportPushesEveryZombieBackAndItsTwentiethUseUnlocksItsAchievement() {
		GameControl gc = Game.Start(1, 0, 2);
		// The first use brings 18 to 19 and unlocks nothing; the second reaches 20 and unlocks
		// Teleportation.
		PlayerPrefs.SetInt("TeleportHistory", 18);
		Assert.True(Game.Until(() => Game.Ready(gc.sLoader[0]) && Game.Zombies.Count > 0, 5f));
		List<float> before = Game.Zombies.Select(z => z.transform.position.z).ToList();
		Game.Call("SkillLoader1", "onUse");
		List<float> after = Game.Zombies.Select(z => z.transform.position.z).ToList();
		// Each zombie is pushed back 8 in z.
		for (int i = 0; i < before.Count; i++) Assert.InRange(before[i] - after[i], 7.9f, 8.1f);
		Assert.Empty(Game.Unlocked);
		Assert.True(Game.Until(() => Game.Ready(gc.sLoader[0]), 5f));
		Game.Call("SkillLoader1", "onUse");
		Assert.Equal(new[] { ACV.Teleportation }, Game.Unlocked);
	}

	/// <summary>Uses the loader's skill once it is full and a zombie can die; gives the zombies that could.</summary>
	static List<ZControl> UseOnKillable(string loader) {
		SkillLoader sl = Game.Get<SkillLoader>(loader);
		Assert.True(Game.Until(() => Game.Ready(sl) && Game.Killable.Count > 0, 12f));
		// The list is taken before the use, since skills make zombies unkillable.
		List<ZControl> killable = Game.Killable;
		Game.Call(loader, "onUse");
		return killable;
	}

	[Fact]
	public void LightningStopsAndSinksUpToItsAmountOfZombies() {
		Game.Start(2, 0, 1);
		PlayerPrefs.SetInt("LightHistory", 99);
		// Struck zombies turn Idle, capped at 5. With 7 killable, 5 are struck and 2 stay
		// killable, which is how the Min check rebuilds the earlier count.
		List<ZControl> hit = UseOnKillable("SkillLoader1").Where(z => z.zState == ZControl.myState.Idle).ToList();
		Assert.Equal(Math.Min(Game.Killable.Count + hit.Count, 5), hit.Count);
		Assert.All(hit, z => Assert.False(z.iCanDie || z.gSign.activeSelf));
		// By 4.4 s the struck zombies are deactivated and counted as kills.
		Host.Wait(4.4f);
		Assert.All(hit, z => Assert.False(z.gameObject.activeSelf));
		Assert.Equal(hit.Count, Game.Spawn.zKilled);
		Assert.Equal(new[] { ACV.Lightning }, Game.Unlocked);
	}

	[Fact]
	public void MindMakesEveryKillableZombieDanceAndSink() {
		Game.Start(4, 0, 1);
		// One use from 499 unlocks MindMaster.
		PlayerPrefs.SetInt("DancingHistory", 499);
		List<ZControl> danced = UseOnKillable("SkillLoader1");
		// Every zombie that could die dances, with no cap, and all are gone 6.9 s later.
		Assert.All(danced, z => Assert.True(z.zState == ZControl.myState.Idle && z.GetComponent<Animation>().IsPlaying("danceThriller")));
		Host.Wait(6.9f);
		Assert.All(danced, z => Assert.False(z.gameObject.activeSelf));
		Assert.Equal(danced.Count, Game.Spawn.zKilled);
		Assert.Equal(new[] { ACV.MindMaster }, Game.Unlocked);
	}

	[Fact]
	public void SlowHalvesEveryZombiesSpeed() {
		Game.Start(7, 0, 1);
		PlayerPrefs.SetInt("SlowDownHistory", 19);
		Assert.True(Game.Until(() => Game.Ready(Game.Get<SkillLoader>("SkillLoader1")) && Game.Killable.Count > 0, 8f));
		ZControl z = Game.Killable[0];
		float from = z.transform.position.z;
		Host.Wait(0.5f);
		float normal = z.transform.position.z - from;
		Game.Call("SkillLoader1", "onUse");
		from = z.transform.position.z;
		Host.Wait(0.5f);
		// Distance over 0.5 s after the use is half that before, to two decimals.
		Assert.Equal(normal / 2f, z.transform.position.z - from, 2);
		Assert.Equal(new[] { ACV.Slowmo }, Game.Unlocked);
	}

	[Fact]
	public void TheWaterTrapKillsZombiesThatEnterItForFifteenSeconds() {
		Game.Start(8, 0, 1);
		PlayerPrefs.SetInt("WaterKilled", 499);
		// A zombie already dying where the water comes isn't killed again.
		Assert.True(Game.Until(() => Game.Ready(Game.Get<SkillLoader>("SkillLoader1")) && Game.Killable.Any(z => z.transform.position.z > -4.4f), 20f));
		Game.Spawn.aGestureMatch(Game.Killable.OrderBy(z => z.transform.position.z).Last().myID);
		// Zombies within 0.9 of z = -4 are in the water when it appears and die at once, beside
		// the one killed by sign.
		int inWater = Game.Killable.Count(z => Math.Abs(z.transform.position.z + 4f) < 0.9f);
		Game.Call("SkillLoader1", "onUse");
		Assert.Equal(1 + inWater, Game.Spawn.zKilled);
		Assert.NotNull(Host.Find("Water"));
		Assert.Equal("waterIcon", Game.Get<Image>("Timer1").sprite.name);
		// A zombie entering later still dies within 14 s.
		Assert.True(Game.Until(() => Game.Spawn.zKilled > 1, 14f));
		Assert.Equal(new[] { ACV.Trap }, Game.Unlocked);
		Host.Wait(15f);
		// 15 s on, the water and its timer are gone.
		Assert.Null(Host.Find("Water"));
		Assert.Null(Host.Find("Timer1"));
	}

	[Fact]
	public void WindEarthAndFireKillUpToTheirAmountOrAll() {
		Game.Start(0, 3, 5);
		PlayerPrefs.SetInt("WindKilled", 99);
		PlayerPrefs.SetInt("EarthKilled", 499);
		PlayerPrefs.SetInt("FireKilled", 99);
		// Wind kills up to 3 and fire up to 5; int.MaxValue makes Min return the whole killable
		// count, so earth kills all.
		int[] most = { 3, int.MaxValue, 5 };
		for (int i = 0; i < 3; i++) {
			int killed = Game.Spawn.zKilled;
			int killable = UseOnKillable("SkillLoader" + (i + 1)).Count;
			Assert.Equal(Math.Min(killable, most[i]), Game.Spawn.zKilled - killed);
		}
		Assert.Equal(new[] { ACV.WindSurfer, ACV.EarthPower, ACV.Pyromancer }, Game.Unlocked);
	}

	[Fact]
	public void InvisibleKeepsEveryLifeForFifteenSeconds() {
		GameControl gc = Game.Start(6, 0, 1);
		PlayerPrefs.SetInt("InvisibleHistory", 19);
		Assert.True(Game.Until(() => Game.Ready(gc.sLoader[0]), 9f));
		Game.Call("SkillLoader1", "onUse");
		// Invisible sets the invincible flag and shows its timer.
		Assert.True(gc.imInvicible);
		Assert.Equal("invisibleIcon", Game.Get<Image>("Timer1").sprite.name);
		Assert.Equal(new[] { ACV.Invisible }, Game.Unlocked);
		Host.Wait(14.5f);
		Assert.Contains(Game.Zombies, z => z.zState == ZControl.myState.Attacking);
		// Zombies attack during the effect, yet all hearts stay full; by 15.5 s it ends and its
		// timer is removed.
		Assert.All(gc.hth, h => Assert.True(Full(h)));
		Host.Wait(1f);
		Assert.False(gc.imInvicible);
		Assert.Null(Host.Find("Timer1"));
	}
}
