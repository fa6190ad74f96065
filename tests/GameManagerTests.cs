/*
 * Drives the GamePlay scene that Program builds, using the same typed commands as the example, and
 * checks what GameManager's Start and Update leave in the objects, statics and prefs. PlayerPrefs,
 * Time, AudioListener, the Parking and DropPointScript flags, the static Completed and Console.Out
 * are shared by every test, so parallel runs are switched off. Each test gets a new instance whose
 * constructor loads level 3. Load clears only some of that shared state before building, so a test
 * can set the rest on purpose and check that Start restores it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives GameManager in the scene that the example builds, through the example's commands.
public class GameManagerTests
{
	/// <summary>
	/// These point at the scene made by the last Load; a typed restart replaces Program.Manager, so
	/// a test that restarts reads it directly.
	/// </summary>
	GameManager m;
	RCCCarControllerV2 car;

	public GameManagerTests()
	{
		Load(3);
	}

	// Fresh prefs and statics, the saved level, and a fresh scene.
	void Load(int level)
	{
		// The prefs and these statics outlive each test's scene, so they are reset before every
		// build.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Level", level);
		GameManager.camcounter = 0;
		Parking.Parked = DropPointScript.Dropped = false;
		Program.Build();
		m = Program.Manager;
		car = m.Truck.GetComponent<RCCCarControllerV2>();
	}

	void Run(params string[] lines)
	{
		foreach(string line in lines)
			Assert.True(Program.Command(line), line);
	}

	bool On(GameObject camera)
	{
		return camera.GetComponent<Camera>().enabled;
	}

	[Fact]
	public void StartSetsTheCountdownAndHidesThePanels()
	{
		// These wrong values are set before Load, so the asserts below can only pass if Start puts
		// them back.
		AudioListener.volume = Time.timeScale = 0f;
		GameManager.Completed = true;
		Load(3);
		Assert.Equal(250f, m.Health.maxValue);
		Assert.Equal(250f, m.Health.value);
		Assert.All(m.Levels.Concat(new[] { m.GameOver, m.LevelComplete, m.PausePanel }), o => Assert.False(o.activeSelf));
		Assert.True(m.RccCanvas.activeSelf);
		Assert.True(On(m.Rccmain));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameManager.Completed);
	}

	[Fact]
	public void FirstUpdateShowsTheLevelAndPlacesTheTruckOnce()
	{
		Run("frame 1");
		Assert.True(m.Levels[2].activeSelf);
		Assert.Equal(m.LP[2].position, m.Truck.transform.position);
		Assert.Equal(m.LP[2].rotation, m.Truck.transform.rotation);
		// The truck is moved after the first frame, and the next frame leaves it there, which
		// shows it is placed only once.
		m.Truck.transform.position = new Vector3(1, 2, 3);
		Run("frame 1");
		Assert.Equal(new Vector3(1, 2, 3), m.Truck.transform.position);
	}

	[Fact]
	public void CountdownTakesEachFrameOffAndShowsItRounded()
	{
		// 250 - 0.6 - 0.3 = 249.1, compared to three decimal places; the timer shows the rounded
		// 249.
		Run("frame 0.6", "frame 0.3");
		Assert.Equal(249.1f, m.Health.value, 3);
		Assert.Equal("249", m.Timer.text);
	}

	[Fact]
	public void SettingsCyclesTheSteeringModes()
	{
		// Cycle seen below: neither flag, then wheel only, then accelerometer only, then neither
		// again.
		car.steeringWheelControl = car.useAccelerometerForSteer = true;
		Run("frame 1");
		Assert.False(car.steeringWheelControl || car.useAccelerometerForSteer);
		Run("settings", "frame 1");
		Assert.True(car.steeringWheelControl && !car.useAccelerometerForSteer);
		Run("settings", "frame 1");
		Assert.True(!car.steeringWheelControl && car.useAccelerometerForSteer);
		Run("settings", "frame 1", "frame 1");
		Assert.False(car.steeringWheelControl || car.useAccelerometerForSteer);
	}

	[Fact]
	public void CameraSkipSwitchesBetweenTheCameras()
	{
		Run("camera", "frame 1");
		Assert.True(On(m.Secondary) && !On(m.Rccmain));
		Run("camera", "frame 1", "frame 1");
		Assert.True(On(m.Rccmain) && !On(m.Secondary));
	}

	[Fact]
	public void CountdownRunningOutIsGameOver()
	{
		Run("frame 300");
		Assert.True(m.GameOver.activeSelf);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(m.RccCanvas.activeSelf);
	}

	[Fact]
	public void NoSoldiersLeftCompletesTheLevel()
	{
		Run("soldiers 0", "frame 1");
		Assert.True(m.LevelComplete.activeSelf);
		Assert.True(GameManager.Completed);
		Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
		// Once the level is complete, a 300-second frame takes nothing off the countdown and
		// causes no game over.
		Run("frame 300");
		Assert.Equal(249f, m.Health.value);
		Assert.False(m.GameOver.activeSelf);
	}

	[Fact]
	public void PauseFreezesTheCountdownUntilResume()
	{
		// One frame takes 1 (250 to 249); the paused 5-second frame takes nothing because
		// timeScale is 0; after resume, one more frame gives 248.
		Run("frame 1", "pause", "frame 5");
		Assert.True(m.PausePanel.activeSelf);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(249f, m.Health.value);
		Run("resume", "frame 1");
		Assert.False(m.PausePanel.activeSelf);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(248f, m.Health.value);
	}

	[Fact]
	public void NextAndMainMenuAskForTheMenuScenes()
	{
		Run("next");
		Assert.Equal(1, Mainmenu.Next);
		// Next asks for build index 0 and MainMenu for index 1; Program only records these and
		// does not rebuild.
		Assert.Equal("0", Program.SceneAsked);
		Run("menu");
		Assert.Equal(0, Mainmenu.Next);
		Assert.Equal("1", Program.SceneAsked);
	}

	[Fact]
	public void RestartStartsTheRoundOver()
	{
		Run("frame 100", "crash", "frame 1", "restart");
		Assert.Equal("GamePlay", Program.SceneAsked);
		Assert.Equal(250f, Program.Manager.Health.value);
		Assert.False(Program.Manager.GameOver.activeSelf);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void LevelOutsideOneToTenKeepsTheSceneValuesAndPlacesNothing()
	{
		// Level 0 gives no level, so the scene's 120 maximum stays and one frame takes 90 down to
		// 89.
		Load(0);
		Run("frame 1");
		Assert.Equal(120f, m.Health.maxValue);
		Assert.Equal(89f, m.Health.value);
		Assert.All(m.Levels, o => Assert.False(o.activeSelf));
		Assert.Equal(new Vector3(0, 0, 0), m.Truck.transform.position);
	}

	[Fact]
	public void EarlyLevelsUnlockTheirLaterLevelOnlyAfterTheOneBefore()
	{
		Load(2);
		// Level 2's win unlocks Level13 only when Level12 is already 1.
		Run("soldiers 0", "frame 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Level13"));
		Load(2);
		Run("pref Level12 1", "soldiers 0", "frame 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Level13"));
	}

	[Fact]
	public void WheelStaysOffWhilePausedParkedDroppedOrWithNothingLeft()
	{
		// Each blocker runs in a fresh scene; "frame 300" blocks by running the 250-second
		// countdown out.
		foreach(string blocker in new[] { "pause", "park 1", "drop 1", "soldiers 0", "frame 300" })
		{
			Load(3);
			Run("settings", "frame 1");
			Assert.True(car.steeringWheelControl);
			Run(blocker, "frame 1");
			Assert.False(car.steeringWheelControl, blocker);
		}
	}

	[Fact]
	public void CameraStaysWhileParkedOrDropped()
	{
		foreach(string blocker in new[] { "park 1", "drop 1" })
		{
			Load(3);
			Run(blocker, "camera", "frame 1");
			Assert.True(On(m.Rccmain) && !On(m.Secondary), blocker);
		}
	}

	[Fact]
	public void CrashEndsTheRoundAsTheTimeOutDoes()
	{
		Run("crash", "frame 1");
		Assert.True(m.GameOver.activeSelf);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(m.RccCanvas.activeSelf);
	}

	[Fact]
	public void EndOfRoundInterstitialIsAskedForOnceARound()
	{
		// Output is captured across a win and a loss with extra frames after each, and the console
		// is restored before asserting so a failure reports normally.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run("soldiers 0", "frame 1", "frame 1", "frame 1");
		Load(3);
		Run("crash", "frame 1", "frame 1", "frame 1");
		Console.SetOut(console);
		string[] lines = output.ToString().Split('\n');
		// Each of these two calls must appear on exactly one line across both rounds, so the
		// frames after a round ends do not show it again.
		Assert.Single(lines, l => l.StartsWith("Admob.showInterstitial"));
		Assert.Single(lines, l => l.StartsWith("AppLovin.ShowInterstitial"));
	}
}
