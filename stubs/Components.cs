// Stand-in for the Unity engine's components, assets and static services that the game's scripts
// call (renderers, colliders, Rigidbody, Animator, AudioSource, Camera, Texture2D, Time, Screen,
// Input, Debug, PlayerPrefs, Application). No renderer, physics or audio: state is kept and traced.
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class Renderer : Component { public bool enabled = true; }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}
	public class SkinnedMeshRenderer : Renderer { }
	public class TextMesh : Component { public string text; }
	public class GUITexture : Behaviour { public Color color = Color.white; }

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class Collider : Component { public bool enabled = true; }
	public class Collision { public GameObject gameObject; }

	public class Rigidbody : Component
	{
		bool kinematic;
		public Vector3 velocity;
		/// <summary>A body made kinematic stops.</summary>
		public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) velocity = Vector3.zero; } }
		/// <summary>
		/// Adds force times frame time to the velocity and ignores mass, unlike Unity, whose
		/// default force mode divides by the body's mass.
		/// </summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Engine.frameTime; }
	}

	public enum AvatarIKGoal { LeftHand, RightHand }
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state = "";
		public readonly Dictionary<AvatarIKGoal, (float weight, Vector3 position)> ik = new Dictionary<AvatarIKGoal, (float, Vector3)>();
		public IDictionary<string, bool> parameters { get { return bools; } }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void Play(string stateName) { state = stateName; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { ik[goal] = (weight, ik.GetValueOrDefault(goal).position); }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { ik[goal] = (ik.GetValueOrDefault(goal).weight, position); }
	}
	public class Animation : Behaviour
	{
		public string playing;
		public void Play(string clip) { playing = clip; }
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
		public void Play() { isPlaying = true; Engine.Log("sound " + name + " play"); }
		public void Stop() { if (isPlaying) Engine.Log("sound " + name + " stop"); isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Log("sound " + clip.name + " play"); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return g ? g.GetComponent<Camera>() : null;
			}
		}
		/// <summary>As an orthographic camera of size 5 (half the screen's height in world units).</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Always uses size 5 and this camera's position, unlike Unity, which uses the camera's
			// own projection and size.
			float h = 5, w = h * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
		}
	}

	public enum TextureFormat { RGB24 }
	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}
		/// <summary>
		/// ReadPixels copies nothing here, unlike Unity, which reads the screen into the texture,
		/// so EncodeToPNG writes the zero-filled buffer as a black image.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG()
		{
			using (MemoryStream png = new MemoryStream())
			{
				new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
				return png.ToArray();
			}
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.frameTime; } }
		public static float smoothDeltaTime { get { return Engine.frameTime; } }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("log " + message); }
		public static void LogError(object message) { Engine.Log("log " + message); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Application
	{
		public static int requestedLevel = -1;
		public static string openedURL;
		/// <summary>
		/// Only records and logs the index, unlike Unity, which starts loading that scene.
		/// </summary>
		public static void LoadLevelAsync(int index) { requestedLevel = index; Engine.Log("load scene " + index); }
		public static void OpenURL(string url) { openedURL = url; Engine.Log("open url \"" + url + "\""); }
		public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentData")).FullName; } }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
}
