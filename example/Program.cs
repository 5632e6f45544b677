// The example plays Unity's part: it starts the game, reads one command a line from standard input, runs frames
// at 60 a second and shows what a player would see after each command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Reads commands until input ends, turns each into values on the static Input fields and one or
// more host frames, then prints the visible state with Show, while a line it cannot match prints
// only a notice. A frame clears keysDown and mouseDown, so each key or click is seen by the single
// frame run for it here.
const float cadru = 1 / 60f;
Scenes.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
	// Splitting into at most two parts lets the argument keep its spaces, as in the object name
	// "Main Camera".
	string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	string arg = words.Length > 1 ? words[1] : "";
	Console.WriteLine("> " + line.Trim());
	float seconds;
	// Invariant culture reads "1.5" the same on any locale, and an argument that is not a number
	// sends wait and gas to the unknown branch.
	bool timp = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
	GameObject target = GameObject.Find(arg);
	KeyCode key;
	// For example, wait 1.5 runs Math.Round(1.5 / (1/60)) = 90 frames.
	if (words[0] == "wait" && timp) Scenes.Run(seconds);
	else if (words[0] == "gas" && timp) Scenes.Gas(seconds);
	else if (words[0] == "key" && Enum.TryParse(arg, out key))
	{
		Input.keysDown.Add(key);
		Host.Frame(cadru);
	}
	else if ((words[0] == "click" || words[0] == "hover") && (target && target.GetComponent<Collider>() || words[0] == "hover" && arg == "none"))
	{
		// hover none aims at (-1, -1), the point Host.Reset uses, which is off every button;
		// RestartLevel at (230, 100, 150, 50) is aimed at its centre, (305, 125).
		Rect r = target ? target.GetComponent<Collider>().screenRect : new Rect(-1, -1, 0, 0);
		Input.mousePosition = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		Input.mouseDown = words[0] == "click";
		Host.Frame(cadru);
	}
	else if (words[0] == "pause" || words[0] == "resume") Host.ApplicationPause(words[0] == "pause");
	else if (words[0] == "close") Singleton<AdvertisementManager>.Instance.interstitial.Close();
	else
	{
		Console.WriteLine("unknown: " + line.Trim());
		continue;
	}
	Show();
}

static void Show()
{
	Console.WriteLine($"  scene {Host.scene}, timeScale {Time.timeScale}");
	foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<TextMesh>()))
		Console.WriteLine($"  {g.name}: {g.GetComponent<TextMesh>().text}");
	GameObject camera = GameObject.Find("Main Camera");
	GameObject bara = GameObject.Find("baraFuel");
	if (camera) Console.WriteLine("  open: " + string.Join(", ", Host.objects.Where(g => g.activeInHierarchy && g.transform.parent == camera.transform).Select(g => g.name)));
	if (bara) Console.WriteLine($"  fuel bar: {bara.transform.localScale.x:0.###}");
	foreach (GameObject g in Host.objects.Where(g => g.name == "CheckPoint(Clone)"))
		Console.WriteLine($"  sign at {g.transform.position.x}m: {g.transform.GetChild(0).GetComponent<Renderer>().materials[1].name}");
	if (GameObject.Find("StartMesh")) Console.WriteLine("  start picture");
	Console.WriteLine("  cursor: " + (Screen.showCursor ? "system" : "hidden")
		+ string.Concat(GUI.drawn.Select(d => $", {d.Item2.name} drawn at ({d.Item1.x}, {d.Item1.y})")));
}
