// The start's typed commands: what the player (a tap, a button press, typing, waiting) or the engine (pause,
// resume, quit) would do, one line at a time, printing what each shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Commands
{
	readonly GameObject root;

	public Commands(GameObject root) => this.root = root;

	// Runs one command line; false once the app has quit.
	public bool Run(string line)
	{
		var w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		Console.WriteLine("> " + line.Trim());
		string path = w.Length > 1 ? w[1] : "", rest = w.Length > 2 ? w[2] : null;
		Transform t = w[0] == "wait" || w[0] == "tap" ? null : Scene.Find(root, path);
		if (path != "" && !t && w[0] != "wait" && w[0] != "tap") { Console.WriteLine("no object " + path); return true; }
		switch (w[0])
		{
			case "wait" when Number(path) is float n: EngineHost.Run(n); return true;
			case "tap" when Number(path) is float x && Number(rest) is float y: EngineHost.Press(new Vector2(x, y)); break;
			case "click": Click(t, rest); break;
			case "type": t.GetComponent<UIInput>().value = rest ?? ""; return true;
			case "on": for (var a = t; a; a = a.parent) a.gameObject.SetActive(true); break;
			case "off": t.gameObject.SetActive(false); break;
			case "show": Show(t, 0); return true;
			case "pause": EngineHost.SendPause(true); return true;
			case "resume": EngineHost.SendPause(false); break;
			case "quit": EngineHost.SendQuit(); Console.WriteLine("saved to " + Application.persistentDataPath); return false;
			default: Console.WriteLine("commands: wait, tap, click, type, on, off, show, pause, resume, quit"); return true;
		}
		EngineHost.Step(1 / 60f);
		return true;
	}

	static float? Number(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : null;

	// A button press: calls METHOD (any visibility) on the object's behaviours, with ARG converted to its parameter.
	void Click(Transform t, string rest)
	{
		var w = (rest ?? "").Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string name = w.Length > 0 ? w[0] : "", arg = w.Length > 1 ? w[1] : null;
		foreach (var b in t.GetComponents<MonoBehaviour>())
			for (var type = b.GetType(); type != null; type = type.BaseType)
			{
				var m = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
				if (m == null) continue;
				var p = m.GetParameters().Select(x => x.ParameterType).FirstOrDefault();
				object value = p == typeof(Transform) ? Scene.Find(root, arg) : p == typeof(GameObject) ? Scene.Find(root, arg)?.gameObject
					: p == null || p == typeof(string) ? arg : Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
				try { m.Invoke(b, p == null ? null : new[] { value }); }
				catch (TargetInvocationException e) { Console.WriteLine("Exception in " + type.Name + "." + name + ": " + e.InnerException); }
				return;
			}
		Console.WriteLine("no method " + name + " on " + t.name);
	}

	// Prints the active tree: names and what each widget shows (sprite, fill, text, size; a number's digits), and
	// where to tap what the home reacts to.
	void Show(Transform t, int depth)
	{
		var g = t.gameObject;
		string line = new string(' ', 2 * depth) + t.name;
		bool digits = g.GetComponent<Number>() || g.GetComponent<Timer>();
		var s = g.GetComponent<UISprite>();
		var l = g.GetComponent<UILabel>();
		var x = g.GetComponent<UITexture>();
		var k = g.GetComponent<Collider2D>();
		if (!g.activeInHierarchy) line += " (inactive)";
		else if (digits)
			line += " " + string.Concat(t.Cast<Transform>().Reverse().Select(c => c.GetComponent<UISprite>())
				.Where(d => d && d.gameObject.activeSelf && d.spriteName != "clear").Select(d => d.spriteName));
		else
		{
			if (s) line += " [" + s.spriteName + "]" + (s.fillAmount < 1 ? " fill " + s.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
			if (l) line += " \"" + l.text.Replace("\n", "\\n") + "\"";
			if (x) line += " texture " + x.width + "x" + x.height;
			if (g.GetComponent<UIInput>()) line += " input \"" + g.GetComponent<UIInput>().value + "\"";
			if (g.GetComponent<AudioSource>() is AudioSource a) line += " sound " + (a.clip ? a.clip.name : "none") + (a.mute ? " muted" : "");
		}
		if (k && k.enabled && g.tag != "Untagged" && g.activeInHierarchy && Camera.main)
		{
			var p = Camera.main.WorldToScreenPoint(t.position + Vector3.Scale(k.offset, t.lossyScale));
			line += " " + g.tag + " @ " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
		}
		Console.WriteLine(line);
		if (!digits && g.activeInHierarchy)
			foreach (Transform c in t)
				if (c.gameObject.activeSelf) Show(c, depth + 1);
	}
}
