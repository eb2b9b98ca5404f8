// Stand-in for Unity's built-in components and assets the game uses: renderers, audio, animation, lights,
// particles, cameras, colliders, rigidbodies, the character controller, the navigation agent, the physics
// queries and the physics step (bodies falling and stopping against solid boxes, agents walking, trigger and
// collision messages), textures and fonts. Nothing is drawn or played: each keeps the state the game reads back.
using System;
using System.Collections.Generic;
using System.Linq;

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
		public void Play() { lastPlayed = clip; }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayed = clip; }
		public void Stop() { }
	}

	public struct AnimatorStateInfo { }

	/// <summary>No clip takes time: every layer is in transition.</summary>
	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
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
		public void Play() { }
		public void Stop() { }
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
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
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

	/// <summary>Moved by Physics.Step each frame unless kinematic or asleep.</summary>
	public class Rigidbody : Component
	{
		Vector3 v;
		internal bool asleep;
		/// <summary>Setting it wakes the body, as in Unity.</summary>
		public Vector3 velocity { get { return v; } set { v = value; asleep = false; } }
		public bool useGravity = true;
		public bool isKinematic;
		/// <summary>Unity's default ForceMode.Force: the force acts for one physics step of Unity's default fixed
		/// timestep, 0.02 s on a mass of 1 (a force of 600 gives 12 units a second).</summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Physics.FixedStep; }
		/// <summary>As Unity: a force away from the point, falling off linearly to nothing at the radius (none
		/// beyond it; full at any distance for a radius of 0); for its direction only, the point is taken
		/// upwardsModifier lower, which lifts the body.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (explosionRadius > 0f && distance > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			Vector3 direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			AddForce(direction * (explosionForce * falloff));
		}
		/// <summary>Stops the body where it is until a force or a velocity wakes it.</summary>
		public void Sleep() { v = Vector3.zero; asleep = true; }
	}

	/// <summary>A box of radius and height that Move carries across the solid colliders, plainly.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>Whether the last Move ended standing on a solid collider.</summary>
		public bool isGrounded { get; private set; }
		/// <summary>The motion the last Move did, per second.</summary>
		public Vector3 velocity { get; private set; }
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, height, radius * 2f); } }

		/// <summary>Moves along x and along z unless that walks into a solid collider (that axis is then
		/// dropped), then along y: going down (or not at all) it comes to rest on the top of a solid collider
		/// beneath it, which grounds it; going up it stops under one above. Its own hierarchy and triggers are
		/// passed through.</summary>
		public void Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			List<Bounds> solids = new List<Bounds>();
			foreach (Collider c in Physics.Colliders())
				if (!c.isTrigger && !Physics.SameHierarchy(c, this)) solids.Add(c.bounds);
			for (int axis = 0; axis < 3; axis += 2)
				if (Physics.At(motion, axis) != 0f && !Physics.WalksInto(bounds, Physics.Along(axis, Physics.At(motion, axis)), solids))
					transform.position += Physics.Along(axis, Physics.At(motion, axis));
			Bounds b = bounds;
			float dy = motion.y;
			bool grounded = false;
			foreach (Bounds s in solids)
			{
				if (!Physics.Overlap(b, s, 0) || !Physics.Overlap(b, s, 2)) continue;
				if (motion.y <= 0f && s.max.y <= b.center.y && s.max.y >= b.min.y + motion.y - Physics.Skin)
				{
					if (!grounded || s.max.y - b.min.y > dy) dy = s.max.y - b.min.y;
					grounded = true;
				}
				else if (motion.y > 0f && s.min.y >= b.center.y && s.min.y < b.max.y + dy)
					dy = Math.Max(0f, s.min.y - b.max.y);
			}
			transform.position += new Vector3(0f, dy, 0f);
			isGrounded = grounded;
			velocity = Time.deltaTime > 0f ? (transform.position - start) / Time.deltaTime : Vector3.zero;
		}
	}

	/// <summary>Walks straight to its destination on the ground plane, moved by Physics.Step each frame.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 target;
		bool hasDestination, stopped;
		/// <summary>Sets where to walk and walks again if stopped.</summary>
		public bool SetDestination(Vector3 target) { this.target = target; hasDestination = true; stopped = false; return true; }
		public void Stop(bool stopUpdates) { stopped = true; }

		/// <summary>Walks speed units a second in x and z (y kept), facing the way it walks, until within
		/// stoppingDistance of the destination: the last step ends inside it, as an agent's braking does.</summary>
		internal void Walk(float deltaTime)
		{
			if (!enabled || stopped || !hasDestination) return;
			Vector3 p = transform.position;
			Vector3 way = new Vector3(target.x - p.x, 0f, target.z - p.z);
			float distance = way.magnitude;
			if (distance <= stoppingDistance || distance < 1e-4f) return;
			way = way / distance;
			transform.position = p + way * Math.Min(speed * deltaTime, distance);
			transform.rotation = Quaternion.LookRotation(way);
		}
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
		/// <summary>The nearest collider the ray enters within maxDistance; colliders it starts inside, and those on the
		/// Ignore Raycast layer, are passed over, as Unity's default raycast layers do.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin) || c.gameObject.layer == 2) continue;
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

		// ---- the physics step: once a frame, after Start and before Update ----

		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		/// <summary>Unity's default fixed timestep, over which AddForce acts.</summary>
		internal const float FixedStep = 0.02f;
		/// <summary>Unity's default contact offset: boxes this close touch; a box may lie this deep in a solid one.</summary>
		internal const float Skin = 0.01f;
		/// <summary>The pairs of colliders touching at the last step, and whether each is a trigger pair.</summary>
		static HashSet<(Collider, Collider, bool)> touching = new HashSet<(Collider, Collider, bool)>();

		/// <summary>Walks the agents, moves the bodies and sends OnTriggerEnter and OnCollisionEnter to the
		/// pairs that meet. With time stopped (timeScale 0) nothing moves and nothing meets.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			if (dt <= 0f) return;
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.InScene)
					foreach (NavMeshAgent agent in go.components.OfType<NavMeshAgent>().ToArray()) agent.Walk(dt);
			List<Collider> all = Colliders().ToList();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.InScene)
					foreach (Rigidbody body in go.components.OfType<Rigidbody>().ToArray())
						if (!body.destroyed && !body.isKinematic && !body.asleep) Fly(body, dt, all);
			Meet();
		}

		internal static bool SameHierarchy(Collider a, Collider b) { return a.transform.root == b.transform.root; }
		internal static float At(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
		internal static Vector3 Along(int axis, float f) { return new Vector3(axis == 0 ? f : 0f, axis == 1 ? f : 0f, axis == 2 ? f : 0f); }
		/// <summary>How far the boxes overlap along that axis (below 0: the gap between them).</summary>
		static float Depth(Bounds a, Bounds b, int axis) { return Math.Min(At(a.max, axis), At(b.max, axis)) - Math.Max(At(a.min, axis), At(b.min, axis)); }
		/// <summary>Whether the boxes overlap by more than the skin along that axis.</summary>
		internal static bool Overlap(Bounds a, Bounds b, int axis) { return Depth(a, b, axis) > Skin; }
		static bool Deep(Bounds a, Bounds b) { return Overlap(a, b, 0) && Overlap(a, b, 1) && Overlap(a, b, 2); }
		static Bounds Grown(Bounds b, float by) { return new Bounds(b.center, b.size + Vector3.one * (2f * by)); }

		/// <summary>Whether box b moved by step (one axis) goes deep into a solid box it was not already deep in.</summary>
		internal static bool WalksInto(Bounds b, Vector3 step, List<Bounds> solids)
		{
			Vector3 reach = new Vector3(Math.Abs(step.x), Math.Abs(step.y), Math.Abs(step.z));
			Bounds swept = new Bounds(b.center + step * 0.5f, b.size + reach);
			foreach (Bounds s in solids)
				if (!Deep(b, s) && Deep(swept, s)) return true;
			return false;
		}

		/// <summary>Falls with gravity and moves by its velocity; on meeting a solid collider outside its own
		/// hierarchy it stops against it (velocity zero). Solids it starts deep in are passed through.</summary>
		static void Fly(Rigidbody body, float dt, List<Collider> all)
		{
			if (body.useGravity) body.velocity += gravity * dt;
			Vector3 d = body.velocity * dt;
			float first = float.PositiveInfinity;
			int axis = 0;
			Collider mover = null;
			Bounds against = new Bounds();
			foreach (Collider c in all)
			{
				if (c.isTrigger || c.attachedRigidbody != body) continue;
				Bounds a = c.bounds;
				foreach (Collider o in all)
				{
					float t; int k;
					if (o.isTrigger || SameHierarchy(c, o) || !Sweep(a, d, o.bounds, out t, out k) || t >= first) continue;
					first = t; axis = k; mover = c; against = o.bounds;
				}
			}
			if (mover == null) { body.transform.position += d; return; }
			body.transform.position += d * first;
			Bounds m = mover.bounds;
			float gap = At(d, axis) > 0f ? At(against.min, axis) - At(m.max, axis) : At(against.max, axis) - At(m.min, axis);
			body.transform.position += Along(axis, gap);
			body.velocity = Vector3.zero;
		}

		/// <summary>The fraction t (0 to 1) of d that box a moves before it runs into box o, and the axis it meets
		/// on. Touching o (within the skin) and moving into it is a hit at 0; already deep in o is no hit.</summary>
		static bool Sweep(Bounds a, Vector3 d, Bounds o, out float t, out int axis)
		{
			t = 0f; axis = 0;
			if (Deep(a, o)) return false;
			float least = float.PositiveInfinity;
			bool inContact = true;
			for (int i = 0; i < 3; i++)
			{
				float depth = Depth(a, o, i);
				if (depth < 0f) inContact = false;
				if (depth < least) { least = depth; axis = i; }
			}
			if (inContact) return At(d, axis) * (At(a.center, axis) - At(o.center, axis)) < 0f;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float di = At(d, i);
				if (di == 0f)
				{
					if (Depth(a, o, i) <= 0f) return false;
					continue;
				}
				float t0 = (At(o.min, i) - At(a.max, i)) / di, t1 = (At(o.max, i) - At(a.min, i)) / di;
				if (t0 > t1) { float s = t0; t0 = t1; t1 = s; }
				if (t0 > enter) { enter = t0; axis = i; }
				exit = Math.Min(exit, t1);
			}
			t = enter;
			return enter < exit && enter >= 0f && enter <= 1f;
		}

		/// <summary>Finds the pairs of colliders (of different hierarchies) touching now: a trigger pair when either
		/// is a trigger and their boxes overlap; a collision pair when both are solid, either belongs to a
		/// non-kinematic rigidbody, and they are within the skin. A pair not touching at the last step has met:
		/// both sides get OnTriggerEnter(the other collider) or OnCollisionEnter(a Collision with the other).</summary>
		static void Meet()
		{
			List<Collider> all = Colliders().ToList();
			Bounds[] box = all.Select(c => c.bounds).ToArray();
			bool[] dynamic = all.Select(c => { Rigidbody r = c.attachedRigidbody; return r != null && !r.isKinematic; }).ToArray();
			HashSet<(Collider, Collider, bool)> now = new HashSet<(Collider, Collider, bool)>();
			List<(Collider, Collider, bool)> met = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if (SameHierarchy(a, b) || !trigger && !dynamic[i] && !dynamic[j]) continue;
					if (!Grown(box[i], trigger ? 0f : Skin).Intersects(box[j])) continue;
					now.Add((a, b, trigger));
					if (!touching.Contains((a, b, trigger)) && !touching.Contains((b, a, trigger))) met.Add((a, b, trigger));
				}
			touching = now;
			foreach ((Collider a, Collider b, bool trigger) in met)
			{
				if (trigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
				else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
			}
		}

		/// <summary>Sends the message to the collider's object and to its rigidbody's object when that is a parent.</summary>
		static void Tell(Collider c, string message, object arg)
		{
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = c.attachedRigidbody;
			if (body && body.gameObject != c.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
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
