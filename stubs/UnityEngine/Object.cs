// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour: the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : IsNull(this) && o == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Removed at the end of the frame, as in Unity.
		public static void Destroy(Object o) { if (o) Host.pendingDestroy.Add(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }
		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only a component or a game object can be copied here. Any other Object, such as a
			// Material or an AudioClip, fails this cast with an InvalidCastException, while
			// Unity's Instantiate copies any Object.
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = Cloner.Clone(source, out Dictionary<Object, Object> map);
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			copy.name = source.name + "(Clone)";
			Host.Wake(copy);
			return map[original];
		}
	}

	// Copies a hierarchy with its components, pointing references inside it at the copy.
	static class Cloner
	{
		public static GameObject Clone(GameObject source, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component comp && !(comp is Transform)) Remap(comp, map);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.selfActive = source.selfActive;
			map[source] = copy;
			Transform t = copy.transform, s = source.transform;
			if (parent != null) t.SetParentLocal(parent);
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			map[s] = t;
			foreach (Component comp in source.components)
			{
				if (comp is Transform) continue;
				Component clone = comp.CloneComponent();
				clone.go = copy;
				copy.components.Add(clone);
				map[comp] = clone;
			}
			foreach (Transform child in s.children.ToArray()) CopyTree(child.gameObject, t, map);
			return copy;
		}

		static void Remap(Component comp, Dictionary<Object, Object> map)
		{
			// Only fields declared below Component are remapped, and only single Object references
			// and Object arrays. References held in lists keep pointing at the source, whereas
			// Unity also remaps references inside serialized lists.
			for (Type type = comp.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(comp);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(comp, mapped);
					else if (value is Object[] array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (array[i] != null && map.TryGetValue(array[i], out Object m)) copy.SetValue(m, i);
						f.SetValue(comp, copy);
					}
				}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true, keep, prefab, woken;
		public string tag = "Untagged";
		readonly Transform trans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			prefab = Host.makingPrefab;
			Host.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool active
		{
			get { return selfActive; }
			set { if (selfActive != value) { selfActive = value; Host.ActiveChanged(this); } }
		}
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in trans.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found);
			return found.ToArray();
		}
		void Collect(Type type, List<Component> found)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in trans.children) child.gameObject.Collect(type, found);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			if (woken && selfActive && inScene) Host.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed) Host.Call(mb, method, value);
		}
		public void BroadcastMessage(string method) { BroadcastMessage(method, null); }
		public void BroadcastMessage(string method, object value)
		{
			if (!selfActive) return;
			SendMessage(method, value);
			foreach (Transform child in trans.children.ToArray()) child.gameObject.BroadcastMessage(method, value);
		}

		// Finds an active object in the scene by name, or by a path of names from a root.
		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.selfActive || !go.inScene || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == path[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIElement guiElement { get { return GetComponent<GUIElement>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		/// <summary>
		/// This makes a shallow copy of every field, private ones included, so a clone shares its
		/// source's lists and other reference-typed values. Unity's Instantiate copies only
		/// serialized fields and gives serialized lists their own copies.
		/// </summary>
		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
		public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
		public void BroadcastMessage(string method, object value = null) { go.BroadcastMessage(method, value); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Light light { get { return go.light; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIElement guiElement { get { return go.guiElement; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.Find(GetType(), methodName);
			object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Host.StartCoroutine(this, result as IEnumerator ?? (result as IEnumerable)?.GetEnumerator());
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
