// Stand-in for the Unity engine's player loop, the host side of this stand-in: it runs the frames
// (Awake, Start, Update, coroutines, LateUpdate, OnAnimatorIK, rigidbodies, end of frame, destroys)
// and writes a one-line-an-event trace of what the game does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static TextWriter trace = Console.Out;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static double time;
		internal static long frame;
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Log(string line)
		{
			trace.WriteLine("[" + ((float)time).ToString("0.00", CultureInfo.InvariantCulture) + "] " + line);
		}

		public static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message on one behaviour, whatever its access; an IEnumerator it returns runs as a coroutine; an exception it throws is logged.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return true; }
			if (result is IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}

		/// <summary>As Unity, an exception from a script is logged and the frame goes on.</summary>
		internal static void Report(Exception e)
		{
			Log("log " + e.GetType().Name + ": " + e.Message);
		}

		/// <summary>Behaviours of active objects, each checked as it is reached, so that one a message turns off is skipped.</summary>
		static IEnumerable<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> when)
		{
			return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
				.Where(b => !b.destroyed && b.gameObject.activeInHierarchy && when(b));
		}

		static IEnumerable<MonoBehaviour> Live() { return Behaviours(b => b.enabled && b.started); }

		public static void Step()
		{
			frame++;
			foreach (MonoBehaviour b in Behaviours(b => !b.awoken).ToList()) { b.awoken = true; Call(b, "Awake", null); }
			foreach (MonoBehaviour b in Behaviours(b => b.enabled && !b.started)) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in Live()) Call(b, "Update", null);
			RunCoroutines(false);
			foreach (MonoBehaviour b in Live()) Call(b, "LateUpdate", null);
			// OnAnimatorIK runs here after LateUpdate, once a frame, with layer index 0, and only
			// when an enabled Animator is on the same object; Unity calls it during the animation
			// update, before LateUpdate, once for each layer with an IK pass.
			foreach (MonoBehaviour b in Live())
				if (b.GetComponent<Animator>() is Animator a && a.enabled) Call(b, "OnAnimatorIK", null);
			// Bodies move only by velocity times the fixed frame time, with no gravity, drag or
			// collisions, unlike Unity's physics.
			foreach (Rigidbody body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				if (!body.isKinematic) body.transform.position += body.velocity * frameTime;
			RunCoroutines(true);
			foreach (var d in destroys.Where(d => d.due <= time + 1e-4).ToList())
			{
				destroys.Remove(d);
				Remove(d.target);
			}
			coroutines.RemoveAll(c => c.done);
			// Each frame advances time by exactly 0.02 s; in Unity the frame length varies.
			time = frame * (double)frameTime;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.atEndOfFrame == endOfFrame && (endOfFrame || c.frame < frame && time + 1e-4 >= c.resumeAt))
					c.Resume();
		}

		static void Remove(Object target)
		{
			if (!target) return;
			if (target is GameObject g)
			{
				Log("destroy " + g.name);
				if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
				foreach (Transform t in g.GetComponentsInChildren<Transform>())
				{
					objects.Remove(t.gameObject);
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) Drop(c);
				}
			}
			else if (target is Component c)
			{
				c.gameObject.components.Remove(c);
				Drop(c);
			}
			else target.destroyed = true;
		}

		static void Drop(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b) b.StopAllCoroutines();
		}

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / frameTime); i > 0; i--) Step();
		}

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			PlayerPrefs.values.Clear();
			Application.requestedLevel = -1;
			Application.openedURL = null;
			time = 0;
			frame = 0;
		}
	}
}
