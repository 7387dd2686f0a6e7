// Stand-in for the game engine's media and rendering components. Nothing is drawn or heard; what
// the scripts read back is kept for real: audio and animations play for their clip's length,
// particle emitters count particles, textures hold pixels that GetPixelBilinear samples.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Media.Advance moves the shared clock by real time, which AudioSource and MovieTexture
	/// compare against their end times. It then lets each Animation send the events it has passed,
	/// and ages and spawns particles in each ParticleEmitter by scaled time. Animations read
	/// Time.time rather than this clock, so they follow scaled time. Nothing here ticks unless
	/// Advance is called.
	/// </summary>
	internal static class Media
	{
		internal static float clock;
		internal static void Advance(float real, float scaled)
		{
			clock += real;
			foreach (var a in Object.FindObjectsOfType<Animation>()) a.Advance();
			foreach (var p in Object.FindObjectsOfType<ParticleEmitter>()) p.Advance(scaled);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		/// <summary>Host side: a silent clip of this length in seconds.</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener { public static float volume = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		float end = -1;
		bool playing;
		public bool isPlaying { get { return playing && (loop || Media.clock < end); } }
		public void Play() { playing = true; end = Media.clock + (clip ? clip.length : 0); }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (!c) return;
			if (!isPlaying) { playing = true; end = Media.clock + c.length; }
			else if (!loop) end = Math.Max(end, Media.clock + c.length);
		}
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time, floatParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		/// <summary>Host side: a clip of this length in seconds.</summary>
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip current;
		float started, last;
		public void AddClip(AnimationClip c, string name) { clips[name] = c; if (!clip) clip = c; }
		public bool isPlaying { get { return current && Time.time - started < current.length; } }
		public string playing { get { return isPlaying ? current.name : null; } }
		public bool Play() { return Start(clip); }
		public bool Play(string name) { return Start(clips.TryGetValue(name, out var c) ? c : null); }
		bool Start(AnimationClip c)
		{
			if (!c) return false;
			current = c; started = Time.time; last = -1;
			return true;
		}
		internal void Advance()
		{
			if (!current || last >= current.length) return;
			float t = Math.Min(Time.time - started, current.length);
			foreach (var e in current.events.Where(e => e.time > last && e.time <= t).ToList())
				Engine.Send(gameObject, e.functionName, e.floatParameter);
			last = t;
		}
	}

	/// <summary>A particle emitter: particles live between minEnergy and maxEnergy seconds; oneShot emits maxEmission at once.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true, oneShot, enabled = true;
		public float minEmission = 50, maxEmission = 50, minEnergy = 1, maxEnergy = 1;
		readonly List<float> particles = new List<float>();
		bool burst;
		public int particleCount { get { return particles.Count; } }
		public void Emit(int count) { for (int i = 0; i < count; i++) particles.Add(Random.Range(minEnergy, maxEnergy)); }
		internal void Advance(float dt)
		{
			for (int i = particles.Count - 1; i >= 0; i--) if ((particles[i] -= dt) <= 0) particles.RemoveAt(i);
			if (!emit || !enabled) { burst = false; return; }
			if (oneShot) { if (!burst) { burst = true; Emit((int)maxEmission); } return; }
			float rate = Random.Range(minEmission, maxEmission) * dt;
			int n = (int)rate + (Random.value < rate - (int)rate ? 1 : 0);
			Emit(n);
		}
	}

	public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
		public Color color = Color.white;
		public LightRenderMode renderMode;
		public LightShadows shadows;
	}

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader = new Shader();
		public Material() { }
		/// <summary>A material built from shader source; the source is kept as the shader's name.</summary>
		public Material(string shaderSource) { shader = new Shader { name = shaderSource }; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string prop, Color c) { props[prop] = c; }
		public Color GetColor(string prop) { return props.TryGetValue(prop, out var c) && c is Color k ? k : Color.white; }
		public void SetTexture(string prop, Texture t) { props[prop] = t; }
		public Texture GetTexture(string prop) { return props.TryGetValue(prop, out var t) ? t as Texture : null; }
		public bool SetPass(int pass) { return true; }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true, castShadows = true, receiveShadows = true;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		/// <summary>
		/// sharedMaterial is the very object material returns in this stub, unlike Unity, where
		/// reading material gives the renderer its own copy of the shared material and later
		/// changes to it leave the shared one alone.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class TrailRenderer : Renderer { public float time = 5; }

	public class Texture : Object { public int width, height; }

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		/// <summary>A blank (white) texture of this size.</summary>
		public Texture2D(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		/// <summary>Samples between the four nearest pixels; u and v run from 0 to 1.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx), b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(a, b, fy);
		}
	}

	public class Cubemap : Texture { }
	public class RenderTexture : Texture { }

	public class MovieTexture : Texture
	{
		public float duration;
		float end = -1;
		public void Play() { end = Media.clock + duration; }
		public bool isPlaying { get { return Media.clock < end; } }
	}

	public class GUITexture : Behaviour { public Texture texture; }
	public class GUIText : Behaviour { public string text = ""; }
	public class TextMesh : Component { public string text = ""; }

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c && c.enabled); }
		}
	}

	/// <summary>Low-level drawing: accepted, draws nothing.</summary>
	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex3(float x, float y, float z) { }
	}
}
