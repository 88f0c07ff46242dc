// Stand-in for the Unity engine's runtime services: Time, Application, PlayerPrefs, Screen, Debug,
// Input, Camera and the iPhone settings. The host (Engine) drives them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Unlike Unity, where fixedTime advances in fixed-timestep steps, this stub simply returns
		/// time.
		/// </summary>
		public static float fixedTime { get { return time; } }
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// This stub fixes isEditor at false and isPlaying at true, whereas Unity reports whether
		/// the player runs in the editor and whether play mode is on.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLevel = name;
			return Engine.loading = new AsyncOperation();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool changed;

		static Dictionary<string, string> Values()
		{
			if (values == null) {
				values = new Dictionary<string, string>();
				if (File.Exists(Engine.PlayerPrefsPath))
					foreach (string line in File.ReadAllLines(Engine.PlayerPrefsPath)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
			return values;
		}

		// What was set is written out, then read afresh from the file when next asked.
		internal static void Forget()
		{
			Flush();
			values = null;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key)
		{
			int i;
			string s;
			return Values().TryGetValue(key, out s) && int.TryParse(s, out i) ? i : 0;
		}
		public static string GetString(string key)
		{
			string s;
			return Values().TryGetValue(key, out s) ? s : "";
		}
		public static void SetInt(string key, int value) { Values()[key] = value.ToString(); changed = true; }
		public static void SetString(string key, string value) { Values()[key] = value; changed = true; }

		// Called at the end of every frame: what was set in it goes to the file at once.
		internal static void Flush()
		{
			if (!changed) return;
			changed = false;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(Engine.PlayerPrefsPath, lines);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 640 by 960 here, unlike Unity, where it reports the actual
		/// display or window.
		/// </summary>
		public static int width = 640, height = 960;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		static Vector3 mouse;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// The mouse follows the first touch, as on a phone.
		public static Vector3 mousePosition { get { return touches.Count > 0 ? (Vector3)touches[0].position : mouse; } }
		static bool Phase(int button, params TouchPhase[] phases)
		{
			if (button != 0 || touches.Count == 0) return false;
			mouse = touches[0].position;
			return Array.IndexOf(phases, touches[0].phase) >= 0;
		}
		public static bool GetMouseButtonDown(int button) { return Phase(button, TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return Phase(button, TouchPhase.Ended); }
		public static bool GetMouseButton(int button) { return Phase(button, TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, depth;

		float aspect { get { return (float)Screen.width / Screen.height; } }

		// Through the screen point from the camera, starting on the near plane.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * tan * aspect, (position.y / Screen.height * 2f - 1f) * tan, 1f);
			Vector3 d = transform.rotation * local;
			return new Ray(transform.position + d * nearClipPlane, d);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * tan * aspect) + 1f) / 2f * Screen.width, (local.y / (local.z * tan) + 1f) / 2f * Screen.height, local.z);
		}
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
	}

	public static class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}
}
