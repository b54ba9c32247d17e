// Stand-in for Unity's sound, GUI, camera, rendering, animation, particle and web classes: plain state, no output device.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Plays in real time: isPlaying until the clip's length has passed, or for ever when looping.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		float endsAt = -1;

		public bool isPlaying { get { return endsAt >= 0 && (loop || Time.realtimeSinceStartup < endsAt); } }
		public void Play() { if (clip) endsAt = Time.realtimeSinceStartup + clip.length; }
		public void Stop() { endsAt = -1; }
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// Blank placeholder art for a gauge: the frame of the strip it shows.
	public sealed class GaugeTexture : Texture2D
	{
		public GaugeTexture(int width, int height) : base(width, height) { }
		public int frame { get; set; }
	}

	public class GUIElement : Behaviour { }

	public sealed class GUIText : GUIElement
	{
		public string text = "";
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public sealed class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
					if (go.selfActive && go.inScene && go.tag == "MainCamera" && go.camera && go.camera.enabled) return go.camera;
				return null;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformDirection(p - transform.position);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
			return new Vector3(0.5f + local.x / (h * aspect) * 0.5f, 0.5f + local.y / h * 0.5f, local.z);
		}
	}

	// Plays named clips, each lasting its length (one second when not given).
	public sealed class Animation : Behaviour
	{
		public readonly Dictionary<string, float> clips = new Dictionary<string, float>();
		public string clip = "";
		public readonly List<string> played = new List<string>();
		float endsAt = -1;

		public bool isPlaying { get { return Time.time < endsAt; } }
		public bool Play() { return Play(clip); }
		public bool Play(string name)
		{
			played.Add(name);
			endsAt = Time.time + (clips.TryGetValue(name, out float length) ? length : 1f);
			return true;
		}
		internal override Component CloneComponent()
		{
			Animation copy = new Animation { clip = clip, enabled = enabled };
			foreach (KeyValuePair<string, float> kv in clips) copy.clips[kv.Key] = kv.Value;
			return copy;
		}
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f;
		public Vector3 localVelocity;
	}

	// A real HTTP GET, done before the constructor returns. Requests for the publisher's hosts go to the
	// address in UNITY_WWW_SERVER (host:port on this machine); no other host is reached.
	public sealed class WWW
	{
		public static readonly string[] PublisherHosts = { "games.example", "updates.example" };
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public readonly string url;
		public string error { get; private set; }
		public string text { get; private set; } = "";
		public string data { get { return text; } }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri uri = new Uri(url);
				string server = Environment.GetEnvironmentVariable("UNITY_WWW_SERVER");
				if (Array.IndexOf(PublisherHosts, uri.Host) >= 0 && !string.IsNullOrEmpty(server))
					uri = new Uri("http://" + server + uri.PathAndQuery);
				if (!uri.IsLoopback) { error = "Could not resolve host: " + uri.Host; return; }
				using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
				{
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
	}
}
