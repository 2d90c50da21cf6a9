// Plays Unity's part for the game: loads its scenes, runs the frames and delivers the player's
// taps and keys, read one command a line from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from a console by reading one command per line and printing the screen after
/// each. Main picks the level mode from the first argument, loads the home scene, then after every
/// command lets a second of game time pass and prints again. Run and Key advance time through
/// Engine.RunFrame. Click looks for a button among the active objects of the active scene. Screen
/// renders the hierarchy as indented text through Print, Describe and IsWidget. Input ends at end
/// of stream or once the application quits.
/// </summary>
public static class Player
{
	private const float FRAME = 0.1f;

	public static void Main(string[] args)
	{
		var quit = false;
		Application.quitting += () => quit = true;
		Scenes.Register(args.Length > 0 ? (LevelMode)Enum.Parse(typeof(LevelMode), args[0], true) : LevelMode.Picture);
		// LoadScene only queues the scene; it is built at the end of the first frame that Run
		// plays.
		SceneManager.LoadScene("PortraitHome");
		Run(1f);
		Console.Write(Screen());

		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			// Splits on the first space only, so "click Next level" keeps "Next level" as one
			// argument.
			var command = line.Trim().Split(new[] { ' ' }, 2);
			var argument = command.Length > 1 ? command[1].Trim() : string.Empty;
			switch (command[0])
			{
				case "click":
					if (!Click(argument))
					{
						Console.WriteLine("No button: " + argument);
					}
					break;
				case "key":
					Key((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
					break;
				case "wait":
					Run(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
					break;
				default:
					Console.WriteLine("Commands: click TEXT, key NAME, wait SECONDS");
					// Unknown commands skip both the second of play and the screen reprint.
					continue;
			}

			Run(1f);
			if (!quit)
			{
				Console.Write(Screen());
			}
		}
	}

	/// <summary>Runs that much game time in frames of a tenth of a second.</summary>
	public static void Run(float seconds)
	{
		// Frames run until t comes within 0.001 of seconds, so time rounds up to whole frames: 1
		// second is 10 frames, 0.25 is 3, and 0 or less runs none.
		for (var t = 0f; t < seconds - 0.001f; t += FRAME)
		{
			Engine.RunFrame(FRAME);
		}
	}

	/// <summary>Holds the key for one frame.</summary>
	public static void Key(KeyCode key)
	{
		Input.held.Add(key);
		Engine.RunFrame(FRAME);
		Input.held.Remove(key);
	}

	/// <summary>Taps the first active, interactable button whose own or child text, or whose name, is text.</summary>
	public static bool Click(string text)
	{
		var button = Objects().Select(o => o.GetComponent<Button>())
			.FirstOrDefault(b => b && b.enabled && b.interactable && (b.name == text || Labels(b.gameObject).Contains(text)));
		if (button)
		{
			button.onClick.Invoke();
		}

		// The button converts to false when nothing matched.
		return button;
	}

	/// <summary>The scene's name, then each active object's text, sprite and button in hierarchy order.</summary>
	public static string Screen()
	{
		var screen = new StringWriter();
		screen.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
		foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
		{
			Print(root, 0, screen);
		}

		return screen.ToString();
	}

	private static IEnumerable<GameObject> Objects()
	{
		return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>())
			.Select(t => t.gameObject).Where(o => o.activeInHierarchy);
	}

	private static List<string> Labels(GameObject go)
	{
		// Only enabled, active, non-empty texts on the object and its descendants count.
		return go.GetComponentsInChildren<Text>().Where(t => t.enabled && t.gameObject.activeInHierarchy && t.text != string.Empty)
			.Select(t => t.text.Replace("\n", " ")).ToList();
	}

	private static List<GameObject> Children(GameObject go)
	{
		// Only direct children that are themselves active, in hierarchy order.
		return Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).Where(c => c.activeSelf).ToList();
	}

	/// <summary>A button or image, whose children are only its labels.</summary>
	private static bool IsWidget(GameObject go)
	{
		// An object with no active children qualifies, since All holds on an empty list.
		return (go.GetComponent<Button>() || go.GetComponent<Image>()) && Children(go).All(c => c.GetComponent<Text>() && Children(c).Count == 0);
	}

	private static string Describe(GameObject go)
	{
		var button = go.GetComponent<Button>();
		var image = go.GetComponent<Image>();
		var label = string.Join(" ", Labels(go));
		if (button && button.enabled && button.interactable)
		{
			return "[" + (label != string.Empty ? label : go.name) + "]";
		}

		if (button || image)
		{
			var angle = go.transform.eulerAngles.z;
			// An unlabelled image with sprite "Star" at z 90 gives "<Star> turned 90°"; null means
			// nothing to show, and Print skips it.
			return label != string.Empty ? label : image && image.sprite ? "<" + image.sprite.name + ">" + (angle != 0f ? " turned " + angle.ToString("0") + "°" : string.Empty) : null;
		}

		var text = go.GetComponent<Text>();
		return text && text.enabled && text.text != string.Empty ? go.name + ": " + text.text.Replace("\n", " ") : null;
	}

	private static void Print(GameObject go, int indent, TextWriter screen)
	{
		if (!go.activeSelf)
		{
			return;
		}

		var children = Children(go);
		var pad = new string(' ', indent * 2);
		// A parent whose active children are all widgets prints on one line, such as "Row: [Yes]
		// [No]".
		if (children.Count > 0 && children.All(IsWidget))
		{
			screen.WriteLine(pad + go.name + ": " + string.Join(" ", children.Select(Describe).Where(d => d != null)));
			return;
		}

		var own = Describe(go);
		if (own != null)
		{
			screen.WriteLine(pad + own);
			// A widget's labels are already in its description, so its children aren't printed.
			if (IsWidget(go))
			{
				return;
			}

			// Children indent under a described object; under an undescribed one they stay at its
			// level.
			indent++;
		}

		foreach (var child in children)
		{
			Print(child, indent, screen);
		}
	}
}
