// Stand-ins for assets and Resources: data assets (ScriptableObject) read from Resources/<path>.json,
// prefabs that the start program registers, and blank placeholders for the missing art and sound,
// named after their path. Also the plain components AudioSource, Animator, ParticleSystem, Renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// This stub ignores the pivot argument, unlike Unity, which stores it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
		}
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Material : Object
	{
		public Color color { get; set; }
	}

	public static class Resources
	{
		/// <summary>Seconds that a placeholder sound lasts.</summary>
		public const float PlaceholderClipLength = 1f;

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>
		/// In this stub, any path gives a blank placeholder for a sprite, texture or sound even
		/// with no file, and data assets come from JSON. In Unity, a path with no asset gives null.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object registered = World.LoadRegistered(path);
			if (registered != null) return type.IsInstanceOfType(registered) ? registered : null;
			string key = type.FullName + ":" + path;
			Object cached;
			if (World.resourceCache.TryGetValue(key, out cached)) return cached;
			Object asset = null;
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				string file = Path.Combine(Path.Combine(Application.ProjectFolder, "Resources"), path + ".json");
				if (File.Exists(file))
				{
					asset = (Object)LitJson.JsonMapper.ToObject(File.ReadAllText(file), type);
					asset.name = Path.GetFileName(path);
				}
			}
			else if (type == typeof(Sprite) || type == typeof(Object)) asset = Sprite.Create(Placeholder(path), new Rect(0, 0, 1, 1), Vector2.zero);
			else if (type == typeof(Texture2D)) asset = Placeholder(path);
			else if (type == typeof(AudioClip)) asset = new AudioClip { name = path, length = PlaceholderClipLength };
			else if (type == typeof(TextAsset))
			{
				string file = Path.Combine(Path.Combine(Application.ProjectFolder, "Resources"), path + ".txt");
				if (File.Exists(file)) asset = new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			if (asset != null) World.resourceCache[key] = asset;
			return asset;
		}

		static Texture2D Placeholder(string path) { return new Texture2D(1, 1) { name = path }; }

		/// <summary>
		/// Does nothing in this stub; Unity frees the asset's loaded data.
		/// </summary>
		public static void UnloadAsset(Object asset) { }
	}

	public class AudioSource : Behaviour
	{
		float startedAt = -1f;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || clip == null) return false;
				return loop || Time.time < startedAt + clip.length;
			}
		}

		public void Play() { if (clip != null) startedAt = Time.time; }
		public void Stop() { startedAt = -1f; }
	}

	/// <summary>Nothing is animated: a trigger has no effect.</summary>
	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	public class ParticleSystem : Component
	{
		float startedAt = -1f;
		/// <summary>Seconds that one play lasts.</summary>
		public float duration = 1f;
		public void Play() { startedAt = Time.time; }
		public bool IsAlive() { return startedAt >= 0 && Time.time < startedAt + duration; }
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}
}
