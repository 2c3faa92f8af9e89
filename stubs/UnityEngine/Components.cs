// Stand-in for the Unity 4 engine: camera, clicks and 2D triggers, and plain rendering, text,
// sound and animation components that remember what was set, played or triggered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)PlayerLoop.time; } }
		public static float deltaTime { get { return PlayerLoop.frameTime; } }
		public static float timeSinceLevelLoad { get { return (float)(PlayerLoop.time - PlayerLoop.levelLoadTime); } }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Debug
	{
		public static void Log(object message) { PlayerLoop.Print("log", message == null ? "Null" : message.ToString()); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// Orthographic: the screen maps onto orthographicSize * 2 world units of height.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in PlayerLoop.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// The nearest enabled BoxCollider of an active object under the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in PlayerLoop.objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy) continue;
				Vector3 s = go.transform.localScale;
				Vector3 c = go.transform.position + box.center;
				// Unlike Unity, only BoxColliders are hit, rotation is ignored and the ray always
				// runs along +z whatever its direction.
				if (Math.Abs(ray.origin.x - c.x) > Math.Abs(box.size.x * s.x) / 2 || Math.Abs(ray.origin.y - c.y) > Math.Abs(box.size.y * s.y) / 2) continue;
				float distance = c.z - Math.Abs(box.size.z * s.z) / 2 - ray.origin.z;
				if (distance < 0 || distance >= best) continue;
				best = distance;
				hit.collider = box;
				hit.distance = distance;
				hit.point = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + distance);
			}
			return hit.collider != null;
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual Rect2 Bounds { get { return new Rect2(); } }
	}

	internal struct Rect2
	{
		public float xMin, yMin, xMax, yMax;
		public bool Overlaps(Rect2 o) { return xMin < o.xMax && o.xMin < xMax && yMin < o.yMax && o.yMin < yMax; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center;

		internal override Rect2 Bounds
		{
			get
			{
				Vector3 p = transform.position;
				float r = radius * Math.Abs(transform.localScale.x);
				// The circle is tested as its bounding square, unlike Unity's true circle test.
				return new Rect2 { xMin = p.x + center.x - r, xMax = p.x + center.x + r, yMin = p.y + center.y - r, yMax = p.y + center.y + r };
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		internal override Rect2 Bounds
		{
			get
			{
				Vector3 p = transform.position;
				float w = size.x * Math.Abs(transform.localScale.x) / 2, h = size.y * Math.Abs(transform.localScale.y) / 2;
				return new Rect2 { xMin = p.x + center.x - w, xMax = p.x + center.x + w, yMin = p.y + center.y - h, yMax = p.y + center.y + h };
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
	}

	// Moves bodies by their velocity, then sends OnTriggerEnter2D to both sides of each overlap
	// that began this step (one side must have a Rigidbody2D).
	internal static class Physics2D
	{
		internal static void Step(float dt)
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in PlayerLoop.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody2D body = go.rigidbody2D;
				// Velocity alone moves a body; unlike Unity there is no gravity, and isKinematic
				// is ignored.
				if (body != null) go.transform.position = go.transform.position + (Vector3)(body.velocity * dt);
				foreach (Collider2D c in go.GetComponents<Collider2D>())
					if (c.enabled) colliders.Add(c);
			}
			List<KeyValuePair<Collider2D, Collider2D>> began = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					// Unity sends OnTriggerEnter2D only when one of the colliders is a trigger;
					// here any overlap where either side has a Rigidbody2D does.
					if (a.gameObject == b.gameObject || (a.rigidbody2D == null && b.rigidbody2D == null)) continue;
					long pair = a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id;
					if (PlayerLoop.Overlapping(pair, a.Bounds.Overlaps(b.Bounds))) began.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			}
			foreach (KeyValuePair<Collider2D, Collider2D> p in began)
			{
				if (p.Key.destroyed || p.Value.destroyed) continue;
				PlayerLoop.SendTrigger(p.Key.gameObject, p.Value);
				if (!p.Value.destroyed && !p.Key.destroyed) PlayerLoop.SendTrigger(p.Value.gameObject, p.Key);
			}
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		/// <summary>
		/// Unity's renderer.material gives an instance of its own for that renderer; this getter
		/// returns the stored object itself.
		/// </summary>
		public Material material { get { return shared; } set { shared = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake;
		public bool loop;
		public bool isPlaying;
		public int playCount;

		/// <summary>
		/// isPlaying stays true until Pause or Stop, not until the clip ends as in Unity.
		/// </summary>
		public void Play() { isPlaying = true; playCount++; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class ParticleSystem : Component
	{
		public int playCount;
		public void Play() { playCount++; }
	}
}
