// Does Unity's part for the GamePlay scene: builds its objects, runs GameManager's Start and
// Update, and presses its buttons, from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	const string Usage = "usage: frame SECONDS | pause | resume | next | menu | restart | settings | camera | soldiers N | crash | park 0|1 | drop 0|1 | pref KEY N";

	/// <summary>
	/// Maps each typed word to the GameManager method it calls by name through SendMessage, so each
	/// value must match a method declared on GameManager.
	/// </summary>
	static Dictionary<string, string> Buttons = new Dictionary<string, string>
	{
		{ "pause", "Pause" }, { "resume", "Resume" }, { "next", "Next" }, { "menu", "MainMenu" },
		{ "restart", "Restart" }, { "settings", "Settings" }, { "camera", "CameraSkip" }
	};

	/// <summary>
	/// Build replaces this each time it runs, including after a typed restart, so a reference kept
	/// from an earlier build no longer points at the live scene.
	/// </summary>
	public static GameManager Manager;
	/// <summary>
	/// Keeps the last scene request that Command took, as a name or a build index in text; it stays
	/// "none" until the first request.
	/// </summary>
	public static string SceneAsked = "none";

	public static void Main(string[] args)
	{
		int level;
		if(args.Length != 1 || !int.TryParse(args[0], out level))
		{
			Console.WriteLine("usage: dotnet run --project example -- LEVEL");
			return;
		}
		// What the level menu does before it loads the scene.
		PlayerPrefs.SetInt("Level", level);
		// Runs after the Level pref is set because Build ends by running Start.
		Build();
		Console.WriteLine(State());
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// Prints the state only after a command that was accepted; an unknown line changes
			// nothing and prints the usage.
			Console.WriteLine(Command(line) ? State() : Usage);
		}
	}

	// Builds the GamePlay scene's objects, wires them into GameManager and runs its Start.
	public static void Build()
	{
		Manager = new GameObject("GameManager").AddComponent<GameManager>();
		// Ten levels and ten placement points: index i belongs to level i + 1, so level 3 uses
		// Levels[2] and LP[2].
		Manager.Levels = new GameObject[10];
		Manager.LP = new Transform[10];
		for(int i = 0; i < 10; i++)
		{
			Manager.Levels[i] = new GameObject("Level" + (i + 1));
			Manager.LP[i] = new GameObject("LP" + (i + 1)).transform;
			// Gives each point its own position and its own turn about the y axis, so a placed
			// truck shows which point was used; i = 0 gives (100, 0, -50) and (0, 0.0998, 0,
			// 0.995), a unit quaternion turned by 0.2 radians.
			Manager.LP[i].position = new Vector3(100 * (i + 1), 0, -50 * (i + 1));
			Manager.LP[i].rotation = new Quaternion(0, (float)Math.Sin(0.1 * (i + 1)), 0, (float)Math.Cos(0.1 * (i + 1)));
		}
		Manager.Truck = new GameObject("Truck");
		// This is more than zero, so the level does not count as complete at Start.
		Manager.Truck.AddComponent<Truck>().TotalSoldiers = 6;
		Manager.Truck.AddComponent<RCCCarControllerV2>();
		Manager.GameOver = new GameObject("GameOver");
		Manager.LevelComplete = new GameObject("LevelComplete");
		Manager.PausePanel = new GameObject("PausePanel");
		Manager.RccCanvas = new GameObject("RccCanvas");
		Manager.Health = new GameObject("Health").AddComponent<Slider>();
		// maxValue must be set before value, because the Slider clamps value to the current
		// maximum: with the default maximum of 1, setting 90 first would keep 1.
		Manager.Health.maxValue = 120f;
		Manager.Health.value = 90f;
		Manager.Timer = new GameObject("Timer").AddComponent<Text>();
		Manager.Rccmain = new GameObject("Rccmain");
		Manager.Rccmain.AddComponent<Camera>();
		Manager.Secondary = new GameObject("Secondary");
		// Only Rccmain starts enabled; State names the first enabled camera, and Rccmain is
		// checked first.
		Manager.Secondary.AddComponent<Camera>().enabled = false;
		// Start comes last because it works on the fields assigned above.
		Manager.SendMessage("Start");
	}

	// Runs one typed line, then loads "GamePlay" anew if the code asked for it; false for a
	// line that is unknown or malformed.
	public static bool Command(string line)
	{
		// Runs of spaces are ignored; an empty line leaves no words, so name is "" and the line is
		// rejected.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.Length > 0 ? words[0] : "";
		Truck truck = Manager.Truck.GetComponent<Truck>();
		float seconds;
		int n = 0;
		// True only when there are exactly two words and the second is an int; n stays 0
		// otherwise.
		bool whole = words.Length == 2 && int.TryParse(words[1], out n);
		if(words.Length == 1 && Buttons.ContainsKey(name))
			Manager.SendMessage(Buttons[name]);
		else if(name == "frame" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
		{
			// GameManager reads Time.deltaTime, which the stub multiplies by timeScale, so a
			// paused game (timeScale 0) loses no time while frames go on.
			Time.unscaledDeltaTime = seconds;
			Manager.SendMessage("Update");
		}
		else if(name == "soldiers" && whole)
			truck.TotalSoldiers = n;
		else if(name == "crash" && words.Length == 1)
			truck.GameDone = true;
		else if(name == "park" && whole && (n == 0 || n == 1))
			Parking.Parked = n == 1;
		else if(name == "drop" && whole && (n == 0 || n == 1))
			DropPointScript.Dropped = n == 1;
		else if(name == "pref" && words.Length == 3 && int.TryParse(words[2], out n))
			PlayerPrefs.SetInt(words[1], n);
		else
			return false;

		// Scene loads only store their target in SceneManager.loading; clearing it means each
		// request is taken once.
		string asked = SceneManager.loading;
		SceneManager.loading = null;
		if(asked != null)
			SceneAsked = asked;
		// Only GamePlay is rebuilt, and the rebuild keeps the prefs, so a restart stays on the
		// same level; build indices such as "0" or "1" are only recorded.
		if(asked == "GamePlay")
			Build();
		return true;
	}

	static string Shown(params GameObject[] objects)
	{
		// Lists the active objects by name, or "none" when no object is active.
		return Names(objects.Where(o => o.activeSelf).Select(o => o.name));
	}

	static string Names(IEnumerable<string> names)
	{
		return names.Any() ? string.Join(" ", names) : "none";
	}

	static string State()
	{
		GameManager m = Manager;
		RCCCarControllerV2 car = m.Truck.GetComponent<RCCCarControllerV2>();
		string camera = m.Rccmain.GetComponent<Camera>().enabled ? "Rccmain" : m.Secondary.GetComponent<Camera>().enabled ? "Secondary" : "none";
		// Range(2, 14) yields 2 to 15, so the keys Level2 to Level15 are checked.
		string unlocked = Names(Enumerable.Range(2, 14).Where(i => PlayerPrefs.GetInt("Level" + i) == 1).Select(i => "Level" + i));
		return "level " + Shown(m.Levels) + " | truck " + m.Truck.transform.position + " " + m.Truck.transform.rotation
			+ " | timer " + m.Timer.text + " health " + m.Health.value
			+ " | shown " + Shown(m.GameOver, m.LevelComplete, m.PausePanel, m.RccCanvas)
			+ " | wheel " + car.steeringWheelControl + " accelerometer " + car.useAccelerometerForSteer
			+ " | camera " + camera + " | volume " + AudioListener.volume + " timeScale " + Time.timeScale
			+ " | Completed " + GameManager.Completed + " Mainmenu.Next " + Mainmenu.Next
			+ " | unlocked " + unlocked + " | scene asked " + SceneAsked;
	}
}
