// Stand-in for the Unity engine (not rebuilt): the object model. Objects, game objects, components,
// behaviours and the transform hierarchy, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			if (source == null) return (T)original.MemberwiseClone();
			GameObject clone = Cloner.Clone(source);
			if (original is Component oc) return (T)(Object)clone.components[source.components.IndexOf(oc)];
			return (T)(Object)clone;
		}
	}

	public partial class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public override string name { get { return gameObject != null ? gameObject.name : null; } set { gameObject.name = value; } }
	}

	public partial class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (!gameObject.activeInHierarchy || !awoken || !gameObject.inScene) return;
				Messages.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.root == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed partial class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene, isAsset;
		bool _active = true;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.Register(this);
		}
		internal GameObject(string name, bool bare) { this.name = name; }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is Transform t) transform = t;
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			if (!parentActive || !inScene || EngineHost.loading) { _active = value; return; }
			if (value)
			{
				_active = true;
				Messages.Activate(this);
			}
			else
			{
				Messages.Deactivate(this);
				_active = false;
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (inScene && !EngineHost.loading && activeInHierarchy && c is Behaviour b) Messages.Wake(b);
			return c;
		}

		/// <summary>
		/// A method name that no component has is skipped silently here, while Unity's default
		/// SendMessage logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Messages.Find(c.GetType(), methodName);
				if (m == null) continue;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.scene.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.scene.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
		public static GameObject Find(string name)
		{
			return EngineHost.scene.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
	}

	public partial class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				float rot = eulerAngles.z;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = pos;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				Vector3 e = localEulerAngles;
				localEulerAngles = new Vector3(e.x, e.y, rot - (value == null ? 0f : value.eulerAngles.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				if (_parent == null) return s;
				Vector3 p = _parent.lossyScale;
				return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
			}
		}

		/// <summary>
		/// Only rotation about z is tracked. The x and y angles pass through unchanged and play no
		/// part in TransformPoint, and lossyScale is a plain per-axis product, unlike Unity's full
		/// 3D rotation.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { Vector3 e = localEulerAngles; return _parent == null ? e : new Vector3(e.x, e.y, e.z + _parent.eulerAngles.z); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 r = Rotate(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), eulerAngles.z);
			return position + r;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 r = Rotate(p - position, -eulerAngles.z);
			return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
		}
		internal static Vector3 Rotate(Vector3 v, float degrees)
		{
			double a = degrees * Math.PI / 180.0, c = Math.Cos(a), s = Math.Sin(a);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		/// <summary>
		/// This matches only a direct child's exact name, unlike Unity's Transform.Find, which also
		/// accepts a slash-separated path to deeper children.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(t => !t.destroyed && t.gameObject.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public sealed partial class RectTransform : Transform { }

	// Unity copies a GameObject hierarchy with every component and its serialized state.
	static class Cloner
	{
		public static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			var all = new List<GameObject>();
			Collect(source, all);
			foreach (GameObject g in all)
			{
				var c = new GameObject(g.name, true);
				map[g] = c;
				foreach (Component comp in g.components)
					map[comp] = (Component)Activator.CreateInstance(comp.GetType());
			}
			foreach (GameObject g in all)
			{
				var c = (GameObject)map[g];
				CopyFields(g, c, typeof(GameObject), map);
				c.isAsset = false; c.inScene = false; c.destroyed = false;
				foreach (Component comp in g.components)
				{
					var cc = (Component)map[comp];
					CopyFields(comp, cc, comp.GetType(), map);
					if (cc is Behaviour b) { b.awoken = false; b.started = false; }
				}
			}
			var root = (GameObject)map[source];
			root.name = source.name + "(Clone)";
			if (root.transform._parent != null) root.transform._parent = null;
			foreach (GameObject g in all) EngineHost.Register((GameObject)map[g]);
			if (root.activeInHierarchy && !EngineHost.loading) Messages.Activate(root, true);
			return root;
		}

		static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, all);
		}

		/// <summary>
		/// Every instance field is copied here, including private and non-serialized ones. The
		/// exceptions are delegates, which become null, and fields whose name contains
		/// "coroutines". Unity's Instantiate copies only serialized fields.
		/// </summary>
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name.Contains("coroutines")) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (v is Delegate) return null;
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(Remap(e, map));
				return list;
			}
			return v;
		}
	}
}
