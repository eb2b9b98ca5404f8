// Plays a player's typed commands against the running game, as the README's command list has them: send,
// slide, key, gui, wait, show, pref.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Player
{
	readonly TextWriter output;

	public Player(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>Loads the first scene and runs its first frame.</summary>
	public void Start(string scene)
	{
		EngineHost.LoadScene(scene);
		EngineHost.Step();
	}

	public void Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
			case "send":
				GameObject target = Active(words[1]);
				if (target) Frame(() => target.SendMessage(words[2].Split(' ')[0], Argument(words[2]), SendMessageOptions.RequireReceiver));
				break;
			case "slide":
				GameObject slider = Active(words[1]);
				if (slider && slider.GetComponent<UISlider>() == null) output.WriteLine("error: " + words[1] + " has no slider");
				else if (slider) { float value = float.Parse(words[2], CultureInfo.InvariantCulture); Frame(() => slider.GetComponent<UISlider>().value = value); }
				break;
			case "key":
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Frame(null);
				break;
			case "gui":
				EngineHost.PressButton(rest);
				Frame(null);
				break;
			case "wait":
				EngineHost.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(words[1]);
				break;
			case "pref":
				output.WriteLine(words[1] + " = " + Pref(words[1]));
				break;
			default:
				output.WriteLine("error: unknown command '" + words[0] + "'");
				break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			output.WriteLine("error: " + line.Trim() + ": " + e.Message);
		}
	}

	/// <summary>The frame the input lands in, handled after the scripts' Update as NGUI's camera does; when it loads a
	/// scene, that scene's first frame too, as the player then sees it.</summary>
	static void Frame(Action input)
	{
		EngineHost.Step(input);
		if (Time.timeSinceLevelLoad == 0f) EngineHost.Step();
	}

	GameObject Active(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go) output.WriteLine("error: no active object named " + name);
		return go;
	}

	/// <summary>An int, a float, true or false, X,Y (a Vector2), or else the text itself; none when absent.</summary>
	static object Argument(string messageAndArgument)
	{
		string[] parts = messageAndArgument.Split(new[] { ' ' }, 2);
		if (parts.Length < 2) return null;
		string a = parts[1].Trim();
		int i; float f; bool b;
		if (int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(a, out b)) return b;
		string[] xy = a.Split(',');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			return new Vector2(x, y);
		return a;
	}

	void Show(string name)
	{
		GameObject go = EngineHost.FindAny(name);
		if (!go) { output.WriteLine("error: no object named " + name); return; }
		string text = name + ": " + (go.activeInHierarchy ? "active" : "inactive");
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UISlider slider = go.GetComponent<UISlider>();
		if (label != null) text += ", text \"" + label.text + "\"";
		if (sprite != null) text += ", sprite \"" + sprite.spriteName + "\"";
		if (slider != null) text += ", value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
		output.WriteLine(text);
	}

	static string Pref(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return "(not set)";
		if (PlayerPrefs.GetString(key, null) != null) return PlayerPrefs.GetString(key);
		if (!float.IsNaN(PlayerPrefs.GetFloat(key, float.NaN))) return PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture);
		return PlayerPrefs.GetInt(key).ToString();
	}
}
