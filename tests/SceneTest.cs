using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens a host scene with prefs of its own, and runs input lines as the program does.
public abstract class SceneTest
{
	readonly StringWriter printed = new();

	protected void Open(string level, string prefs = "", int width = 1280, int height = 800)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		File.WriteAllLines(PlayerPrefs.path, prefs.Split(' '));
		Console.SetOut(printed);
		Time.timeScale = 1;
		Host.Open(level, width, height);
	}

	protected string Run(params string[] lines)
	{
		printed.GetStringBuilder().Clear();
		foreach (var line in lines) Host.Run(line);
		return printed.ToString();
	}

	protected static int Pref(string key) => PlayerPrefs.GetInt(key, 0);
	protected static string Drawn => string.Join(" | ", GUI.drawn);
	protected static GameObject Find(string name) => Engine.scene.First(o => o.name == name);
}
