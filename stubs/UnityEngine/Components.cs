// Stand-in for the Unity engine's built-in components and assets the scripts use. Nothing is drawn
// or played: each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Font : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class Mesh : Object
	{
		Vector2[] uvs = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		// A copy, as the engine's: an edit counts only when assigned back.
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		Mesh shared, own;
		// The first read makes this object's own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (own == null) {
					own = new Mesh();
					if (shared != null) own.uv = shared.uv;
					shared = own;
				}
				return own;
			}
			set { shared = own = value; }
		}
		internal override Component Copy()
		{
			MeshFilter c = (MeshFilter)base.Copy();
			c.own = null;
			return c;
		}
	}

	public class Renderer : Component
	{
		Material shared;
		bool own;
		public bool enabled = true;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		// The first read makes this renderer's own copy of the shared material.
		public Material material
		{
			get
			{
				if (!own && shared != null) { shared = new Material(shared); own = true; }
				return shared;
			}
			set { shared = value; own = true; }
		}
		internal override Component Copy()
		{
			Renderer c = (Renderer)base.Copy();
			c.own = false;
			return c;
		}
	}

	public class MeshRenderer : Renderer { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public void Rewind() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Reads Resources/<path>.txt beside the running program.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (systemTypeInstance != typeof(TextAsset) || !File.Exists(file)) return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}
}
