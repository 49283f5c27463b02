// Stand-in for Unity's cameras, renderers, animation, audio and Resources. Nothing is drawn or heard:
// an AudioSource that plays writes "[audio] <clip>", animators keep their parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps media state in plain fields and produces no output apart from the audio log. Animators
	/// store parameters and Animation stores the current clip name. The camera projects points
	/// through a pinhole model built from its field of view and the screen size. Resources serves
	/// only what the host registered.
	/// </summary>
	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Texture mainTexture;

		public Material() { }
		public Material(string name) { this.name = name; }

		/// <summary>
		/// The property name is ignored and mainTexture is always replaced, unlike Unity, which
		/// sets the named shader property.
		/// </summary>
		public void SetTexture(string property, Texture texture) { mainTexture = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material("material");

		internal override Component CloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneFor(owner);
			copy.material = new Material(material.name) { mainTextureOffset = material.mainTextureOffset, mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float Tan { get { return (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = (p.x / Screen.width * 2f - 1f) * Tan * Aspect, y = (p.y / Screen.height * 2f - 1f) * Tan;
			return new Ray(transform.position, transform.forward + transform.right * x + transform.up * y);
		}

		// Pixels from the bottom left, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 d = world - transform.position;
			float z = Vector3.Dot(d, transform.forward);
			float x = Vector3.Dot(d, transform.right) / z / (Tan * Aspect), y = Vector3.Dot(d, transform.up) / z / Tan;
			return new Vector3((x + 1f) / 2f * Screen.width, (y + 1f) / 2f * Screen.height, z);
		}
	}

	public sealed class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { parameters[name] = value; }

		// The parameters that are set, as "name=value" (for the host's state and the tests).
		public string Describe()
		{
			return string.Join(" ", parameters.Where(p => !(p.Value is bool b) || b).Select(p => p.Value is bool ? p.Key : p.Key + "=" + p.Value));
		}

		internal override Component CloneFor(GameObject owner)
		{
			Animator copy = (Animator)base.CloneFor(owner);
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState
	{
		public string name;
	}

	public sealed class Animation : Behaviour
	{
		public string clip = "Idle";

		public bool IsPlaying(string name) { return clip == name; }
		public void CrossFade(string name) { clip = name; }

		/// <summary>
		/// The clip starts at once and the mode is ignored, unlike Unity, which queues the clip
		/// behind the current one for CompleteOthers.
		/// </summary>
		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			clip = name;
			return new AnimationState { name = name };
		}
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public void Play()
		{
			if (clip != null) Engine.Log("[audio] " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip sound)
		{
			if (sound != null) Engine.Log("[audio] " + sound.name);
		}

		public void Stop() { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The host registers the prefabs that the scripts load; they take no part in the scene.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Engine.MarkAsset(go);
			assets[path] = asset;
		}

		internal static void Clear() { assets.Clear(); }

		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

		// Art and sound that nobody registered is a blank placeholder named after its path.
		public static T Load<T>(string path) where T : Object
		{
			if (assets.TryGetValue(path, out Object o) && o is T t) return t;
			if (typeof(T) == typeof(GameObject)) return null;
			// Unity returns null for a path it cannot load. Here only GameObject does, and any
			// other type gets a new empty instance.
			T placeholder = (T)System.Activator.CreateInstance(typeof(T), true);
			placeholder.name = path;
			return placeholder;
		}

		public static void UnloadUnusedAssets() { }
	}
}
