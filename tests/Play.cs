/*
 * Supplies the shared test harness: building a scene, running commands, and helpers for looking up
 * objects and searching the trace log. Test parallelism is turned off for the assembly because
 * Scene points the static Engine.trace at this instance's log.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh scene made by the example's scene code, driven by the player's commands.</summary>
public abstract class Play
{
	protected StringWriter log = new StringWriter();

	/// <summary>
	/// level defaults to 1. One Step runs after the build, so the asserts see the scene after its
	/// first step.
	/// </summary>
	protected void Scene(string scene, int level = 1)
	{
		Engine.trace = log;
		Scenes.Build(scene, level);
		Engine.Step();
	}

	/// <summary>
	/// The whole log is checked after the commands run, so an error from any earlier command in the
	/// test also fails this call.
	/// </summary>
	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
		Assert.DoesNotContain("error:", log.ToString());
		Assert.DoesNotContain("Exception:", log.ToString());
	}

	protected static GameObject G(string name) { return Host.Find(name); }
	/// <summary>
	/// On reads activeSelf, so an object counts as on even when its parent is inactive.
	/// </summary>
	protected static bool On(string name) { return G(name).activeSelf; }
	protected static T C<T>(string name) { return G(name).GetComponent<T>(); }
	protected static string SpriteOf(string name) { return C<SpriteRenderer>(name).sprite?.name; }
	protected static float Alpha(string name) { return C<SpriteRenderer>(name).color.a; }
	/// <summary>
	/// Counts occurrences by removing every copy and dividing the length lost by the length of
	/// line. For example, two copies of a 20-character line remove 40 characters, giving 2.
	/// </summary>
	protected int Count(string line) { string s = log.ToString(); return (s.Length - s.Replace(line, "").Length) / line.Length; }
	protected bool Saw(string line) { return log.ToString().Contains(line); }
	protected bool Playing(string name) { return C<AudioSource>(name).isPlaying; }
	protected bool LevelUp { get { return On("pnlLevelComplete"); } }
}
