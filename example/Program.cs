/*
 * Builds the scene "Main" and then runs a read-eval-print loop on standard input. Each line is
 * split into words, dispatched by Run to Host's input, contact and frame calls or to the
 * reflective dump in Show, and then followed by a Status line. Any exception from a command is
 * printed as "error: …" and does not end the loop. Commands that give input step exactly one
 * frame, because Host keeps input for the next frame only.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads the scene "Main" and plays it from commands read one a line, printing a
/// status line after each. Names with spaces go in double quotes ("Main Camera").
/// </summary>
public static class Program
{
	public static void Main()
	{
		// The invariant culture makes float.Parse read "0.5" with a dot, and keeps printed numbers
		// in one format whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.RegisterScene("Main", Scene.Build);
		SceneManager.LoadScene("Main");
		string line;
		// The loop ends at end of input or once Application.Quit has set quitRequested.
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			// A word is either a double-quoted run or a run of non-spaces, with its quotes then
			// trimmed. For example, show "Main Camera" gives ["show", "Main Camera"], and "" gives
			// an empty word.
			string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
			if (words.Length == 0) continue;
			// Missing arguments (index out of range), bad numbers and unknown names all throw
			// inside Run. They land here, so the status line is still printed after the error.
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Console.WriteLine(Status());
		}
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			// Click, key and scroll each step one frame. The input is cleared at that frame's end,
			// so without the step it would never be seen.
			case "click":
				Host.Click(float.Parse(w[1]), float.Parse(w[2]));
				Host.Step();
				break;
			case "key":
				Host.Press(Enum.Parse<KeyCode>(w[1], true));
				Host.Step();
				break;
			case "scroll":
				Host.Scroll(float.Parse(w[1]));
				Host.Step();
				break;
			case "enter":
				// The pair is stored as (Player or the third word, named object). Exit looks it up
				// in the same order, so it must name the objects as enter did.
				Host.Touch(Find(w.Length > 2 ? w[2] : "Player"), Find(w[1]));
				break;
			case "exit":
				Host.Part(Find(w.Length > 2 ? w[2] : "Player"), Find(w[1]));
				break;
			case "send":
				// The optional fourth word is typed by Value. An int reaches an enum parameter as
				// that enum's value through SendMessage.
				Find(w[1]).SendMessage(w[2], w.Length > 3 ? Value(w[3]) : null);
				break;
			case "wait":
				// Seconds become whole frames of FixedStep. For example, 1 gives 50 frames and 0.5
				// gives 25.
				Host.Step((int)Math.Round(float.Parse(w[1]) / Host.FixedStep));
				break;
			case "show":
				Console.WriteLine(Show(Find(w[1])));
				break;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
	}

	/// <summary>
	/// Only active, undestroyed objects are found. A miss throws, so the command ends with an error
	/// line instead of a null reference.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	/// <summary>
	/// Int is tried before float, so "3" gives int 3, "2.5" gives float 2.5, and anything else
	/// stays a string.
	/// </summary>
	static object Value(string text) =>
		int.TryParse(text, out int i) ? i : float.TryParse(text, out float f) ? f : text;

	public static string Status()
	{
		GameObject player = GameObject.Find("Player");
		// Before the scene is built, or while Player is inactive or gone, the status is just "no
		// scene".
		if (player == null) return "no scene";
		Player hero = player.GetComponent<Player>();
		// Each Music name counts only when an active object "_Current_Music_<name>" exists and its
		// AudioSource is playing. For example, the result could be "musicIsland,musicBoat", or
		// "none" when nothing matches.
		string music = string.Join(",", Enum.GetNames(typeof(Music)).Where(m =>
			GameObject.Find("_Current_Music_" + m)?.GetComponent<AudioSource>().isPlaying == true));
		return "player " + player.transform.position + " state " + hero.state + " | controls " + Config.controls
			+ " | sun " + GameObject.Find("Main").GetComponent<Main>().getSunState().id + " | music " + (music == "" ? "none" : music);
	}

	/// <summary>The object, its position, its components' public values of simple types, the names of the objects they hold, and Animator parameters.</summary>
	public static string Show(GameObject o)
	{
		string text = o.name + ": active " + o.activeSelf + ", position " + o.transform.position;
		// The Transform is skipped because the position is already printed on the first line.
		foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			text += "\n  " + c.GetType().Name + ":";
			// Members declared on Component or Object, such as gameObject, transform, name and
			// tag, are left out so that only the script's own values show.
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object)))
			{
				// Indexers, methods and events give null here, and null matches neither branch
				// below, so they print nothing.
				object value = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : null;
				// IConvertible covers numbers, bools, strings and enums. Unity objects are printed
				// by name instead of by value.
				if (value is IConvertible || value is Vector2 || value is Vector3 || value is Color)
					text += " " + m.Name + "=" + value;
				else if (value is UnityEngine.Object u)
					text += " " + m.Name + "=" + u.name;
			}
			if (c is Animator a)
				foreach (var parameter in a.parameters) text += " " + parameter.Key + "=" + parameter.Value;
		}
		return text;
	}
}
