using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Drives the example's levels as a player does (host.run), with PlayerPrefs in a file of its own.
public class play : IDisposable
{
	public readonly host game = new host();
	readonly string prefs = Path.GetTempFileName();

	public play()
	{
		File.Delete(prefs);
		Engine.PlayerPrefsPath = prefs;
	}

	// Starts the level; prefs given as "key=value" pairs are saved first (ints as ints), with an
	// empty Clear board unless one is given, since GameManager reads a save only when it has one.
	public play start(string level, params string[] saved)
	{
		if (saved.Length > 0) PlayerPrefs.SetString("saveStringClear", board('_', 0));
		foreach (string kv in saved) {
			string key = kv.Substring(0, kv.IndexOf('=')), value = kv.Substring(kv.IndexOf('=') + 1);
			int i;
			if (int.TryParse(value, out i)) PlayerPrefs.SetInt(key, i);
			else PlayerPrefs.SetString(key, value);
		}
		game.start(level);
		return this;
	}

	// The mode's Load level on this board, resumed, its menu slid away.
	public static play resumed(string mode, string board, params string[] prefs)
	{
		play p = new play().start("Words" + mode + "Load", prefs.Concat(new[] { "saveString" + mode + "=" + board }).ToArray());
		p.run("tap buttonResume", "wait 1");
		return p;
	}

	// Runs the command lines; returns what they printed.
	public string run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines) game.run(line, output);
		return output.ToString();
	}

	// A tap on the block in this cell ("x y z") whose finger moves a pixel before it lifts.
	public void nudge(string cell)
	{
		string[] c = cell.Split(' ');
		Vector3 at = GameObject.Find("cameraParent/Main Camera").camera.WorldToScreenPoint(new Vector3(float.Parse(c[0]), float.Parse(c[1]) + 0.5f, float.Parse(c[2])));
		Engine.Touch(TouchPhase.Began, at);
		Engine.Touch(TouchPhase.Moved, at + Vector3.right);
		Engine.Touch(TouchPhase.Ended, at + Vector3.right);
		game.frames(3);
	}

	public static string text(string path) { return GameObject.Find(path).guiText.text; }

	// A save string: every cell below height holds fill; then each "x y z key" (world x, z in -3..3).
	public static string board(char fill, int height, params string[] cells)
	{
		char[] save = new string('_', 800).ToCharArray();
		for (int x = 0; x < 7; x++)
			for (int y = 0; y < height; y++)
				for (int z = 0; z < 7; z++) save[100 * x + 10 * y + z] = fill;
		foreach (string cell in cells) {
			string[] p = cell.Split(' ');
			save[100 * (int.Parse(p[0]) + 3) + 10 * int.Parse(p[1]) + int.Parse(p[2]) + 3] = p[3][0];
		}
		return new string(save);
	}

	public void Dispose() { File.Delete(prefs); }
}
