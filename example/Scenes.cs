// The host's scenes and prefabs: what Unity would load from the project's scene and prefab files, built in code
// (scenes are not written as files; art and sound are blank placeholders), and the frames run over them. The example
// and the tests both start here.
using System;
using Endless2DTerrain;
using UnityEngine;

public static class Scenes
{
	// Starts the game: the kept "GeneralScript" object, then the "Level" scene.
	public static void Start()
	{
		Host.Reset();
		Host.Scene("Level", Level);
		Host.Scene("Menu", () => { });
		Host.Asset("Hand", new Texture2D());
		Host.Asset("hitbutton", new AudioClip());
		GameObject semn = new GameObject("CheckPoint");
		Child(semn, "fata").AddComponent<Renderer>().materials = new[] { new Material { name = "lemn" } };
		Child(semn, "spate").AddComponent<Renderer>().materials = new[] { new Material { name = "lemn" } };
		Host.Asset("CheckPoint", semn);
		GameObject loading = new GameObject("Loading");
		loading.AddComponent<LoadingAnimation>();
		Child(loading, "stanga").transform.localPosition = new Vector3(-10, 0, 0);
		Host.Asset("Loading", loading);
		GameObject lost = new GameObject("LostScreen");
		foreach (string text in new[] { "CoinsFinal", "DistanceFinal", "MesajFinal" }) Child(lost, text).AddComponent<TextMesh>();
		Button(lost, "NextLevel", 420, 100);
		Button(lost, "RestartLevel", 230, 100);
		Host.Asset("LostScreen", lost);
		Host.Asset("WinScreen", new GameObject("WinScreen"));
		Host.Asset("CongratulationsScreen", new GameObject("CongratulationsScreen"));
		GameObject general = new GameObject("GeneralScript");
		general.AddComponent<ButtonsManager>();
		general.AddComponent<CustomTween>();
		general.AddComponent<SoundManager>();
		general.AddComponent<GeneralScript>();
		Application.LoadLevel("Level");
		Host.Frame(0);
	}

	// Runs frames for the given seconds, 60 a second unless another frame length is given.
	public static void Run(float seconds, float frame = 1 / 60f)
	{
		for (int i = 0; i < Math.Round(seconds / frame); i++) Host.Frame(frame);
	}

	// Holds the accelerator, the Right arrow, while the frames run.
	public static void Gas(float seconds)
	{
		Input.keysHeld.Add(KeyCode.RightArrow);
		Run(seconds);
		Input.keysHeld.Remove(KeyCode.RightArrow);
	}

	static void Level()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		GameObject manager = new GameObject("LevelManager");
		LevelManager levelManager = manager.AddComponent<LevelManager>();
		levelManager.fuelTank = new float[] { 20, 30, 40 };
		// One material a distance sign, and the last for the record sign.
		int semne = LevelManager.arrayDistanta.Length;
		levelManager.materialDistanta = new Material[semne + 1];
		for (int i = 0; i <= semne; i++) levelManager.materialDistanta[i] = new Material { name = i < semne ? LevelManager.arrayDistanta[i] + "m" : "record" };
		manager.AddComponent<TimeManager>();
		manager.AddComponent<HUDFPS>();
		GameObject truck = new GameObject("MonsterTruck");
		truck.AddComponent<CarController>();
		new GameObject("Endless 2D Terrain").AddComponent<TerrainDisplayer>().leadObject = truck.transform;
		foreach (string text in new[] { "Countdown", "distantaText", "coinsText", "damageText", "timeText" }) new GameObject(text).AddComponent<TextMesh>();
		new GameObject("baraFuel").transform.localScale = new Vector3(2, 0.2f, 1);
		new GameObject("AlignLeft");
		new GameObject("AlignRight");
		new GameObject("StartMesh");
		Button(null, "Pause", 640, 420);
		GameObject pauseMenu = Child(camera, "PauseMenu");
		Button(pauseMenu, "ResumeLevel", 300, 280);
		Button(pauseMenu, "MainMenu", 300, 215);
		Button(pauseMenu, "RestartLevelMenu", 300, 150);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		if (parent) child.transform.parent = parent.transform;
		return child;
	}

	static void Button(GameObject parent, string name, float x, float y)
	{
		GameObject button = Child(parent, name);
		button.AddComponent<Collider>().screenRect = new Rect(x, y, 150, 50);
		button.AddComponent<MousePointer>();
	}
}
