// Stand-in for the Unity engine, which is not rebuilt here: objects, components and behaviours, with
// only the members that the game, the example host and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		// Destruction waits for the end of the frame.
		public static void Destroy(Object obj)
		{
			// Destroying a component does nothing in this stub, unlike Unity, which removes that
			// component from its object.
			if (obj is GameObject) Engine.destroyQueue.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}

		// Clones the object with its children and components; references inside the clone point into it.
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var made = new List<Component>();
			GameObject copy = (original as GameObject ?? (original as Component).gameObject).copy(null, map, made);
			foreach (Component c in made)
				for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(c) as Object, mapped;
						if ((object)value != null && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
					}
			if (copy.activeInHierarchy) Engine.propagate(copy, true);
			return (T)map[original];
		}

		public static T FindObjectOfType<T>(bool includeInactive) where T : Component
		{
			foreach (GameObject g in Engine.objects)
				if (includeInactive || g.activeInHierarchy)
				{
					T found = g.GetComponent<T>();
					if (found != null) return found;
				}
			return null;
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && !Engine.building) Engine.propagate(this, value);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.building && activeInHierarchy) Engine.wake(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.send(c, methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Engine.objects)
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		internal GameObject copy(Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			// The clone keeps the original's name, while Unity adds "(Clone)" to it.
			var c = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			c.transform.parent = parent;
			c.transform.localPosition = transform.localPosition;
			c.transform.localRotation = transform.localRotation;
			map[this] = c;
			map[transform] = c.transform;
			foreach (Component k in components)
				if (k != transform)
				{
					var n = (Component)k.clone();
					c.components.Add(n);
					made.Add(n);
					map[k] = n;
				}
			foreach (Transform child in transform.children) child.gameObject.copy(c.transform, map, made);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Collider collider
		{
			get { return gameObject.collider; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal object clone()
		{
			var c = MemberwiseClone();
			if (c is Behaviour) ((Behaviour)c).awoken = ((Behaviour)c).started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (awoken && gameObject.activeInHierarchy) Engine.send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.start(this, (IEnumerator)Engine.send(this, methodName), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.name == methodName) c.done = true;
		}

		// Runs on scaled time, so it waits while the game is paused.
		public void Invoke(string methodName, float time)
		{
			StartCoroutine(invoke(methodName, time));
		}

		IEnumerator invoke(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.send(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform up;

		// Keeps the local position, not the world one.
		public Transform parent
		{
			get { return up; }
			set
			{
				if ((object)up != null) up.children.Remove(this);
				up = value;
				if ((object)value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : up.rotation.inverse * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : up.rotation.inverse * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public void Translate(float x, float y, float z)
		{
			position += rotation * new Vector3(x, y, z);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
