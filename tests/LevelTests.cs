/*
 * Plays the Level scene through its fuel, distance signs, pause, countdown, end screens, ads,
 * saving and cursor, and checks the resulting objects, texts and saved values. The constructor
 * captures console output, clears saved preferences and starts the game. The helpers then either
 * set Input fields and play one Host frame, or call Run and Gas from the statically imported
 * Scenes. Statics such as Time.timeScale, CarController.stopCar and PlayerPrefs are shared by
 * every test, so the assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using Endless2DTerrain;
using UnityEngine;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, on the same scene, and plays it frame by frame.
public class LevelTests
{
	/// <summary>
	/// Receives everything written to Console, so tests can look for the analytics, ad and
	/// activity-indicator lines the game prints.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// Output is redirected before the game starts so no startup line is lost, and preferences are
	/// wiped so records and counters from an earlier test do not leak in.
	/// </summary>
	public LevelTests()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Scenes.Start();
	}

	/// <summary>
	/// Places the pointer 10 pixels inside the named collider's screen rectangle, sets the button
	/// state and plays one frame so the game sees both together. A null name puts the pointer at
	/// (9, 9), away from the buttons these tests use.
	/// </summary>
	static void Point(string name, bool click)
	{
		Rect r = name == null ? new Rect(-1, -1, 0, 0) : GameObject.Find(name).GetComponent<Collider>().screenRect;
		Input.mousePosition = new Vector3(r.x + 10, r.y + 10, 0);
		Input.mouseDown = click;
		Host.Frame(1 / 60f);
	}

	static void Press(KeyCode key)
	{
		Input.keysDown.Add(key);
		Host.Frame(1 / 60f);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	static LevelManager Level { get { return Find("LevelManager").GetComponent<LevelManager>(); } }
	static GeneralScript General { get { return Find("GeneralScript").GetComponent<GeneralScript>(); } }
	static ButtonsManager Buttons { get { return Find("GeneralScript").GetComponent<ButtonsManager>(); } }
	/// <summary>
	/// The tests expect the bar width to be fuel divided by ten, so a full tank of 20 gives 2.
	/// </summary>
	static float Fuel { get { return Find("LevelManager").GetComponent<TimeManager>().GetFloatTime(); } }
	static float Bar { get { return Find("baraFuel").transform.localScale.x; } }
	static GameObject[] Signs { get { return Host.objects.Where(g => g.name == "CheckPoint(Clone)").ToArray(); } }

	// Out of fuel after 20 s of gas at 25 m/s, then the lost screen three seconds later.
	static void RunOutOfFuel()
	{
		// After 1.1 s the Pause button is showing, as the Escape test checks; most tests begin
		// with this same wait.
		Run(1.1f);
		Gas(21);
		Run(3.1f);
	}

	[Fact]
	public void LevelStartResetsTheLevelAndPausesTheFuelTimer()
	{
		Assert.Equal("Level", Host.scene);
		Assert.Null(Find("Pause"));
		Assert.Null(Find("PauseMenu"));
		Assert.Null(Find("Countdown"));
		Assert.Equal(2, Bar);
		Assert.Equal(1, Time.timeScale);
		Run(0.5f);
		Assert.Equal(20, Fuel);

		// A restart after a stopped run, with time stopped and a bigger tank.
		CarController.stopCar = true;
		LevelManager.currentSemn = 4;
		TerrainManager.genereazaSemn = true;
		Time.timeScale = 0;
		General.combustibilUpgrade = 1;
		// Reloading must reset each of these statics, and combustibilUpgrade 1 raises the tank
		// from 20 to 30.
		Application.LoadLevel("Level");
		Host.Frame(1 / 60f);
		Assert.False(CarController.stopCar);
		Assert.Equal(1, LevelManager.currentSemn);
		Assert.False(TerrainManager.genereazaSemn);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(30, Fuel);
		Run(1.1f);
		Point("Pause", true);
		Assert.NotNull(Find("PauseMenu"));
	}

	[Fact]
	public void RaceStartShowsPauseAndLetsEscapeWork()
	{
		Run(0.5f);
		// Escape at 0.5 s is ignored; once Pause is shown, it opens the pause menu and stops time.
		Press(KeyCode.Escape);
		Assert.Null(Find("PauseMenu"));
		Run(0.6f);
		Assert.NotNull(Find("Pause"));
		Press(KeyCode.Escape);
		Assert.NotNull(Find("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void HudShowsFurthestDistanceLifeAndCoins()
	{
		Run(1.1f);
		Gas(2);
		GameObject truck = Find("MonsterTruck");
		// The truck is moved 20 m back, but the distance text keeps the furthest x reached, and
		// 57.4 life is shown as 57%.
		float x = truck.transform.position.x;
		truck.transform.position = new Vector3(x - 20, 0, 0);
		truck.GetComponent<CarController>().life = 57.4f;
		Level.coins = 3;
		Run(0.1f);
		Assert.Equal(Math.Round(x) + "m", Text("distantaText"));
		Assert.Equal("57%", Text("damageText"));
		Assert.Equal("3", Text("coinsText"));
	}

	[Fact]
	public void FuelRunsOnlyWithTheAcceleratorAndTheBarFollowsIt()
	{
		// Idle seconds burn nothing; 5 s of gas takes 5 of 20, leaving 15 and a bar of 1.5.
		// Sixteen more drive fuel below zero while the bar stops at 0.
		Run(3);
		Assert.Equal(20, Fuel);
		Gas(5);
		Run(1);
		Assert.InRange(Fuel, 14.9f, 15.1f);
		Assert.InRange(Bar, 1.49f, 1.51f);
		Gas(16);
		Run(1);
		Assert.True(Fuel < 0);
		Assert.Equal(0, Bar);
	}

	[Fact]
	public void DistanceSignsAndTheRecordSignStandAtTheirDistances()
	{
		// A best record of 450 adds a record sign between the 300 and 500 signs; 16.5 s at 25 m/s
		// is about 412 m.
		PlayerPrefs.SetFloat("bestRecordDistance", 450);
		Scenes.Start();
		Run(1.1f);
		Gas(16.5f);
		Assert.Equal(new float[] { 300, 450, 500 }, Signs.Select(s => s.transform.position.x));
		Assert.Equal(new[] { "300m", "record", "500m" }, Signs.Select(s => s.transform.GetChild(1).GetComponent<Renderer>().materials[1].name));
	}

	[Fact]
	public void NoRecordSignOnceTheCarIsStopped()
	{
		PlayerPrefs.SetFloat("bestRecordDistance", 450);
		Scenes.Start();
		Run(1.1f);
		// Once the run is ended, passing 450 places no record sign.
		Level.checkGameEnd();
		Find("MonsterTruck").transform.position = new Vector3(400, 0, 0);
		Run(1);
		Assert.Equal(new float[] { 300, 500 }, Signs.Select(s => s.transform.position.x));
	}

	[Fact]
	public void StartPictureGoesPast150Metres()
	{
		Run(1.1f);
		// 5.6 s at 25 m/s is 140 m, short of 150; 0.5 s more reaches 152.5 m.
		Gas(5.6f);
		Assert.NotNull(Find("StartMesh"));
		Gas(0.5f);
		Assert.Null(Find("StartMesh"));
	}

	[Fact]
	public void OutOfFuelEndsTheRunAndShowsTheLostScreen()
	{
		Run(1.1f);
		Level.coins = 2;
		Gas(21);
		Assert.True(CarController.stopCar);
		Assert.Null(Find("Pause"));
		Assert.Null(Find("AlignLeft"));
		Assert.Null(Find("AlignRight"));
		// 21 s of gas outlasts the 20 s tank and stops at 501 m, which becomes both the record and
		// the total distance.
		Assert.Equal(501, GeneralScript.bestRecordDistance);
		Assert.Equal(501, General.totalDistanceStatistics);
		Assert.Equal(2, General.totalCoinsForSpent);
		Assert.Equal(1, PlayerPrefs.GetInt("numberOfLevelRestart"));
		// Fuel stays frozen after the end, and the lost screen appears only after about three
		// seconds.
		float fuel = Fuel;
		Run(1);
		Assert.Equal(fuel, Fuel);
		Assert.Null(Find("LostScreen(Clone)"));
		Run(1.2f);
		Assert.Equal("2", Text("CoinsFinal"));
		Assert.Equal("501m", Text("DistanceFinal"));
		Assert.Equal("YOU'RE OUT OF FUEL", Text("MesajFinal"));
		// The frame-rate bucket here is 30+, while the next test, whose Run calls pass 0.2f,
		// expects 0-10.
		Assert.Contains("analytics: FPS:30+", log.ToString());
	}

	[Fact]
	public void EndFromOutsideWithFuelLeftSaysDestroyedAndSetsNoShortRecord()
	{
		// Ending at 100 m with fuel left shows the destroyed message; the record stays 0 but total
		// distance still gains 100.
		Run(1.1f, 0.2f);
		Gas(4);
		Level.checkGameEnd();
		Run(3.2f, 0.2f);
		Assert.Equal("YOUR CAR IS DESTROYED", Text("MesajFinal"));
		Assert.Equal(0, GeneralScript.bestRecordDistance);
		Assert.Equal(100, General.totalDistanceStatistics);
		Assert.Contains("analytics: FPS:0-10", log.ToString());
	}

	[Fact]
	public void PauseAndResumeCountDownBeforeTimeRuns()
	{
		// Resuming counts 3, 2, 1, GO! at one second per step. Escape does nothing during the
		// count, the controls return at 1, and Pause returns only after GO! is gone.
		Run(1.1f);
		Point("Pause", true);
		Assert.NotNull(Find("PauseMenu"));
		Assert.Null(Find("AlignLeft"));
		Assert.Null(Find("Pause"));
		Assert.Equal(0, Time.timeScale);
		Point("ResumeLevel", true);
		Assert.Null(Find("PauseMenu"));
		Assert.Equal("3", Text("Countdown"));
		Press(KeyCode.Escape);
		Assert.Null(Find("PauseMenu"));
		Run(1);
		Assert.Equal("2", Text("Countdown"));
		Assert.Null(Find("AlignLeft"));
		Run(1);
		Assert.Equal("1", Text("Countdown"));
		Assert.NotNull(Find("AlignLeft"));
		Assert.Null(Find("Pause"));
		Run(1);
		Assert.Equal("GO!", Text("Countdown"));
		Run(1.1f);
		Assert.Null(Find("Countdown"));
		Assert.NotNull(Find("Pause"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ButtonSoundIsStoppedWhenEffectsAreMuted()
	{
		Run(1.1f);
		Point("Pause", true);
		AudioSource sound = Find("GeneralScript").GetComponent<AudioSource>();
		Assert.Equal("hitbutton", sound.clip.name);
		Assert.True(sound.isPlaying);
		// With effects muted, the next button press stops the click sound.
		Buttons.stopFx = 1;
		Point("ResumeLevel", true);
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void PauseMenuButtonsRestartTheLevelOrGoToTheMenu()
	{
		Run(1.1f);
		Gas(2);
		// Restart keeps time at 0 while Loading shows, whereas MainMenu sets time back to 1 and
		// records CarSelect as the interface to open.
		Point("Pause", true);
		Point("RestartLevelMenu", true);
		Assert.NotNull(Find("Loading(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Run(0.7f);
		Assert.Equal("0m", Text("distantaText"));
		Assert.Null(Find("PauseMenu"));

		Run(1.1f);
		Point("Pause", true);
		Point("MainMenu", true);
		Assert.NotNull(Find("Loading(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("CarSelect(Clone)", General.currentInterface);
		Run(0.7f);
		Assert.Equal("Menu", Host.scene);
	}

	[Fact]
	public void LostScreenButtonsWaitForALoadedAdAndSave()
	{
		// With an interstitial loaded, Loading and the save wait until the ad closes. With none
		// loaded, RestartLevel goes ahead at once, and two 501 m runs save 1002.
		RunOutOfFuel();
		Point("NextLevel", true);
		Assert.Contains("ad: interstitial shown", log.ToString());
		Run(1);
		Assert.Null(Find("Loading(Clone)"));
		Singleton<AdvertisementManager>.Instance.interstitial.Close();
		Assert.NotNull(Find("Loading(Clone)"));
		Assert.Equal(501, PlayerPrefs.GetFloat("totalDistanceStatistics"));
		Run(0.7f);
		Assert.Equal("Menu", Host.scene);

		Application.LoadLevel("Level");
		RunOutOfFuel();
		Singleton<AdvertisementManager>.Instance.interstitialLoadedAdmob = false;
		Point("RestartLevel", true);
		Assert.NotNull(Find("Loading(Clone)"));
		Assert.Equal(1002, PlayerPrefs.GetFloat("totalDistanceStatistics"));
		Run(0.7f);
		Assert.Equal("Level", Host.scene);
		Assert.Equal("0m", Text("distantaText"));
	}

	[Fact]
	public void SavedValuesAreReadBackOnTheNextStart()
	{
		// Gas(8) ends at 200 m; SaveValues stores the mute flag, first-time flag and record for
		// the next start. A further 100 m run makes the total 300 and the restart count 2.
		Run(1.1f);
		Gas(8);
		Level.checkGameEnd();
		Buttons.stopFx = 1;
		General.firstTime = 1;
		Level.SaveValues();
		Scenes.Start();
		Assert.Equal(1, Buttons.stopFx);
		Assert.Equal(1, General.firstTime);
		Assert.Equal(200, GeneralScript.bestRecordDistance);
		Run(1.1f);
		Gas(4);
		Level.checkGameEnd();
		Assert.Equal(300, General.totalDistanceStatistics);
		Assert.Equal(2, GeneralScript.numberOfLevelRestart);
	}

	[Fact]
	public void AppPauseStopsMutedSoundsAndPausesOnReturn()
	{
		Run(1.1f);
		// Pausing the app stops this looping sound while music is muted, and returning opens the
		// pause menu with time stopped. Returning after the run has ended opens no menu.
		GeneralScript.soundManagerRef.AddFxSound("hitbutton", true, 1);
		AudioSource music = Find("GeneralScript").GetComponent<AudioSource>();
		Buttons.stopMusic = 1;
		Host.ApplicationPause(true);
		Assert.False(music.isPlaying);
		Assert.Null(Find("PauseMenu"));
		Host.ApplicationPause(false);
		Assert.NotNull(Find("PauseMenu"));
		Assert.Equal(0, Time.timeScale);

		Scenes.Start();
		RunOutOfFuel();
		Host.ApplicationPause(false);
		Assert.Null(Find("PauseMenu"));
	}

	[Fact]
	public void LoadingOverlayMovesInWhileTimeIsStopped()
	{
		// The overlay piece named stanga is mid-slide at 0.3 s even though timeScale is 0; by 0.65
		// s the level has reloaded and the overlay is gone.
		Run(1.1f);
		Point("Pause", true);
		Point("RestartLevelMenu", true);
		Run(0.3f);
		Assert.Contains("activity indicator started", log.ToString());
		Assert.InRange(Find("stanga").transform.position.x, -6, -4);
		Assert.Equal(0, Time.timeScale);
		Run(0.35f);
		Assert.Equal("0m", Text("distantaText"));
		Assert.Null(Find("stanga"));
	}

	[Fact]
	public void HandCursorShowsOverButtons()
	{
		// Hovering Pause hides the system cursor and draws one Hand image, with y written as 480
		// minus 430, or 50; pointing elsewhere restores the cursor.
		Run(1.1f);
		Point("Pause", false);
		Run(0.1f);
		Assert.False(Screen.showCursor);
		(Rect rect, Texture image) = GUI.drawn.Single();
		Assert.Equal("Hand", image.name);
		Assert.Equal(new[] { 650f, 480 - 430f }, new[] { rect.x, rect.y });
		Point(null, false);
		Assert.True(Screen.showCursor);
		Assert.Empty(GUI.drawn);
	}
}
