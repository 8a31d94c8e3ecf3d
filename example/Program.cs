using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene, then runs frames and hands in the player's typed commands,
/// one a line, until the input ends.
/// </summary>
public static class Program
{
	public const float FrameTime = 0.05f;

	public static void Main()
	{
		Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// wait N, key K, press B, axis A V, click NAME, show, where NAME; anything else prints an error.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		try
		{
			switch (words[0])
			{
			case "":
				break;

			case "wait":
				for (int i = int.Parse(arg); i > 0; i--) Host.Frame(FrameTime);
				break;

			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;

			case "press":
				Input.PressButton(arg);
				break;

			case "axis":
				int split = arg.LastIndexOf(' ');
				Input.SetAxis(arg.Substring(0, split), float.Parse(arg.Substring(split + 1), CultureInfo.InvariantCulture));
				break;

			case "click":
				GameObject button = Host.Find(arg);
				if (button == null || !button.activeInHierarchy || button.GetComponent<Button>() == null) throw new ArgumentException("no button " + arg + " on screen");
				button.GetComponent<Button>().onClick.Invoke();
				break;

			case "show":
				Show();
				break;

			case "where":
				GameObject g = Host.Find(arg);
				if (g == null) throw new ArgumentException("no object " + arg);
				Console.WriteLine(arg + ": active " + g.activeSelf + ", position " + g.transform.position + ", rotation " + g.transform.rotation.eulerAngles);
				break;

			default:
				throw new ArgumentException("unknown command " + words[0]);
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.Message);
		}
	}

	/// <summary>
	/// Prints the screen: the active texts and images, the sky and fog, the time scale and the sounds
	/// that are on.
	/// </summary>
	static void Show()
	{
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (t.enabled) Console.WriteLine("text " + Name(t) + ": " + t.text);
		foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
			if (i.enabled) Console.WriteLine(string.Format("image {0}: fill {1:F2}, alpha {2:F2}, sprite {3}", Name(i), i.fillAmount, i.color.a, i.sprite));
		Console.WriteLine(string.Format("fog {0:F1} to {1:F1}, colour {2}; ambient {3:F2}; skybox {4}; sun shadows {5}; time scale {6}",
			RenderSettings.fogStartDistance, RenderSettings.fogEndDistance, RenderSettings.fogColor, RenderSettings.ambientIntensity,
			RenderSettings.skybox == null ? "none" : RenderSettings.skybox.name, Host.Find("Sun").GetComponent<Light>().shadows, Time.timeScale));
		foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType<AudioSource>())
			if (s.enabled) Console.WriteLine(string.Format("sound {0}: volume {1:F2}, playing {2}", Name(s), s.volume, s.isPlaying));
	}

	/// <summary>
	/// A child is named with its parent, as slots hold children of the same names.
	/// </summary>
	static string Name(Component c)
	{
		return (c.transform.parent == null ? string.Empty : c.transform.parent.gameObject.name + "/") + c.gameObject.name;
	}
}
