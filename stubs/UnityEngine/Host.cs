// A plain stand-in of the Unity engine, for running these scripts without it: the host side that Unity's player runs
// (the frame loop, plain box physics, input, levels and prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float frame = 0.02f;
		public static float time;
		public static int errors;
		public static bool quit, building;
		public static readonly HashSet<string> keys = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector2 pointer;
		internal static HashSet<string> lastKeys = new HashSet<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<(MonoBehaviour behaviour, float at, string method, IEnumerator routine)> waits = new List<(MonoBehaviour, float, string, IEnumerator)>();
		static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static object pending;
		internal static int loadedLevel;

		public static void Level(string name, Action build) => levels.Add((name, build));
		public static GameObject Named(string name) => objects.FirstOrDefault(o => o.name == name);
		public static IEnumerable<GameObject> Live => objects;
		public static void Prefab(GameObject prefab) { foreach (GameObject o in prefab.transform.Tree()) objects.Remove(o); }

		/// <summary>Starts a run on a level: nothing of an earlier run stays, nor any held input.</summary>
		public static void Load(object level)
		{
			objects.ForEach(o => o.kept = false);
			keys.Clear(); axes.Clear(); lastKeys.Clear(); waits.Clear(); doomed.Clear();
			quit = false; pending = null; errors = 0; GUI.matrix = Matrix4x4.identity;
			Build(level);
		}

		static void Build(object level)
		{
			foreach (GameObject o in objects.ToArray())
				if (!Root(o).kept) Kill(o);
			loadedLevel = level is int index ? index : levels.FindIndex(l => l.name == (string)level);
			building = true;
			levels[loadedLevel].build();
			building = false;
			foreach (MonoBehaviour b in Behaviours()) Wake(b);
		}

		internal static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

		static void Kill(GameObject o)
		{
			if (o.destroyed) return;
			o.transform.parent?.children.Remove(o.transform);
			foreach (GameObject d in o.transform.Tree().ToList()) { d.destroyed = true; objects.Remove(d); }
		}

		static MonoBehaviour[] Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		internal static void Wake(MonoBehaviour b)
		{
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; a thrown exception is logged and the run goes on.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && arg is IConvertible && ps[0].ParameterType.IsPrimitive) arg = Convert.ChangeType(arg, ps[0].ParameterType);
			try { m.Invoke(b, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static void Later(MonoBehaviour b, float at, string method) => waits.Add((b, at, method, null));

		internal static void Resume(MonoBehaviour b, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					waits.Add((b, routine.Current is WaitForSeconds w ? time + w.seconds : time + frame / 2, null, routine));
			}
			catch (Exception e) { Debug.LogError(e); }
		}

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Fields are copied as they are, but references into the copied tree point at the copy; the engine's own bookkeeping stays.
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t == typeof(MonoBehaviour) ? new FieldInfo[0] : t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						object value = f.GetValue(pair.Key);
						f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
					}
			foreach (GameObject o in copy.transform.Tree())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) Wake(b);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, map, copy.transform);
			return copy;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.Gone && b.gameObject.activeInHierarchy) Call(b, method);
		}

		/// <summary>One frame of Unity's player loop.</summary>
		public static void Frame()
		{
			time += frame;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled && !b.Gone) { Wake(b); b.started = true; Call(b, "Start"); }
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (var w in waits.Where(w => w.at <= time + 1e-4f).ToList())
			{
				waits.Remove(w);
				if (w.behaviour.Gone) continue;
				if (w.routine != null) Resume(w.behaviour, w.routine);
				else Call(w.behaviour, w.method);
			}
			Each("LateUpdate");
			GUI.clicking = true;
			Each("OnGUI");
			GUI.clicking = false;
			Each("OnGUI");
			foreach (GameObject o in objects.ToArray())
				foreach (Renderer r in o.components.OfType<Renderer>().ToArray())
					if (r.isVisible != (r.enabled && o.activeInHierarchy))
					{
						r.isVisible = !r.isVisible;
						o.SendMessage(r.isVisible ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
					}
			foreach (Object d in doomed.ToArray())
				if (d is GameObject g) Kill(g);
				else if (d is Component c) { c.removed = true; c.gameObject.components.Remove(c); }
			doomed.Clear();
			if (pending != null) { Build(pending); pending = null; }
			lastKeys = new HashSet<string>(keys);
		}
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is always the fixed 0.02 step and realtimeSinceStartup is the same game time;
		/// in Unity deltaTime follows each real frame's length and realtimeSinceStartup counts real
		/// seconds.
		/// </summary>
		public static float deltaTime => Host.frame;
		public static float time => Host.time;
		public static float realtimeSinceStartup => Host.time;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1024 by 768 here, while Unity reports the size of the actual
		/// window.
		/// </summary>
		public static int width = 1024, height = 768;
		public static bool lockCursor;
	}

	public static class Application
	{
		/// <summary>
		/// Always false here, even where Unity would report true inside the editor.
		/// </summary>
		public static bool isEditor => false;
		public static int loadedLevel => Host.loadedLevel;
		public static void LoadLevel(int index) => Host.pending = index;
		public static void LoadLevel(string name) => Host.pending = name;
		public static void Quit() => Host.quit = true;
	}

	public static class Input
	{
		public static bool GetKey(string name) => Host.keys.Contains(name);
		public static bool GetKeyDown(string name) => Host.keys.Contains(name) && !Host.lastKeys.Contains(name);
		public static bool GetKeyUp(string name) => !Host.keys.Contains(name) && Host.lastKeys.Contains(name);
		public static bool GetMouseButton(int button) => GetKey("mouse" + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse" + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp("mouse" + button);
		/// <summary>
		/// Fire1 means only mouse0, and any other button name means mouse1; Unity looks buttons up
		/// by name in its Input Manager and throws for a name that is not set up there.
		/// </summary>
		public static bool GetButton(string name) => GetKey(name == "Fire1" ? "mouse0" : "mouse1");
		public static bool GetButtonDown(string name) => GetKeyDown(name == "Fire1" ? "mouse0" : "mouse1");

		/// <summary>
		/// A given axis value or a held key takes effect at once at full strength, and an unknown
		/// axis gives 0; Unity's keyboard axes ramp up and down over time, and an axis that is not
		/// set up throws.
		/// </summary>
		public static float GetAxis(string name)
		{
			if (Host.axes.TryGetValue(name, out float value)) return value;
			if (name == "Vertical") return Held("w", "up") - Held("s", "down");
			if (name == "Horizontal") return Held("d", "right") - Held("a", "left");
			return 0;
		}

		static float Held(string key, string arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float skin = 0.001f, touch = 0.01f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		static List<BoxCollider> Boxes() => Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();

		static void Bounds(BoxCollider c, out Vector3 min, out Vector3 max)
		{
			Vector3 s = c.transform.lossyScale, half = new Vector3(Mathf.Abs(s.x * c.size.x), Mathf.Abs(s.y * c.size.y), Mathf.Abs(s.z * c.size.z)) / 2;
			min = c.transform.position - half;
			max = c.transform.position + half;
		}

		/// <summary>Where a segment from start along d enters the box, as a fraction of d, and the face's normal.</summary>
		static bool Enter(Vector3 start, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
			t = 0;
			normal = Vector3.zero;
			for (int a = 0; a < 3; a++)
			{
				if (Mathf.Abs(d[a]) < 1e-9f)
				{
					if (start[a] <= min[a] || start[a] >= max[a]) return false;
					continue;
				}
				float t1 = (min[a] - start[a]) / d[a], t2 = (max[a] - start[a]) / d[a];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tin) { tin = t1; normal = Vector3.zero; normal[a] = d[a] > 0 ? -1 : 1; }
				tout = Mathf.Min(tout, t2);
			}
			t = tin;
			return tin >= 0 && tin <= 1 && tin < tout;
		}

		/// <summary>
		/// Only enabled solid BoxColliders can be hit; unlike Unity, other collider kinds such as
		/// CharacterController and WheelCollider are never hit.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider c in Boxes().Where(c => !c.isTrigger))
			{
				Bounds(c, out Vector3 min, out Vector3 max);
				if (Enter(start, end - start, min, max, out float t, out _) && t * (end - start).magnitude < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, point = start + (end - start) * t, distance = t * (end - start).magnitude };
			}
			return hitInfo.collider != null;
		}

		/// <summary>Moves an object's box as far along the motion as no solid box stops it, sliding along what it meets.</summary>
		internal static void Sweep(GameObject go, Vector3 move, ref Vector3 velocity)
		{
			BoxCollider own = go.GetComponent<BoxCollider>();
			Vector3 half = Vector3.zero;
			if (own != null) { Bounds(own, out Vector3 min, out Vector3 max); half = (max - min) / 2; }
			GameObject root = Host.Root(go);
			List<BoxCollider> solids = own != null && own.isTrigger ? new List<BoxCollider>()
				: Boxes().Where(c => !c.isTrigger && Host.Root(c.gameObject) != root && !ignored.Contains((own, c))).ToList();
			for (int i = 0; i < 3 && move.magnitude > 1e-7f; i++)
			{
				float best = 1;
				Vector3 normal = Vector3.zero;
				foreach (BoxCollider c in solids)
				{
					Bounds(c, out Vector3 min, out Vector3 max);
					if (Enter(go.transform.position, move, min - half, max + half, out float t, out Vector3 n) && t < best) { best = t; normal = n; }
				}
				go.transform.position += move * best;
				if (best >= 1) return;
				go.transform.position += normal * skin;
				move = move * (1 - best);
				move -= normal * Vector3.Dot(move, normal);
				if (Vector3.Dot(velocity, normal) < 0) velocity -= normal * Vector3.Dot(velocity, normal);
			}
		}

		/// <summary>
		/// Bodies move only along a straight sweep and never rotate; there is no bounce, friction
		/// or torque, and a WheelCollider's motorTorque moves nothing, unlike Unity's physics.
		/// </summary>
		internal static void Step()
		{
			foreach (Rigidbody rb in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToArray())
			{
				if (!rb.isKinematic)
				{
					rb.velocity += (rb.force / rb.mass + (rb.useGravity ? gravity : Vector3.zero)) * Host.frame;
					rb.velocity *= Mathf.Clamp01(1 - rb.drag * Host.frame);
					Sweep(rb.gameObject, rb.velocity * Host.frame, ref rb.velocity);
				}
				rb.force = Vector3.zero;
			}
			List<BoxCollider> boxes = Boxes();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (Host.Root(a.gameObject) == Host.Root(b.gameObject) || ignored.Contains((a, b))) continue;
					Bounds(a, out Vector3 amin, out Vector3 amax);
					Bounds(b, out Vector3 bmin, out Vector3 bmax);
					Vector3 lo = Vector3.zero, hi = Vector3.zero;
					int axis = 0;
					bool overlap = true;
					for (int k = 0; k < 3; k++)
					{
						lo[k] = Mathf.Max(amin[k], bmin[k]);
						hi[k] = Mathf.Min(amax[k], bmax[k]);
						overlap &= hi[k] - lo[k] > -touch;
						if (hi[k] - lo[k] < hi[axis] - lo[axis]) axis = k;
					}
					if (!overlap) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Enter messages are sent for any two touching boxes, even when neither has a
					// Rigidbody, and no Stay or Exit messages follow; Unity needs a Rigidbody on
					// at least one of the pair and also sends Stay and Exit.
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
						continue;
					}
					Vector3 normal = Vector3.zero;
					normal[axis] = (amin[axis] + amax[axis]) >= (bmin[axis] + bmax[axis]) ? 1 : -1;
					ContactPoint contact = new ContactPoint { point = (lo + hi) / 2, normal = normal };
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
					contact.normal = -normal;
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}
	}
}
