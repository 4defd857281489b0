// The level, its enemies, vehicles and minimap, played as a player does through the example.
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Looked up on every read, so after a reload it gives the new scene's gamePlay.
	/// </summary>
	gamePlay level => Get<gamePlay>();

	/// <summary>
	/// Presses the menu's PlayGame first, then loads the named level.
	/// </summary>
	static void Start(string levelName) => Do("PlayGame", "level " + levelName);

	[Fact]
	public void TheLevelStartsWithItsEnemyAndTheInfo()
	{
		// Saved before the level, so the total score text is expected to show 3000.
		PlayerPrefs.SetInt("TotalScore", 3000);
		Start("Level 1");
		Assert.True(Find("Enemy1"));
		// Level 1 expects mapcount 0 and Level 4 expects 3: one less than the level's number.
		Assert.Equal(0, gamePlay.mapcount);
		Assert.True(level.info.activeSelf);
		Assert.False(level.success.activeSelf || level.fail.activeSelf || level.pause.activeSelf || level.joystick.activeSelf);
		Assert.Equal("3000", level.ScoreTxtscene.text);
		Assert.Equal("loading", allAds.shown[^1]);
		Do("ok");
		Assert.False(level.info.activeSelf);
		Assert.True(level.joystick.activeSelf);
		Do("Back");
		Start("Level 4");
		Assert.True(Find("Enemy4"));
		Assert.False(Find("Enemy5"));
		Assert.Equal(3, gamePlay.mapcount);
	}

	[Fact]
	public void AnArgumentOutsideP1ToP10ShowsNoEnemy()
	{
		// Order 12 comes after Level 10's 11. Its argument P11 names no enemy of the ten levels.
		MadLevel.activeConfiguration.levels.Add(new MadLevelConfiguration.Level { name = "Bonus", type = MadLevel.Type.Level, scene = "Game", arguments = "P11", order = 12 });
		Start("Bonus");
		Assert.DoesNotContain(level.enemies, e => e.activeSelf);
	}

	[Fact]
	public void AnArrestScoresAndTheLastOneSucceedsOnce()
	{
		Start("Level 1");
		// 20,50 is Enemy1's own spot, 20 × 1 in x, so the police stands on it.
		Do("ok", "move Police 20 50");
		Assert.Equal("Hands_up", Find("Enemy1").GetComponent<Animator>().state);
		Assert.False(level.joystick.activeSelf);
		// 2.1 s is 105 frames. The score is expected by then, and the success screen only after 2
		// s more.
		Do("wait 2.1");
		Assert.Equal("1000", level.ScoreTxtscene.text);
		Assert.Equal(1000, PlayerPrefs.GetInt("TotalScore"));
		Assert.False(level.success.activeSelf);
		Do("wait 2");
		Assert.True(level.success.activeSelf);
		Assert.Equal("1000", level.levelScoreText.text);
		Assert.True(MadLevelProfile.completed["Level 1"]);
		Assert.Equal(0, Time.timeScale);
		// The success ad is expected exactly once in the list.
		Assert.Single(allAds.shown, "success");
		// A further arrest counts, but does not open the success screen again.
		Do("Resume");
		// The test hides the success screen itself and raises EnemyArrest to stand for another
		// arrest.
		level.success.SetActive(false);
		gamePlay.EnemyArrest = true;
		Do("wait 3");
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalScore"));
		Assert.False(level.success.activeSelf);
	}

	[Fact]
	public void TwoArrestLevelsShowTheSecondEnemyAndReopenTheInfoOnce()
	{
		Start("Level 4");
		// 80,50 is Enemy4's spot, and Enemy5's is 100,50, used below.
		Do("ok", "move Police 80 50", "wait 3");
		Assert.False(Find("Enemy4"));
		Assert.True(Find("Enemy5"));
		Assert.Equal(4, gamePlay.mapcount);
		Assert.True(level.info.activeSelf);
		Do("ok");
		Assert.False(level.info.activeSelf);
		Do("move Police 100 50", "wait 3", "wait 2");
		Assert.True(level.success.activeSelf);
		// Two arrests of 1000 each.
		Assert.Equal("2000", level.levelScoreText.text);
	}

	[Fact]
	public void EnemiesWalkRunAndPatrolTheirGoals()
	{
		Start("Level 4");
		var enemy = Find("Enemy4");
		var agent = enemy.GetComponent<NavMeshAgent>();
		Assert.Equal("Walk", enemy.GetComponent<Animator>().state);
		// 70 is Enemy4's first goal: 50 + 20.
		Assert.Equal(70, agent.destination.z);
		// 80,30 is 20 units from Enemy4 and 80,40 is 10, so the change from Walk to Run is
		// expected between those distances.
		Do("move Police 80 30");
		Assert.Equal("Walk", enemy.GetComponent<Animator>().state);
		Do("move Police 80 40");
		Assert.Equal("Run", enemy.GetComponent<Animator>().state);
		Do("touch Enemy4 Enemy4Goal1");
		Assert.Equal(90, agent.destination.z);
		// After the third goal, at z 110, the patrol is expected to head back to the first, at 70.
		Do("touch Enemy4 Enemy4Goal2", "touch Enemy4 Enemy4Goal3");
		Assert.Equal(70, agent.destination.z);
		// Find sees only shown objects, so the reached second marker is expected to be hidden or
		// gone.
		Assert.False(Find("Enemy4Goal2"));
	}

	[Fact]
	public void ThePoliceDrivesTheBusAndWalksAgain()
	{
		Start("Level 1");
		// The Police carries the "Player" tag that Exchange waits for.
		Do("touch Police Bus");
		Assert.True(level.drive.activeSelf);
		Do("leave Police Bus");
		Assert.False(level.drive.activeSelf);
		Do("touch Police Bus", "changebus");
		var bus = Find("Bus");
		Assert.True(level.camera.activeSelf && level.walk.activeSelf && bus.GetComponent<CarController>().enabled);
		Assert.False(level.police.gameObject.activeSelf || level.drive.activeSelf);
		Assert.Equal(RigidbodyConstraints.None, bus.GetComponent<Rigidbody>().constraints);
		Do("changepolice");
		Assert.True(level.police.gameObject.activeSelf);
		Assert.False(level.camera.activeSelf || level.walk.activeSelf);
		Assert.Equal(RigidbodyConstraints.FreezeAll, bus.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void TheBusHittingSomeoneFailsTheLevelOnlyWhileDriving()
	{
		Start("Level 4");
		// Enemy4 touching the bus while the police is on foot is not expected to fail the level.
		Do("touch Enemy4 Bus");
		Assert.False(level.fail.activeSelf);
		Do("changebus", "touch Enemy4 Bus");
		Assert.True(level.fail.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheCountdownFailsTheLevelAtZero()
	{
		Start("Level 1");
		// Half a second is 25 frames.
		Do("wait 0.5");
		Assert.Equal("299", level.time.text);
		Do("wait 300");
		Assert.Equal("0", level.time.text);
		Assert.True(level.fail.activeSelf);
		Assert.Equal("0", level.lvlScoreTextfail.text);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void EscapeOrExitPausesTheLevel()
	{
		Start("Level 1");
		Do("key Escape");
		Assert.True(level.pause.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("Resume");
		Assert.False(level.pause.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// Commands name methods case by case, so "exit" and the button "Exit" differ.
		Do("exit");
		Assert.True(level.pause.activeSelf);
		Assert.Equal("0", level.lvlScoreTextpaz.text);
		Do("No");
		Assert.Equal(1, Time.timeScale);
		Do("Pause");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LeavingALevelGoesToTheMenuTheLevelSelectOrTheLevelAgain()
	{
		Start("Level 1");
		var first = level;
		Do("restartLevel");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotSame(first, level);
		Do("nextLevel");
		Assert.Equal("MadLevel", Application.loadedLevelName);
		Do("level Level 1", "Back");
		Assert.Equal(0, Application.loadedLevel);
		Start("Level 1");
		Do("mainmenu");
		Assert.Equal(0, Application.loadedLevel);
		Start("Level 1");
		Do("LoadLevelSelectScreen");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Start("Level 1");
		Do("rateus", "yespressed");
		Assert.Equal("https://play.google.com/store/search?q=lorletor", Application.openedURLs[^1]);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void WithoutAMainMenuTheWayBackIsTheFirstOtherEntryElseAnError()
	{
		Start("Level 1");
		var levels = MadLevel.activeConfiguration.levels;
		// With the MainMenu entry gone, the way back is expected to be the first Other entry,
		// Level Select in the MadLevel scene.
		levels.RemoveAll(l => l.name == "MainMenu");
		Do("LoadLevelSelectScreen");
		Assert.Equal("MadLevel", Application.loadedLevelName);
		levels.RemoveAll(l => l.type == MadLevel.Type.Other);
		Do("level Level 1", "LoadLevelSelectScreen");
		Assert.Equal("Game", Application.loadedLevelName);
		// The expected text carries the "Error: " prefix that Debug.LogError adds.
		Assert.Contains("Error: Cannot found level to get back to", log.ToString());
	}

	[Fact]
	public void TheMinimapDrawsThePlayerAndTheEnemyTurnedByTheirHeading()
	{
		Start("Level 1");
		// The heading set here is expected as the arrow's rotation, 90.
		Find("Police").transform.eulerAngles.y = 90;
		Do("wait 0.1");
		var (texture, rect, matrix) = GUI.draws[0];
		Assert.Equal("player arrow", texture.name);
		// The police at 0,0 under the camera over 150,50 with size 200: viewport 0.125, 0.375.
		Assert.Equal(800 * (0.7 + 0.125 * 0.3) - 12.5, rect.x, 2);
		// Screen y runs downward: 480 × (1 − 0.8125) = 90, less 12.5 gives 77.5.
		Assert.Equal(480 * (1 - (0.7 + 0.375 * 0.3)) - 12.5, rect.y, 2);
		Assert.Equal(90, matrix.angle);
		Assert.Equal("enemy arrow", GUI.draws[1].texture.name);
		Assert.Equal(-180, GUI.draws[1].matrix.angle);
		Do("changebus");
		// Viewport 0.1375 is world x 150 + (0.1375 − 0.5) × 400 = 5, the bus's x, so the arrow now
		// follows the bus.
		Assert.Equal(800 * (0.7 + 0.1375 * 0.3) - 12.5, GUI.draws[0].rect.x, 2);
		Do("key M");
		// The M key is expected to hide the minimap, leaving no draws.
		Assert.Empty(GUI.draws);
	}

	[Fact]
	public void TheAttackerAttacksWhileThePoliceIsNearTheEnemy()
	{
		Start("Level 1");
		var attacker = Find("Attacker").GetComponent<Animation>();
		// What it played before the enemy first measured the distance.
		attacker.state = null;
		Do("wait 0.5");
		Assert.Null(attacker.state);
		// 20,40 is 10 units from Enemy1 at 20,50.
		Do("move Police 20 40");
		Assert.Equal("Attack", attacker.state);
	}

	[Fact]
	public void PedestriansWalkToTheirGoalOrStandIdle()
	{
		Start("Level 1");
		var walker = Find("Civilian");
		Assert.Equal("Walk", walker.GetComponent<Animator>().state);
		// 30 is the z of CivilianGoal.
		Assert.Equal(30, walker.GetComponent<NavMeshAgent>().destination.z);
		Assert.Equal("Idle", Find("Stander").GetComponent<Animator>().state);
	}
}
