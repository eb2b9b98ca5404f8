// Stand-in for Unity's built-in components and assets the game uses: renderers, audio, animation, lights,
// particles, cameras, colliders, rigidbodies, the character controller, the navigation agent, the physics
// queries, textures and fonts. Nothing is drawn or played: each keeps the state the game reads back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object { public Material() { name = "Material"; } }
	public class Texture : Object { public int width = 16, height = 16; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}
	public class Font : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer { }

	/// <summary>Plays nothing; keeps the clip it last played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioClip lastPlayed;
		public bool mute;
		public int priority = 128;
		public float volume = 1f;
		public void Play() { lastPlayed = clip; }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayed = clip; }
		public void Stop() { }
	}

	public struct AnimatorStateInfo { }

	/// <summary>No clip takes time: a trigger is kept as the last one set, and every layer is in transition.</summary>
	public class Animator : Behaviour
	{
		public string lastTrigger;
		public void SetTrigger(string name) { lastTrigger = name; }
		public bool IsInTransition(int layerIndex) { return true; }
	}

	public class Animation : Behaviour
	{
		public string lastPlayed;
		public bool Play(string animation) { lastPlayed = animation; return true; }
	}

	public class Light : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
		/// <summary>The ray from the camera through a point of the screen, in pixels from the bottom left.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2f - 1f) * tan;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
		public Vector3 ClosestPoint(Vector3 p)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}
		public bool Intersects(Bounds o)
		{
			return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
		}
	}

	/// <summary>Every collider is a box in world space, at its object's position and scale, not turned.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), LocalSize));
			}
		}
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r) return r;
				}
				return null;
			}
		}
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && gameObject.InScene; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalSize { get { return size; } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		protected override Vector3 LocalSize { get { return Vector3.one * (radius * 2f); } }
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.FrameLength; }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			if (isKinematic) return;
			Vector3 d = transform.position - position;
			float falloff = 1f - Mathf.Clamp01(d.magnitude / radius);
			Vector3 dir = (d.normalized + Vector3.up * (upwardsModifier > 0 ? 1f : 0f)).normalized;
			AddForce(dir * force * falloff);
		}
		public void Sleep() { velocity = Vector3.zero; }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public bool isGrounded { get; internal set; }
		public Vector3 velocity { get; internal set; }
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, height, radius * 2f); } }
		public void Move(Vector3 motion) { transform.position += motion; velocity = motion / Time.FrameLength; }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 destination;
		internal bool stopped = true;
		public bool SetDestination(Vector3 target) { destination = target; stopped = false; return true; }
		public void Stop(bool stopUpdates) { stopped = true; }
		public void Resume() { stopped = false; }
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.InScene)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).Live) yield return (Collider)c;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity); }
		/// <summary>The nearest collider the ray enters within maxDistance; colliders it starts inside are passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float t; Vector3 normal;
				if (Enter(b, origin, direction, out t, out normal) && t <= best)
				{
					best = t;
					hit = new RaycastHit { collider = c, distance = t, point = origin + direction * t, normal = normal };
				}
			}
			return hit.collider != null;
		}

		static bool Enter(Bounds b, Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = Vector3.zero;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				float sign = -1f;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1f; }
				if (t1 > near)
				{
					near = t1;
					normal = new Vector3(i == 0 ? sign : 0, i == 1 ? sign : 0, i == 2 ? sign : 0);
				}
				far = Math.Min(far, t2);
			}
			t = near;
			return near <= far && near >= 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius) found.Add(c);
			return found.ToArray();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}
}
