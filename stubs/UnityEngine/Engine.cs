// Stand-in for the Unity engine: time, input, logging, cameras, lights, sound, animation and asset holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Seconds of the last frame, scaled by timeScale.
		/// </summary>
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time;
		public static int frameCount;
	}

	public enum KeyCode
	{
		Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7
	}

	/// <summary>
	/// A press holds for the next frame (a button comes up in the frame after); the host feeds it with
	/// PressKey, PressButton and SetAxis.
	/// </summary>
	public static class Input
	{
		internal static Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
		internal static Dictionary<string, int> buttons = new Dictionary<string, int>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) { int f; return keys.TryGetValue(key, out f) && f == Time.frameCount; }
		public static bool GetButtonDown(string buttonName) { int f; return buttons.TryGetValue(buttonName, out f) && f == Time.frameCount; }
		public static bool GetButtonUp(string buttonName) { int f; return buttons.TryGetValue(buttonName, out f) && f + 1 == Time.frameCount; }
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		public static void PressKey(KeyCode key) { keys[key] = Time.frameCount + 1; }
		public static void PressButton(string buttonName) { buttons[buttonName] = Time.frameCount + 1; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public enum CameraClearFlags
	{
		Skybox = 1, SolidColor = 2
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				return System.Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera");
			}
		}
	}

	public static class RenderSettings
	{
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static float ambientIntensity;
		public static Color fogColor;
		public static Material skybox;
	}

	public enum LightShadows
	{
		None, Hard, Soft
	}

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>
	/// Triggers and layer weights are only kept. The functions that a trigger's clip calls as animation
	/// events (set by the host in events) are sent to the object when it is set.
	/// </summary>
	public class Animator : Behaviour
	{
		public string[] layers = new string[0];
		public float[] layerWeights = new float[0];
		public Dictionary<string, string[]> events = new Dictionary<string, string[]>();
		// Made on first use, so a copy never shares its original's.
		public HashSet<string> triggers;

		public int GetLayerIndex(string layerName) { return Array.IndexOf(layers, layerName); }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }

		public void SetTrigger(string name)
		{
			if (triggers == null) triggers = new HashSet<string>();
			triggers.Add(name);
			string[] functions;
			if (events.TryGetValue(name, out functions))
				foreach (string f in functions) gameObject.SendMessage(f);
		}

		public void ResetTrigger(string name)
		{
			if (triggers != null) triggers.Remove(name);
		}
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }
	public class Mesh : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}
