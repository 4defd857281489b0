// The console start: does Unity's part, reading one command a line and printing what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the last snapshot of what is shown and prints only what differs from it, so each command
/// answers with the changes it caused and not the whole screen.
/// </summary>
public static class Host
{
	/// <summary>
	/// The snapshot from the previous Run. A key seen for the first time is reported only when its
	/// value is not null, "", "hidden" or "on". A newly built object therefore appears as "Name:
	/// shown", while hidden objects and enabled behaviours stay silent.
	/// </summary>
	static Dictionary<string, string> shown = new Dictionary<string, string>();
	/// <summary>
	/// Filled by the handler that Main subscribes, and reset to null by Start. While it is null,
	/// the "advertising id" key is not reported.
	/// </summary>
	static string advertisingId;
	// The frames a command runs before the screen is read: a scene loaded by it has started by then.
	const int shownAfter = 3;

	/// <summary>
	/// The loop ends at end of input or once Application.Quit has set quitRequested. Only argument,
	/// format and index errors are printed and survive; any other exception ends the program.
	/// </summary>
	static void Main()
	{
		// Makes the invariant culture the default, so values formatted without a culture, such as
		// the volume and time scale in OnScreen, print with a dot on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		GooglePlayUtils.ActionAdvertisingIdLoaded += r =>
			advertisingId = r.isSuccess ? $"success {r.id}, limit ad tracking {r.isLimitAdTrackingEnabled}" : "failure";
		Console.WriteLine(Start());
		string line;
		// quitRequested is tested before reading, so no further line is read after a command that
		// quits.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				Console.WriteLine(Do(line));
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				// The state stays as far as the failed command got before it threw.
				Console.WriteLine(e.Message);
			}
		}
	}

	// A new run of the player: the scenes registered and the main menu open.
	public static string Start()
	{
		// Reset also empties the scene list, so Register must follow it before any load.
		Engine.Reset();
		Scenes.Register();
		// With the snapshot cleared, the first screen reports everything that is shown.
		shown.Clear();
		advertisingId = null;
		// This only queues the load. The frames in Run build index 0, the first scene that
		// Register adds, which is MainMenu.
		Application.LoadLevel(0);
		return Run(shownAfter);
	}

	// Carries out one command, then runs the frames that show its effect.
	public static string Do(string line)
	{
		// "level  Level 1" gives ["level", "Level", "1"]. Runs of spaces collapse, so rest is
		// "Level 1".
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "level":
				// The check turns an unknown name into an ArgumentException that Main prints.
				// Without it, the stub's Load would dereference a null level.
				if (MadLevel.activeConfiguration.FindLevelByName(rest) == null)
					throw new ArgumentException("no level named " + rest);
				MadLevel.LoadLevelByName(rest);
				return Run(shownAfter);
			case "wait":
				// Seconds become frames of Engine.step: "wait 2.1" gives round(2.1 / 0.02) = 105
				// frames. A missing number throws IndexOutOfRangeException, which Main prints.
				return Run((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step));
			case "key":
				// An unknown key name throws ArgumentException. Key runs its own two frames, so
				// Run adds none.
				Engine.Key(Enum.Parse<KeyCode>(words[1]));
				return Run(0);
			case "move":
				// Only x and z come from the command; y is set to 0.
				Shown(words[1]).transform.position = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), 0, float.Parse(words[3], CultureInfo.InvariantCulture));
				return Run(shownAfter);
			case "touch":
			case "leave":
				var collider = Shown(words[1]).GetComponent<Collider>();
				// The first name is the one entering or leaving, and the second receives the
				// message. "touch Police Bus" calls the Bus behaviours' OnTriggerEnter with the
				// Police collider.
				Shown(words[2]).SendMessage(words[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", collider);
				return Run(shownAfter);
		}
		// A button's On Click: the public method of that name on the scene's behaviours.
		var clicked = Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>())
			.Select(b => (b, method: b.GetType().GetMethod(words[0], Type.EmptyTypes))).Where(t => t.method != null).ToList();
		// GetMethod without flags finds only public parameterless methods, with the name matched
		// case by case, on active objects. A behaviour that is disabled still answers.
		if (clicked.Count == 0)
			throw new ArgumentException("nothing on screen answers " + words[0]);
		foreach (var (behaviour, method) in clicked)
			method.Invoke(behaviour, null);
		return Run(shownAfter);
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so naming a hidden object is an error, not a null.
	/// </summary>
	static GameObject Shown(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name + " is shown");

	static string Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
		var now = OnScreen();
		// A key is reported when its value changed, or when it is new and not a default value.
		// Keys that vanish, such as the objects of an unloaded scene, are not reported.
		var changes = now.Where(p => shown.TryGetValue(p.Key, out var before) ? before != p.Value : !(p.Value is null or "" or "hidden" or "on"))
			.Select(p => p.Key + ": " + p.Value).ToList();
		shown = now;
		return changes.Count > 0 ? string.Join(", ", changes) : "no change";
	}

	// What the screen, the speakers and the device show now.
	static Dictionary<string, string> OnScreen()
	{
		var s = new Dictionary<string, string>
		{
			["scene"] = Application.loadedLevelName,
			["volume"] = AudioListener.volume.ToString(),
			["time scale"] = Time.timeScale.ToString(),
			["quit"] = Application.quitRequested ? "yes" : "",
			["advertising id"] = advertisingId,
		};
		// Ads are numbered from 1 in the order they were shown, so one more ad adds one new key.
		for (int i = 0; i < allAds.shown.Count; i++)
			s["ad " + (i + 1)] = allAds.shown[i];
		for (int i = 0; i < Application.openedURLs.Count; i++)
			s["opened " + (i + 1)] = Application.openedURLs[i];
		foreach (var p in PlayerPrefs.values)
			s["saved " + p.Key] = p.Value.ToString();
		foreach (var p in MadLevelProfile.completed)
			s["completed " + p.Key] = p.Value ? "yes" : "no";
		// Engine clears GUI.draws before each OnGUI pass, so only the last frame's draws appear
		// here.
		foreach (var d in GUI.draws)
			s["minimap " + d.texture.name] = $"at {d.rect.x:0},{d.rect.y:0} turned {d.matrix.angle:0}";
		// Markers tagged "Goal" are left out. Components are described only for shown objects.
		foreach (var g in Engine.objects.Where(g => g.tag != "Goal"))
		{
			s[g.name] = g.activeSelf ? "shown" : "hidden";
			if (g.activeSelf)
				foreach (var c in g.GetComponents<Component>())
					Describe(s, g.name + " ", c);
		}
		return s;
	}

	static void Describe(Dictionary<string, string> s, string name, Component c)
	{
		// The first matching case wins. The Behaviour case has to stay last, since Text, Image,
		// Animator and the rest are Behaviours too. Transform, Collider and Rigidbody-free objects
		// match nothing.
		switch (c)
		{
			case Text t: s[name + "text"] = t.text; break;
			// An image with no sprite fails the guard and falls through to the Behaviour case,
			// giving "Image: on".
			case Image i when i.sprite: s[name + "sprite"] = i.sprite.name; break;
			case Animator a: s[name + "plays"] = a.state; break;
			case Animation a: s[name + "plays"] = a.state; break;
			case NavMeshAgent a: s[name + "goes to"] = $"{a.destination.x:0},{a.destination.z:0}"; break;
			// The clip's name is read only while the source plays.
			case AudioSource a: s[name + "sound"] = a.isPlaying ? a.clip.name + (a.loop ? ", looping" : "") : "silent"; break;
			case Rigidbody r: s[name + "constraints"] = r.constraints.ToString(); break;
			// Catches every other behaviour, such as Canvas, Button or a script, keyed by its type
			// name.
			case Behaviour b: s[name + b.GetType().Name] = b.enabled ? "on" : "off"; break;
		}
	}
}
