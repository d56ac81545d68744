// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform:
// the scene's objects, their components and hierarchy, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		[NonSerialized] internal bool destroyed;

		static bool Dead(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = Engine.Clone(original as GameObject ?? (original as Component).gameObject);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.AwakeNow(clone);
			// For a Component original this gives null, since the clone is a GameObject; Unity
			// returns the matching component on the copy.
			return clone as T;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			Transform t = (original as GameObject ?? (original as Component).gameObject).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		[NonSerialized] internal bool activeSelf = true, template;
		[NonSerialized] internal List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject(string name, Transform parent) : this(name) => transform.SetParent(parent, false);

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		// host: adds a component, as the editor does; its fields are set before the scene awakes
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			if (c is Transform) return transform;
			Attach(c);
			return c;
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is sent, and a newly active object awakes
		/// at the next engine step, not inside SetActive as in Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && !o.template && o.activeInHierarchy);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		/// <summary>
		/// The name is copied once, so renaming the GameObject later leaves this component's name
		/// behind, unlike Unity.
		/// </summary>
		public GameObject gameObject { get => owner; internal set { owner = value; name = value.name; } }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			void Collect(Transform t)
			{
				// Inactive children are searched too, while Unity's GetComponentsInChildren(Type)
				// skips them by default.
				found.AddRange(t.gameObject.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
				foreach (Transform child in t.children) Collect(child);
			}
			Collect(transform);
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public static void print(object message) => Console.WriteLine(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time));
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent { get => parentTransform; set => SetParent(value, true); }

		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			if (!worldPositionStays) return;
			position = p;
			rotation = r;
			Vector3 ps = value ? value.lossyScale : Vector3.one;
			localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
		}

		public Transform root => parent ? parent.root : this;

		public Vector3 lossyScale => parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale;

		public Vector3 position
		{
			get => parent ? parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = parent ? parent.InverseTransformPoint(value) : value;
		}

		public Quaternion rotation
		{
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parent ? parent.TransformPoint(v) : v;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent) p = parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		/// <summary>
		/// Matches a direct child's name only; Unity's Find also takes a path through
		/// grandchildren.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n && !c.destroyed);
		public Transform FindChild(string n) => Find(n);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
