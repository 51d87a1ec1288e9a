// Stand-in for the Unity engine (4.x API): colliders, simple physics, renderers and materials,
// animation clocks and the perspective camera. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>A box of the object's localScale around its position.</summary>
	public class Collider : Behaviour {
		internal bool Overlaps(Collider o) {
			Vector3 d = transform.position - o.transform.position, s = transform.localScale, t = o.transform.localScale;
			for (int i = 0; i < 3; i++)
				if (MathF.Abs(d[i]) >= (MathF.Abs(s[i]) + MathF.Abs(t[i])) / 2) return false;
			return true;
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Vector3 c = transform.position, s = transform.localScale;
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], h = MathF.Abs(s[i]) / 2;
				if (MathF.Abs(d) < 1e-8f) {
					if (MathF.Abs(o - c[i]) > h) return false;
					continue;
				}
				float t1 = (c[i] - h - o) / d, t2 = (c[i] + h - o) / d;
				near = MathF.Max(near, MathF.Min(t1, t2));
				far = MathF.Min(far, MathF.Max(t1, t2));
				if (near > far) return false;
			}
			return true;
		}
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collision {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		static (int, int) Pair(Collider a, Collider b) { return a.id < b.id ? (a.id, b.id) : (b.id, a.id); }

		public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add(Pair(collider1, collider2)); }

		internal static void Clear() {
			contacts.Clear();
			ignored.Clear();
		}

		/// <summary>
		/// Moves each non-kinematic body, then sends OnCollisionEnter to both objects on the first
		/// frame its collider overlaps another, and OnCollisionStay on each later one. No bounce.
		/// </summary>
		internal static void Step(List<GameObject> live) {
			List<Collider> colliders = new List<Collider>();
			List<Collider> moving = new List<Collider>();
			foreach (GameObject g in live) {
				Rigidbody body = g.rigidbody;
				Collider c = g.collider;
				if (c != null && c.enabled) colliders.Add(c);
				if (body == null || body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * Engine.deltaTime;
				g.transform.position += body.velocity * Engine.deltaTime;
				if (c != null && c.enabled) moving.Add(c);
			}
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			foreach (Collider a in moving)
				foreach (Collider b in colliders) {
					(int, int) pair = Pair(a, b);
					if (a.gameObject == b.gameObject || ignored.Contains(pair) || !a.Overlaps(b) || !now.Add(pair)) continue;
					string message = contacts.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter";
					Engine.Send(a.gameObject, message, new Collision { collider = b });
					Engine.Send(b.gameObject, message, new Collision { collider = a });
				}
			contacts = now;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public static Texture2D whiteTexture { get; } = new Texture2D();
	}

	public class Font : Object { }

	public class Material {
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : new Color(); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		internal Material Copy() {
			Material m = (Material)MemberwiseClone();
			m.colors = new Dictionary<string, Color>(colors);
			return m;
		}
	}

	public class Renderer : Behaviour {
		public Material material = new Material();

		internal override Component CopyTo(GameObject to) {
			Renderer r = (Renderer)base.CopyTo(to);
			r.material = material.Copy();
			return r;
		}
	}

	public class AnimationClip : Object {
		/// <summary>Seconds; set by the host that builds the scene.</summary>
		public float length;
	}

	public class AnimationState {
		public string name { get; internal set; }
		public float length { get; internal set; }
		public float time;
		public float speed = 1;
		internal bool playing;

		public float normalizedTime { get { return time / length; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>Named clips with a clock each: a playing state's time grows by frame time × speed and at its length it stops and rewinds to 0.</summary>
	public class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }

		/// <summary>Plays the first clip from time 0.</summary>
		public void Play() {
			states[0].time = 0;
			states[0].playing = true;
		}

		internal void Advance() {
			foreach (AnimationState s in states) {
				if (!s.playing) continue;
				s.time += Engine.deltaTime * s.speed;
				if (s.time >= s.length) {
					s.playing = false;
					s.time = 0;
				}
			}
		}

		internal override Component CopyTo(GameObject to) {
			Animation a = (Animation)base.CopyTo(to);
			a.states = states.ConvertAll(s => s.Copy());
			return a;
		}
	}

	/// <summary>Perspective camera looking along its forward axis; fieldOfView is vertical, in degrees.</summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy) return g.camera;
				return null;
			}
		}

		// Half the view's width and height at one unit of depth.
		Vector3 Spread(Vector3 screen) {
			float t = MathF.Tan(fieldOfView * MathF.PI / 360f);
			return new Vector3((2 * screen.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * screen.y / Screen.height - 1) * t, 1);
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * Spread(position)); }

		/// <summary>position.z is the depth in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * (Spread(position) * position.z); }

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector3 one = Spread(new Vector3(Screen.width, Screen.height, 0));
			return new Vector3((p.x / p.z / one.x + 1) * Screen.width / 2, (p.y / p.z / one.y + 1) * Screen.height / 2, p.z);
		}
	}
}
