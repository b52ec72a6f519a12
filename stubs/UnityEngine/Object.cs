// Stand-in for the Unity engine's objects (Object, GameObject, Component, Transform, MonoBehaviour):
// a plain replacement that lets the game's scripts run here, not the engine. Only the members the
// game calls, plus what the host needs to build a scene (new GameObject, AddComponent, isPrefab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool isDestroyed { get { return destroyed; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.isDestroyed;
			bool bNull = (object)b == null || b.isDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return base.Equals(other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object {
			Transform from = original is GameObject ? (original as GameObject).transform : (original as Component).transform;
			return Instantiate(original, from.position, from.rotation);
		}

		/// <summary>
		/// Copies the object with its children and components and their field values; references into the
		/// copied hierarchy point into the copy. The copy wakes at once when it is active.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original is GameObject ? original as GameObject : (original as Component).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = copyHierarchy(source, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) copyFields((Component)pair.Key, (Component)pair.Value, copies);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.live) Engine.awake(copy);
			return (T)copies[original];
		}

		static GameObject copyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParent(parent);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component component in source.components) {
				if (component is Transform) continue;
				Component c = (Component)Activator.CreateInstance(component.GetType());
				copy.attach(c);
				copies[component] = c;
			}
			foreach (Transform child in source.transform.children) copyHierarchy(child.gameObject, copy.transform, copies);
			return copy;
		}

		static void copyFields(Component from, Component to, Dictionary<Object, Object> copies) {
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(from);
					Object copy;
					if (value is Object && copies.TryGetValue((Object)value, out copy)) value = copy;
					f.SetValue(to, value);
				}
			}
		}

		/// <summary>
		/// Takes effect at the end of the frame, or after t seconds of game time. Only whole objects of the
		/// scene are destroyed: a prefab is never.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			GameObject g = obj as GameObject;
			if (g != null && !g.root.isPrefab) Engine.destroyLater(g, t);
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Components of active objects of the scene.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.objects) {
				if (!g.live) continue;
				foreach (Component c in g.components) {
					if (c is T) found.Add(c as T);
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// For the host: a prefab and its children are kept out of the scene; only their copies live.
		/// </summary>
		public bool isPrefab;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			attach(transform);
			Engine.objects.Add(this);
		}

		internal void attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }

		/// <summary>
		/// Active in the hierarchy and in the scene, not destroyed.
		/// </summary>
		internal bool live {
			get {
				if (destroyed || !activeSelf) return false;
				return transform.parent == null ? !isPrefab : transform.parent.gameObject.live;
			}
		}

		/// <summary>
		/// For the host. The component wakes with the scene's first frame, or when its object becomes active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			attach(c);
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T) return c as T;
			}
			return null;
		}

		public void SetActive(bool value) {
			if (destroyed || activeSelf == value) return;
			bool wasLive = live;
			activeSelf = value;
			if (!wasLive && live) Engine.awake(this);
			else if (wasLive && !live) Engine.disable(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool isDestroyed { get { return gameObject.destroyed; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	/// <summary>
	/// Positions are kept in world space and scales per object: a parent's move or scale does not reach
	/// its children, which the game never needs.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) {
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}
	}

	/// <summary>
	/// The engine calls Awake, Start, FixedUpdate, Update, OnDisable and the physics messages by name.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.startCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}
}
