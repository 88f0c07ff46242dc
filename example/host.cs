// The host's part of the example: starts the game and runs typed commands against it (tap, drag,
// wait, show, board), with frames of a fixed 1/30 s in between.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class host {
	public const float step = 1f / 30f;

	// Registers the levels and starts one (the title unless told), running two frames so that
	// every Start and the first Update have run.
	public void start (string level = "WordsTitle") {
		Engine.EchoLog = false;
		levels.register();
		Engine.Start(level);
		frames(2);
	}

	public void frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(step);
		}
	}

	// Runs one command line; what it prints goes to output.
	public void run (string line, TextWriter output) {
		string[] word = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#")) {
			return;
		}
		float[] n = numbers(word);
		if (word[0] == "tap" && word.Length == 4 && n != null) {
			tapBlock(cell(n[1], n[2], n[3]), output);
		} else if (word[0] == "tap" && word.Length >= 2) {
			tap(line.Trim().Substring(3).Trim(), output);
		} else if (word[0] == "drag" && word.Length == 3 && n != null) {
			drag(n[1], n[2]);
		} else if (word[0] == "wait" && word.Length == 2 && n != null) {
			frames((int)Math.Round(n[1] / step));
		} else if (word[0] == "show" && word.Length == 1) {
			show(output);
		} else if (word[0] == "board" && word.Length == 1) {
			board(output);
		} else {
			output.WriteLine("unknown command: " + line.Trim() + " (tap NAME | tap X Y Z | drag DX DY | wait SECONDS | show | board)");
		}
	}

	static float[] numbers (string[] word) {
		float[] n = new float[word.Length];
		for (int i = 1; i < word.Length; i++) {
			if (!float.TryParse(word[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])) {
				return null;
			}
		}
		return n;
	}

	static string cell (float x, float y, float z) {
		return (int)Math.Round(x) + " " + (int)Math.Round(y) + " " + (int)Math.Round(z);
	}

	static Camera mainCamera () {
		return GameObject.Find("cameraParent/Main Camera").camera;
	}

	// The object's collider's centre as the main camera sees it.
	static Vector3 screenPoint (GameObject go) {
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) {
			return new Vector3(-1, -1, -1);
		}
		return mainCamera().WorldToScreenPoint(go.transform.TransformPoint(box.center));
	}

	static bool onScreen (Vector3 p) {
		return p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	// Whether a touch at this point reaches the object: touchManager's ray hits it first.
	static bool reaches (GameObject go, Vector3 p) {
		RaycastHit hit;
		return Physics.Raycast(mainCamera().ScreenPointToRay(p), out hit, 100, (1 << 2) + (1 << 9) + (1 << 11) + (1 << 12) + (1 << 13)) && hit.collider.gameObject == go;
	}

	// Where a finger touches the object: its collider's centre as the main camera sees it when a
	// touch there reaches it, else the point nearest that on an 8-pixel grid of the screen that
	// does; false when none does.
	static bool touchPoint (GameObject go, out Vector3 point) {
		point = screenPoint(go);
		if (onScreen(point) && reaches(go, point)) {
			return true;
		}
		Vector3 centre = new Vector3(point.x, point.y, 0);
		bool found = false;
		for (int x = 0; x <= Screen.width; x += 8) {
			for (int y = 0; y <= Screen.height; y += 8) {
				Vector3 p = new Vector3(x, y, 0);
				if ((!found || Vector3.Distance(p, centre) < Vector3.Distance(point, centre)) && reaches(go, p)) {
					point = p;
					found = true;
				}
			}
		}
		return found;
	}

	// Every active object of that name, in GameObject.Find's order (each found is put out of
	// Find's way for the next, then all are put back), touched at the first that a touch reaches.
	void tap (string name, TextWriter output) {
		List<GameObject> named = new List<GameObject>();
		for (GameObject go = GameObject.Find(name); go != null; go = GameObject.Find(name)) {
			named.Add(go);
			go.active = false;
		}
		foreach (GameObject go in named) {
			go.active = true;
		}
		if (named.Count == 0) {
			output.WriteLine("no object named " + name);
		} else {
			touch(named, name, output);
		}
	}

	void tapBlock (string at, TextWriter output) {
		foreach (Transform t in blocks()) {
			if (cell(t.position.x, t.position.y, t.position.z) == at) {
				touch(new List<GameObject> { t.gameObject }, "the block at " + at, output);
				return;
			}
		}
		output.WriteLine("no block at " + at);
	}

	// A finger's tap at the touch point of the first object that has one: down for one frame, up
	// the next.
	void touch (List<GameObject> gos, string name, TextWriter output) {
		Vector3 p = Vector3.zero;
		if (!gos.Exists(go => touchPoint(go, out p))) {
			output.WriteLine(name + " is not on screen");
			return;
		}
		Engine.Touch(TouchPhase.Began, p);
		frames(1);
		Engine.Touch(TouchPhase.Ended, p);
		frames(1);
	}

	// Down on the board (the block nearest the middle of the screen, else the middle), moved by
	// (dx, dy) pixels over five frames, then up.
	void drag (float dx, float dy) {
		Vector3 middle = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Vector3 from = middle;
		foreach (Transform t in blocks()) {
			Vector3 p = screenPoint(t.gameObject);
			if (onScreen(p) && (from == middle || Vector3.Distance(new Vector3(p.x, p.y, 0), middle) < Vector3.Distance(from, middle))) {
				from = new Vector3(p.x, p.y, 0);
			}
		}
		Engine.Touch(TouchPhase.Began, from);
		frames(1);
		for (int i = 1; i <= 5; i++) {
			Engine.Touch(TouchPhase.Moved, new Vector2(from.x + dx * i / 5f, from.y + dy * i / 5f));
			frames(1);
		}
		Engine.Touch(TouchPhase.Ended, new Vector2(from.x + dx, from.y + dy));
		frames(1);
	}

	static List<Transform> blocks () {
		List<Transform> list = new List<Transform>();
		GameObject parent = GameObject.FindWithTag("blockParent");
		if (parent != null) {
			foreach (Transform t in parent.transform) {
				list.Add(t);
			}
		}
		return list;
	}

	// The level, the GUITexts on screen (top to bottom) and the lines logged since the last show.
	void show (TextWriter output) {
		output.WriteLine("level " + Application.loadedLevelName);
		List<GUIText> texts = new List<GUIText>();
		foreach (string root in levels.guiRoots) {
			GameObject go = GameObject.Find(root);
			if (go != null) {
				shown(go.transform, texts);
			}
		}
		texts.Sort((a, b) => a.transform.position.y != b.transform.position.y ? b.transform.position.y.CompareTo(a.transform.position.y) : a.transform.position.x.CompareTo(b.transform.position.x));
		foreach (GUIText t in texts) {
			output.WriteLine("  " + t.name + ": " + t.text);
		}
		foreach (string line in Engine.TakeLog()) {
			output.WriteLine("log: " + line);
		}
	}

	static void shown (Transform t, List<GUIText> texts) {
		GUIText g = t.GetComponent<GUIText>();
		Vector3 p = t.position;
		if (g != null && g.enabled && t.gameObject.active && g.text != "" && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1) {
			texts.Add(g);
		}
		foreach (Transform child in t) {
			shown(child, texts);
		}
	}

	// Each block under blockParent: rounded world position, letter ("-" for none) and tag.
	void board (TextWriter output) {
		List<Transform> list = blocks();
		list.Sort((a, b) => a.position.y != b.position.y ? b.position.y.CompareTo(a.position.y) : a.position.z != b.position.z ? a.position.z.CompareTo(b.position.z) : a.position.x.CompareTo(b.position.x));
		foreach (Transform t in list) {
			block b = t.GetComponent<block>();
			string letter = b == null || b.blockLetter == "" ? "-" : b.blockLetter;
			output.WriteLine(cell(t.position.x, t.position.y, t.position.z) + " " + letter + " " + t.tag);
		}
		output.WriteLine(list.Count + " blocks");
	}
}
