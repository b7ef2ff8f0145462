/*
 * Runs the game headless: registers the levels, loads the level named by the first argument or
 * Menu, and then turns each line of standard input into one command. A number runs that many
 * frames with the listed inputs held, put moves an object, send calls a method on it by message
 * and show prints objects or one object's fields. The loop ends at the end of input, or prints
 * quit and stops once a command leaves the game quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does Unity's part for the scripts. Builds a level, then reads commands from standard input
/// (N frames with inputs, put, send, show) until its end or until the game quits.
/// </summary>
public static class Example
{
	public static void Main(string[] args)
	{
		// With the invariant culture, numbers are read and printed with a dot whatever the
		// machine's locale, so typed vectors and printed output look the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		Host.Load(args.Length > 0 ? args[0] : "Menu");
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Command(line))
			{
				Console.WriteLine("quit");
				return;
			}
	}

	/// <summary>Carries out one command; false once the game has quit.</summary>
	public static bool Command(string line)
	{
		// Empty entries are dropped, so extra spaces between words do no harm; the object is
		// looked up before the empty-line check, but only when there is a second word, and the
		// first live object with that name is used.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject named = words.Length > 1 ? Host.Named(words[1]) : null;
		if (words.Length == 0) return true;
		// A leading number runs frames: "10 w mouse0" holds w and the left mouse button for 10
		// frames. The inputs replace all earlier held ones, so "1" alone releases everything; the
		// loop stops early if the game quits.
		if (int.TryParse(words[0], out int frames))
		{
			Hold(words.Skip(1));
			for (int i = 0; i < frames && !Host.quit; i++) Host.Frame();
		}
		else if (words[0] == "show" && words.Length == 1)
			foreach (GameObject o in Host.Live) Console.WriteLine(o.name);
		else if (named == null)
			Console.WriteLine("no such object or command: " + line);
		else if (words[0] == "put" && words.Length == 5)
			named.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
		else if (words[0] == "send" && words.Length > 2)
			named.SendMessage(words[2], words.Length > 3 ? (object)Number(words[3]) : null);
		else if (words[0] == "show")
			Show(named);
		else
			Console.WriteLine("unknown command: " + line);
		// Once the game has quit, false tells Main to print quit and stop reading.
		return !Host.quit;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Keys as Unity names them (_ for a space), mouse0/mouse1, NAME=VALUE axes and mouse=X,Y.</summary>
	static void Hold(IEnumerable<string> inputs)
	{
		// Keys and axes are cleared so only the listed inputs stay held, while the mouse position
		// keeps its last value until a new mouse=X,Y is given.
		Host.keys.Clear();
		Host.axes.Clear();
		// An underscore stands for a space, so left_shift holds the key named "left shift"; a word
		// with one '=' is an axis such as Vertical=0.5, and mouse=100,200 moves the pointer to
		// (100, 200).
		foreach (string input in inputs.Select(i => i.Replace('_', ' ')))
		{
			string[] pair = input.Split('=');
			if (pair[0] == "mouse" && pair.Length == 2)
				Host.pointer = new Vector2(Number(pair[1].Split(',')[0]), Number(pair[1].Split(',')[1]));
			else if (pair.Length == 2)
				Host.axes[pair[0]] = Number(pair[1]);
			else
				Host.keys.Add(input);
		}
	}

	static void Show(GameObject o)
	{
		Console.WriteLine("position = " + o.transform.position);
		Console.WriteLine("rotation = " + o.transform.eulerAngles);
		Console.WriteLine("scale = " + o.transform.localScale);
		Console.WriteLine("active = " + o.activeInHierarchy);
		// Walks each component's class and its base classes up to Component, printing both
		// instance and static fields, so shared statics such as enemyController.playLife show up
		// as well; MonoBehaviour's own fields and names containing '<' are skipped.
		foreach (Component c in o.GetComponents<Component>())
			for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (t != typeof(MonoBehaviour) && !f.Name.Contains('<'))
						Console.WriteLine(c.GetType().Name + "." + f.Name + " = " + Text(f.GetValue(f.IsStatic ? null : c)));
	}

	/// <summary>
	/// String is tested before IEnumerable so text prints as it is, not as a list of characters;
	/// collections print as bracketed lists of their items, and Unity objects print by name.
	/// </summary>
	static string Text(object value) => value switch
	{
		null => "null",
		Object o => o == null ? "null" : o.name,
		string s => s,
		IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]",
		IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
		_ => value.ToString()
	};
}
