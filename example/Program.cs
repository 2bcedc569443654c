// The start: opens a scene, runs a frame, then reads the typed commands of a player until quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GameGlobalInfo;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		// A screen size is read only when a scene name, a width and a height are all given, as in
		// "GamePlay 400 960"; int.Parse throws on a size that is not a whole number.
		if (args.Length > 2)
		{
			Screen.width = int.Parse(args[1]);
			Screen.height = int.Parse(args[2]);
		}
		Run("load " + (args.Length > 0 ? args[0] : "MainMenu"));
		string line;
		// Reading stops at Application.Quit, at the end of input, or at a line that is just
		// "quit".
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Run(line);
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Only the first two words give the command and its argument; wait and stick take their
		// number from the last word instead.
		string command = words.FirstOrDefault(), arg = words.Length > 1 ? words[1] : "";
		float number = 0;
		if (command == null)
			return;
		// The number is parsed with the invariant culture, so "0.5" reads the same in every
		// locale; a bad number only prints a message, and the command does nothing else.
		if ((command == "wait" || command == "stick") && !float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			Console.WriteLine("not a number: " + words.Last());
		else if (command == "click")
		{
			// Looks through the live scripts in order for a public, parameterless instance method
			// of that name declared on the script's own class, so inherited methods are not found;
			// destroyed scripts are skipped by their bool test.
			var button = Scenes.scripts.Where(s => s).Select(s => (script: s, method: s.GetType().GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes))).FirstOrDefault(b => b.method != null);
			if (button.method == null)
				Console.WriteLine("no method " + arg + " here");
			else
			{
				button.method.Invoke(button.script, null);
				Step();
			}
		}
		else if (command == "key" && Enum.GetNames<KeyCode>().Contains(arg))
		{
			Engine.keys.Add(Enum.Parse<KeyCode>(arg));
			Step();
		}
		else if (command == "stick" && (arg == "Horizontal" || arg == "Vertical"))
			TouchController.axes[arg] = Math.Clamp(number, -1, 1);
		else if (command == "hit" || command == "leave")
			Touch(command == "hit", arg);
		else if (command == "wait")
			for (int i = 0; i < Math.Round(number / 0.02f) && !Engine.quit; i++)
				Step();
		else if (command == "load")
		{
			Engine.Open(arg);
			Step();
		}
		else if (command == "show")
			Console.Write(Show());
		else
			Console.WriteLine("unknown command: " + line);
	}

	/// <summary>The whale touches the nearest active object with that tag, as Unity's physics would call it.</summary>
	static void Touch(bool hit, string tag)
	{
		var whale = Scenes.player ? Scenes.player.gameObject : null;
		// OrderBy is stable, so of two objects at the same distance, the one made first is
		// touched.
		var other = whale == null ? null : GameObject.FindGameObjectsWithTag(tag).OrderBy(o => Vector3.Distance(o.transform.position, whale.transform.position)).FirstOrDefault();
		if (other == null)
		{
			Console.WriteLine("no " + tag + " here");
			return;
		}
		var collider = other.GetComponent<Collider>();
		// A hit on a trigger sends OnTriggerEnter with the collider; any other hit sends
		// OnCollisionEnter, and leave always sends OnCollisionExit, even for a trigger.
		if (hit && collider != null && collider.isTrigger)
			whale.SendMessage("OnTriggerEnter", collider);
		else
			whale.SendMessage(hit ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = other });
		Step();
	}

	/// <summary>A frame; a scene that it opens runs its first frame too, so what follows meets it started.</summary>
	static void Step()
	{
		var first = Engine.objects.FirstOrDefault();
		Engine.Frame();
		// Open clears Engine.objects and the build adds new ones, so a changed first object means
		// a new scene was opened, and the second frame starts its behaviours.
		if (Engine.objects.FirstOrDefault() != first)
			Engine.Frame();
	}

	public static string Show()
	{
		var s = new StringBuilder();
		s.AppendLine($"scene {Application.loadedLevelName}, time scale {Time.timeScale}, volume {AudioListener.volume}, MaxLevel {GlobalInfo.getMaxLevel()}");
		s.AppendLine("windows: " + string.Join(", ", Scenes.windows.Where(o => o && o.activeSelf).Select(o => o.name)));
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			if (o.GetComponent<UILabel>() is UILabel label)
				s.AppendLine($"{o.name}: {label.text}");
			if (o.GetComponent<UISlider>() is UISlider slider)
				s.AppendLine($"time slider: {slider.value:F3}");
			if (o.GetComponent<UIButton>() is UIButton button)
				s.AppendLine($"sound icon: {button.normalSprite}");
			if (o.GetComponent<GUITexture>() is GUITexture texture)
				s.AppendLine($"{o.name}: inset {texture.pixelInset}");
			if (o.GetComponent<GUIText>() is GUIText text)
				s.AppendLine($"{o.name}: offset {text.pixelOffset}, font size {text.fontSize}");
		}
		if (Scenes.player)
		{
			var p = Scenes.player;
			var forward = p.transform.forward;
			// Heading is the angle from +z toward +x in degrees: a forward of (1, 0, 0) gives 90.0
			// and (-1, 0, 0) gives -90.0. The clip is the first name in Clips that is playing.
			s.AppendLine($"whale at {p.transform.position}, heading {MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI:F1}, velocity {p.GetComponent<Rigidbody>().velocity}, "
				+ $"clip {Scenes.Clips.FirstOrDefault(p.playerAnimation.IsPlaying) ?? "none"}, wake {(p.waterParticle.activeSelf ? "on" : "off")}, ground {(GlobalInfo.groundFlag ? "on" : "off")}");
		}
		// Frame clears markers and lines before OnGUI and OnDrawGizmos, so these lines show what
		// the last frame drew.
		foreach (var r in Engine.drawn)
			s.AppendLine("marker " + r);
		foreach (var l in Engine.lines)
			s.AppendLine($"line {l.start} to {l.end} {l.color}");
		return s.ToString();
	}
}
