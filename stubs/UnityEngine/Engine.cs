// Stand-in for Unity's player loop: runs the scene's scripts step by step, with Time, Input, Screen,
// PlayerPrefs and SceneManager. The host (the example, the tests) builds scenes and drives the steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static int frame;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal record Pending(MonoBehaviour owner, string method, float due);

		// host: the number of exceptions that scripts have thrown and the console has printed
		public static int exceptions;

		// host: keeps a GameObject and its children as a prefab template: no engine calls, not found, not hit
		public static GameObject Prefab(GameObject go)
		{
			go.template = true;
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}

		// host: the scene is built: Awake on every active object
		public static void AwakeScene()
		{
			foreach (GameObject go in Live()) Awake(go);
		}

		// host: runs steps for the given game time
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.fixedDeltaTime); n > 0; n--) Step();
		}

		// host: one step of the loop
		public static void Step()
		{
			frame++;
			foreach (GameObject go in Live()) Awake(go);
			foreach (MonoBehaviour b in Live().SelectMany(Behaviours).Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				if (Send(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
			}
			Broadcast("FixedUpdate");
			Physics.Simulate();
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!Running(c.owner)) coroutines.Remove(c);
				else if (Time.time >= c.resumeAt - 1e-4f && !Advance(c)) coroutines.Remove(c);
			}
			foreach (Pending p in invokes.ToList())
			{
				if (p.owner.destroyed) invokes.Remove(p);
				else if (Time.time >= p.due - 1e-4f)
				{
					invokes.Remove(p);
					Send(p.owner, p.method);
				}
			}
			Broadcast("LateUpdate");
			foreach (Camera camera in Live().Select(o => o.GetComponent<Camera>()).Where(c => c && c.enabled).ToList())
			{
				SendAll(camera.gameObject, "OnPreRender");
				SendAll(camera.gameObject, "OnPostRender");
			}
			foreach (Object o in pendingDestroy.ToList()) Remove(o);
			pendingDestroy.Clear();
		}

		// host: the active objects of the scene
		public static List<GameObject> Live() => objects.Where(o => !o.template && o.activeInHierarchy).ToList();

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();

		static bool Running(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

		static void Awake(GameObject go)
		{
			foreach (MonoBehaviour b in Behaviours(go).Where(b => !b.awoken))
			{
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		internal static void AwakeNow(GameObject clone)
		{
			if (!clone.activeInHierarchy) return;
			Awake(clone);
			foreach (Transform child in clone.transform) AwakeNow(child.gameObject);
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in Live())
				foreach (MonoBehaviour b in Behaviours(go))
					if (b.enabled && b.started && Running(b)) Send(b, message);
		}

		// sends a message to every enabled script of an active object
		internal static void SendAll(GameObject go, string message, params object[] args)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour b in Behaviours(go))
				if (b.enabled && Running(b)) Send(b, message, args);
		}

		// calls a script's method by name, public or not; an exception is printed and the loop goes on
		static object Send(MonoBehaviour b, string name, params object[] args)
		{
			var key = (b.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = key.Item1; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			try { return method?.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Report(Exception e)
		{
			exceptions++;
			Console.Error.WriteLine(e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (Advance(c)) coroutines.Add(c);
			return c;
		}

		// runs a coroutine to its next yield; false once it has ended
		static bool Advance(Coroutine c)
		{
			try { if (!c.routine.MoveNext()) return false; }
			catch (Exception e) { Report(e); return false; }
			c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time + Time.fixedDeltaTime;
			return true;
		}

		static void Remove(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) Remove(child.gameObject);
				go.transform.parent?.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		// clears the scene for SceneManager.LoadScene
		internal static void Clear()
		{
			foreach (GameObject go in objects.ToList()) Remove(go);
			pendingDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
		}

		// Instantiate's copy of a hierarchy: serialized fields copied, references into the original pointing into the copy
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject Copy(GameObject src, Transform parent)
			{
				var go = new GameObject(parent ? src.name : src.name + "(Clone)", parent) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
				map[src] = go;
				foreach (Component c in src.components) map[c] = go.AddComponent(c.GetType());
				foreach (Transform child in src.transform) Copy(child.gameObject, go.transform);
				return go;
			}
			GameObject clone = Copy(original, null);
			foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
			return clone;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || t.Assembly == typeof(Engine).Assembly) && !f.IsInitOnly)
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array a when !a.GetType().GetElementType().IsValueType:
					Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
					return copy;
			}
			Type type = value.GetType();
			if (!type.IsClass || !type.IsSerializable || type.Assembly == typeof(object).Assembly) return value;
			object instance = Activator.CreateInstance(type);
			CopyFields(value, instance, map);
			return instance;
		}
	}

	public static class Time
	{
		public static float fixedDeltaTime => 0.02f;
		public static float deltaTime => fixedDeltaTime;
		public static float time => Engine.frame * fixedDeltaTime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		class Button { public bool held; public int down = -1, up = -1; public float axis; }
		static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
		static Touch[] touchList = new Touch[0];
		static int touchFrame = -1;

		static Button Get(string name) => buttons.TryGetValue(name, out Button b) ? b : buttons[name] = new Button();

		// host: presses a button with its axis value, seen from the next step on
		public static void Press(string name, float axis)
		{
			Button b = Get(name);
			b.held = true;
			b.axis = axis;
			b.down = Engine.frame + 1;
		}

		// host: releases a button; its axis keeps its value through the release step
		public static void Release(string name)
		{
			Get(name).held = false;
			Get(name).up = Engine.frame + 1;
		}

		// host: a touch seen during the next step
		public static void Touch(TouchPhase phase, Vector2 position)
		{
			touchList = new[] { new Touch { phase = phase, position = position } };
			touchFrame = Engine.frame + 1;
		}

		public static bool GetButton(string name) => Get(name).held;
		public static bool GetButtonDown(string name) => Get(name).down == Engine.frame;
		public static bool GetButtonUp(string name) => Get(name).up == Engine.frame;
		public static float GetAxis(string name) => Get(name).held || Get(name).up == Engine.frame ? Get(name).axis : 0;
		public static Touch[] touches => touchFrame == Engine.frame ? touchList : new Touch[0];
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

		// host: how the scene of this build index is built
		public static void Register(int index, Action build) => scenes[index] = build;

		public static void LoadScene(int index)
		{
			Engine.Clear();
			scenes[index]();
			Engine.AwakeScene();
		}
	}
}
