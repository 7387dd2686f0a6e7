// Stand-in for the game engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and its frame loop, with the calls a host uses to drive it.
// Plain but real: messages are found by reflection, coroutines run, scenes load through builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 13 }

	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public HideFlags hideFlags;
		public virtual string name { get { return _name; } set { _name = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !Alive(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// No behaviour of a destroyed object ever gets OnDestroy here, only OnDisable if it was
		/// enabled and active. Unity sends OnDestroy as well.
		/// </summary>
		public static void Destroy(Object o) { if (Alive(o)) Engine.pendingDestroy.Add(o); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
		/// <summary>
		/// Here a child object makes its whole root hierarchy survive loads. Unity honours
		/// DontDestroyOnLoad only for root objects and warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.persistent = true;
		}
		/// <summary>
		/// The copy takes every instance field, private and non-serialized ones included, except
		/// the owner and the awoken and started flags. Unity's Instantiate copies only serialized
		/// fields and leaves the rest as a new instance has them.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		/// <summary>Every live component of this type in active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.Active().SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, persistent, prefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public bool active { get { return activeSelf; } set { SetActive(value, false); } }
		public void SetActiveRecursively(bool state) { SetActive(state, true); }
		void SetActive(bool state, bool recurse)
		{
			var before = Engine.ActiveSet(this);
			activeSelf = state;
			if (recurse) foreach (Transform t in transform.children.ToArray()) t.gameObject.SetActive(state, true);
			Engine.ActiveChanged(before);
		}
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => Alive(c) && t.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => Alive(c) && c.GetType().Name == type); }
		public Component[] GetComponentsInChildren(Type t)
		{
			var list = new List<Component>();
			Collect(this, t, list);
			return list.ToArray();
		}
		static void Collect(GameObject go, Type t, List<Component> list)
		{
			if (!go.activeSelf) return;
			list.AddRange(go.components.Where(c => Alive(c) && t.IsInstanceOfType(c)));
			foreach (Transform ch in go.transform.children) Collect(ch.gameObject, t, list);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// This compares the whole name only, while Unity reads a name containing / as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.Active().FirstOrDefault(g => g.name == name);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Active().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type t) { return gameObject.GetComponentsInChildren(t); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waiting;
		internal float resumeAt;
		internal int stepFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 point) { LookAt(point, Vector3.up); }
		public void LookAt(Vector3 point, Vector3 worldUp)
		{
			Vector3 d = point - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => Alive(c) && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	/// <summary>The engine's loop, scenes and message dispatch, driven by the host.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static string pendingLevel;
		public static float frameTime = 1f / 60f;
		public const float fixedStep = 0.02f;
		/// <summary>Every exception a script threw, as the engine would log it.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static event Action<string> SceneLoaded;

		/// <summary>Empties the world and every setting, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); pendingLevel = null;
			Exceptions.Clear(); Physics.Reset(); Time.Reset(); Input.Reset(); GUI.Reset();
			Application.Reset(); Resources.Reset(); Screen.SetResolution(1024, 768, false);
			AudioListener.volume = 1; Media.clock = 0;
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Makes a GameObject hierarchy that lives outside every scene until instantiated.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (var g in Hierarchy(go)) { g.prefab = true; objects.Remove(g); }
			return go;
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static IEnumerable<GameObject> Active() { return Live().Where(g => g.activeInHierarchy); }
		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToList()) foreach (var g in Hierarchy(t.gameObject)) yield return g;
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Added(Component c)
		{
			if (!building && !c.gameObject.prefab && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
		}
		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
			Call(mb, "Main");
			if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}
		static void WakeAll(IEnumerable<GameObject> gos)
		{
			foreach (var go in gos.ToList())
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (go.activeInHierarchy) Wake(mb);
		}

		internal static Dictionary<GameObject, bool> ActiveSet(GameObject go)
		{
			return Hierarchy(go).ToDictionary(g => g, g => g.activeInHierarchy);
		}
		internal static void ActiveChanged(Dictionary<GameObject, bool> before)
		{
			foreach (var kv in before)
			{
				var go = kv.Key;
				if (go.prefab || go.destroyed || building || kv.Value == go.activeInHierarchy) continue;
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (go.activeInHierarchy) { if (!mb.awoken) Wake(mb); else if (mb.enabled) Call(mb, "OnEnable"); }
					else if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
				}
				if (!go.activeInHierarchy) foreach (var c in coroutines) if (c.owner.gameObject == go) c.done = true;
			}
		}

		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type k = t; k != null && k != typeof(MonoBehaviour) && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(t, name)] = m;
		}

		/// <summary>Calls a message on a behaviour if it has it; an IEnumerator result runs as a coroutine.</summary>
		public static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			var m = Method(mb.GetType(), name);
			if (m == null || mb.destroyed) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Fail(ex.InnerException); }
		}
		static void Fail(Exception ex)
		{
			Exceptions.Add(ex);
			Debug.Log("Exception: " + ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}
		internal static void Send(GameObject go, string name, params object[] args)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (mb.enabled || name.StartsWith("On")) Call(mb, name, args);
		}
		static IEnumerable<MonoBehaviour> Running()
		{
			return Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.awoken && m.enabled).ToList();
		}
		static void Broadcast(string name)
		{
			var running = Running();
			if (name.EndsWith("Update")) StartNew(running);
			foreach (var mb in running) if (mb.gameObject.activeInHierarchy && mb.enabled && !mb.destroyed) Call(mb, name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception ex) { c.done = true; Fail(ex); return; }
			c.waiting = c.routine.Current;
			c.stepFrame = Time.frameCount;
			if (c.waiting is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}
		static bool Ready(Coroutine c)
		{
			switch (c.waiting)
			{
				case null: return true;
				case WaitForSeconds _: return Time.time >= c.resumeAt;
				case WaitForFixedUpdate _: return false;
				case Coroutine inner: return inner.done;
				case WWW w: return w.isDone;
				default: return true;
			}
		}
		static void RunCoroutines(bool fixedStep)
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (fixedStep ? c.waiting is WaitForFixedUpdate : c.stepFrame < Time.frameCount && Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Calls Start on each of these behaviours that has not had it, before its first Update.</summary>
		static void StartNew(IEnumerable<MonoBehaviour> running)
		{
			foreach (var mb in running) if (!mb.started) { mb.started = true; Call(mb, "Start"); }
		}

		/// <summary>Runs one frame: Start, fixed steps with physics, Update, coroutines, LateUpdate, OnGUI, then destroys and level loads.</summary>
		public static void Frame()
		{
			Input.BeginFrame();
			StartNew(Running());
			float dt = frameTime * Time.timeScale;
			while (Time.fixedTime + fixedStep <= Time.time + dt + 1e-6f && dt > 0)
			{
				Time.fixedTime += fixedStep;
				Time.inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Simulate(fixedStep);
				RunCoroutines(true);
				Time.inFixed = false;
			}
			Time.time += dt;
			Time.deltaTime = dt;
			Broadcast("Update");
			RunCoroutines(false);
			Broadcast("LateUpdate");
			Media.Advance(frameTime, dt);
			GUI.BeginFrame();
			// Each behaviour's OnGUI runs once per frame, with Event.current left as it was set at
			// the start of the frame. Unity calls OnGUI at least twice per frame, once for a
			// Layout event and once for a Repaint event.
			foreach (var mb in Running()) { GUI.BeginBehaviour(); Call(mb, "OnGUI"); }
			GUI.EndFrame();
			foreach (var mb in Running()) if (mb.camera && mb.camera.enabled) Call(mb, "OnPostRender");
			WWW.WaitInFlight();
			EndFrame();
		}

		/// <summary>Runs n frames.</summary>
		public static void Frames(int n) { for (int i = 0; i < n && !Application.quitRequested; i++) Frame(); }

		static void EndFrame()
		{
			foreach (var o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			Time.frameCount++;
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; Load(l); }
		}

		internal static void RequestLevel(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			pendingLevel = name;
		}

		/// <summary>Loads a scene now: drops every object not kept across loads, then builds and wakes the new one.</summary>
		public static void Load(string name)
		{
			foreach (var go in Live().Where(g => !g.transform.root.gameObject.persistent)) DestroyNow(go);
			Application.loadedLevelName = name;
			int first = objects.Count;
			building = true;
			try { scenes[name](); } finally { building = false; }
			// No OnLevelWasLoaded message is sent after a load, while Unity sends it to the
			// scripts once the new level is in place.
			SceneLoaded?.Invoke(name);
			WakeAll(objects.Skip(first));
		}

		/// <summary>Builds objects in code as a scene builder does, waking what it added when done.</summary>
		public static void Build(Action builder)
		{
			building = true;
			try { builder(); } finally { building = false; }
			WakeAll(Live());
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.children.ToList()) DestroyNow(t.gameObject);
				if (go.activeInHierarchy) foreach (var mb in go.components.OfType<MonoBehaviour>()) if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
				foreach (var c in go.components) c.destroyed = true;
				go.transform._parent?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		/// <summary>Deep copy of a hierarchy; references inside it point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			foreach (var kv in map.ToList())
				if (kv.Key is Component from && !(from is Transform)) CopyFields(from, (Component)kv.Value, map);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			copy.name = src.name + "(Clone)";
			if (!building) WakeAll(Hierarchy(copy));
			return original is GameObject ? copy : map[original];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			map[src] = go; map[src.transform] = go.transform;
			go.transform._parent = parent; parent?.children.Add(go.transform);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, go.transform, map);
			return go;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.Name.Contains("<gameObject>") && f.Name != "awoken" && f.Name != "started")
						f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is System.Array a)
			{
				var b = (System.Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && !(v is string) && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}

		/// <summary>Calls OnDrawGizmos on every running behaviour and returns the icons drawn.</summary>
		public static List<string> DrawGizmos()
		{
			Gizmos.icons.Clear();
			Broadcast("OnDrawGizmos");
			return Gizmos.icons.ToList();
		}
		/// <summary>Tells every running behaviour that the application is closing.</summary>
		public static void Quit() { Broadcast("OnApplicationQuit"); }
		/// <summary>Sends a mouse message (OnMouseDown, OnMouseEnter, OnMouseExit) to an object.</summary>
		public static void Mouse(GameObject go, string message) { Send(go, message); }
	}
}
