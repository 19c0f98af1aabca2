// The host's part of running a scene: Unity would pass on the player's touches, button presses and
// physics contacts; here each is a command typed as text, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using PigeonCoopToolkit.Effects.Trails;

public static class Host
{
	/// <summary>
	/// Every number parsed from a command and every number printed by Show uses this culture, so
	/// "1.5" is read and written with a dot whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	/// <summary>Makes the scene, runs one frame, then plays each command of the input.</summary>
	public static void Main(string[] args)
	{
		// The scene name must be one of Scenes.Names; anything else prints the usage and exits
		// with code 2 before any scene is made.
		if (args.Length < 1 || !Scenes.Names.Contains(args[0]))
		{
			Console.Error.WriteLine("usage: SCENE [LEVEL], SCENE one of " + string.Join(", ", Scenes.Names));
			Environment.Exit(2);
		}
		// Without a second argument the scene is built for level 1.
		Scenes.Build(args[0], args.Length > 1 ? int.Parse(args[1]) : 1);
		// Build runs no frame, so this first Step happens before any command is read.
		Engine.Step();
		for (string line; (line = Console.In.ReadLine()) != null;) Run(line);
	}

	public static void Run(string line)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so "down
		// Tissue" still gives two words.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # are skipped.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		try { Play(w); }
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			// Only bad input is caught here: an unknown command or object, an unparsable number,
			// or a missing word (e.g. "down" with no name indexes past the end of w). The error is
			// traced and the next line runs; any other exception leaves Run.
			Engine.trace.WriteLine("error: " + e.Message);
		}
	}

	static void Play(string[] w)
	{
		switch (w[0])
		{
			// Each single-event command sends its message and then runs one frame, so the scripts
			// can react before the next line.
			case "down": Mouse(Find(w[1]), "OnMouseDown"); Engine.Step(); break;
			case "up": Mouse(Find(w[1]), "OnMouseUp"); Engine.Step(); break;
			case "drag":
				GameObject held = Find(w[1]);
				// The pointer is placed once; every frame of the drag then sends OnMouseDrag to
				// the same object at that position.
				Input.mousePosition = new Vector3(Number(w[2]), Number(w[3]), 0);
				// The seconds are optional; 0 still gives one frame (see Frames).
				Frames(w.Length > 4 ? Number(w[4]) : 0, () => Mouse(held, "OnMouseDrag"));
				break;
			case "touch": Contact(Find(w[1]), Find(w[2]), "Enter"); Engine.Step(); break;
			case "leave": Contact(Find(w[1]), Find(w[2]), "Exit"); Engine.Step(); break;
			case "rub":
				GameObject a = Find(w[1]), b = Find(w[2]);
				// Stay is sent before each frame for the whole time given.
				Frames(Number(w[3]), () => Contact(a, b, "Stay"));
				break;
			// Unlike touch, a hit does not go through Enabled, and its Collision carries only the
			// other object.
			case "hit": Find(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Find(w[2]) }, SendMessageOptions.DontRequireReceiver); Engine.Step(); break;
			case "call": Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); Engine.Step(); break;
			// This runs no extra Step; the time is handed to Engine.Run.
			case "wait": Engine.Run(Number(w[1])); break;
			case "set": Set(Find(w[1]), w[2], w[3]); Engine.Step(); break;
			case "move": Move(Find(w[1]), new Vector3(Number(w[2]), Number(w[3]), Number(w[4])), w.Length > 5 ? Number(w[5]) : (float?)null); Engine.Step(); break;
			case "show":
				// With no name, every object that is active in the hierarchy is listed by name,
				// one a line.
				if (w.Length == 1) foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy)) Engine.trace.WriteLine(g.name);
				else Engine.trace.WriteLine(Show(Find(w[1])));
				break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	public static GameObject Find(string name)
	{
		// The first object with that name wins; a missing name throws ArgumentException, which Run
		// reports.
		return Engine.Objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
	}

	static float Number(string s) { return float.Parse(s, inv); }

	static void Frames(float seconds, Action each)
	{
		// Seconds become whole frames of Engine.frameTime, at least one: e.g. 0.33 s at a frame
		// time of 0.1 s rounds 3.3 to 3 frames; 0 or a negative time gives 1.
		int n = Math.Max(1, Mathf.RoundToInt(seconds / Engine.frameTime));
		for (int i = 0; i < n; i++) { each(); Engine.Step(); }
	}

	/// <summary>Mouse messages and contacts reach an object only through an enabled collider of an active object, as in Unity.</summary>
	static void Mouse(GameObject g, string message)
	{
		if (Enabled(g)) g.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	static bool Enabled(GameObject g)
	{
		Collider2D c2 = g.GetComponent<Collider2D>();
		Collider c3 = g.GetComponent<Collider>();
		// A Collider2D, when present, decides alone; otherwise a 3D Collider decides, and an
		// active object with neither collider counts as enabled.
		return g.activeInHierarchy && (c2 != null ? c2.enabled : c3 == null || c3.enabled);
	}

	static void Contact(GameObject g, GameObject other, string phase)
	{
		// Both objects must pass Enabled, but only g receives the message.
		if (!Enabled(g) || !Enabled(other)) return;
		// The message's dimension follows g: a touch on a 2D g sends OnTriggerEnter2D carrying
		// other's Collider2D, which is null if other has only a 3D collider.
		if (g.GetComponent<Collider2D>() != null)
			g.SendMessage("OnTrigger" + phase + "2D", other.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
		else
			g.SendMessage("OnTrigger" + phase, other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A UI button or animation event: the argument is a number, or an object whose component of the parameter's type is passed.</summary>
	static void Call(GameObject g, string method, string arg)
	{
		// Each component is searched in order through Engine.Method, and the first component that
		// has the method decides the parameter type.
		MethodInfo m = g.GetComponents<Component>().Select(c => Engine.Method(c.GetType(), method)).FirstOrDefault(x => x != null)
			?? throw new ArgumentException("no method " + method + " on " + g.name);
		// Only the first parameter is filled; with no parameter or no argument word, the value
		// sent is null.
		ParameterInfo p = m.GetParameters().FirstOrDefault();
		object value = null;
		if (p != null && arg != null)
		{
			Type t = p.ParameterType;
			// A GameObject parameter takes the named object, and a component parameter takes that
			// object's component of the parameter's type. Anything else takes the argument parsed
			// as a number and converted, e.g. "2" for an int parameter gives 2.
			if (t == typeof(GameObject)) value = Find(arg);
			else if (typeof(Component).IsAssignableFrom(t)) value = Find(arg).GetComponent(t);
			else value = Convert.ChangeType(Number(arg), t, inv);
		}
		g.SendMessage(method, value);
	}

	/// <summary>What another system reports to a script, e.g. the damage that lowers the player's health.</summary>
	static void Set(GameObject g, string field, string value)
	{
		// The first MonoBehaviour that has a public field of that name is the one written.
		FieldInfo f = g.GetComponents<MonoBehaviour>().Select(c => c.GetType().GetField(field)).FirstOrDefault(x => x != null)
			?? throw new ArgumentException("no field " + field + " on " + g.name);
		// The text is parsed as a number and converted to the field's type: "2.6" sets an int
		// field to 3, and "0" sets a bool field to false while any other number gives true.
		f.SetValue(g.GetComponent(f.DeclaringType), Convert.ChangeType(Number(value), f.FieldType, inv));
	}

	/// <summary>What the character controller or the bike physics does: puts the object at a place, turned to a yaw.</summary>
	static void Move(GameObject g, Vector3 position, float? yaw)
	{
		g.transform.position = position;
		Vector3 e = g.transform.eulerAngles;
		// Only the yaw changes; the x and z angles are kept as they were.
		if (yaw != null) g.transform.eulerAngles = new Vector3(e.x, yaw.Value, e.z);
	}

	/// <summary>
	/// Two decimals, invariant: 3.14159 prints 3.14 and -0.5 prints -0.50.
	/// </summary>
	static string F(float v) { return v.ToString("0.00", inv); }
	static string V(Vector3 v) { return F(v.x) + "," + F(v.y) + "," + F(v.z); }

	public static string Show(GameObject g)
	{
		// on/off reports activeSelf, so a child under an inactive parent still shows on, although
		// show with no name leaves it out. Each later part is added only when the object has that
		// component.
		string s = g.name + (g.activeSelf ? " on" : " off") + " pos=" + V(g.transform.position) + " scale=" + V(g.transform.localScale) + " euler=" + V(g.transform.localEulerAngles);
		if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r) s += " sprite=" + (r.sprite ? r.sprite.name : "none") + " alpha=" + F(r.color.a);
		if (g.GetComponent<Text>() is Text text) s += " text=\"" + text.text + "\"";
		if (g.GetComponent<TextMesh>() is TextMesh mesh) s += " text=\"" + mesh.text + "\"";
		if (g.GetComponent<Animator>() is Animator anim)
			s += " anim=" + (anim.enabled ? "on" : "off") + " state=" + anim.state + string.Concat(anim.parameters.Select(p => " " + p.Key + "=" + (p.Value ? "true" : "false")));
		if (g.GetComponent<Collider2D>() is Collider2D c2) s += " collider=" + (c2.enabled ? "on" : "off");
		if (g.GetComponent<Collider>() is Collider c3) s += " collider=" + (c3.enabled ? "on" : "off");
		if (g.GetComponent<AudioSource>() is AudioSource a) s += " sound=" + (a.isPlaying ? "playing" : "stopped") + " volume=" + F(a.volume);
		if (g.GetComponent<Trail>() is Trail trail) s += " trail=" + (trail.Emit ? "on" : "off");
		if (g.GetComponent<SmokeTrail>() is SmokeTrail smoke) s += " smoke=" + (smoke.Emit ? "on" : "off");
		if (g.GetComponent<Rigidbody>() is Rigidbody body) s += " velocity=" + V(body.velocity) + " kinematic=" + (body.isKinematic ? "true" : "false");
		return s;
	}
}
