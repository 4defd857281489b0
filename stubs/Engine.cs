// Stands in for Unity: its objects and components, and the frame loop that the engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static Object FindObjectOfType(Type type) =>
			Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Only the flag changes; OnEnable and OnDisable are not called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.behaviours.Add(behaviour);
				behaviour.Call("Awake");
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);

		/// <summary>
		/// A message with no receiver is ignored silently, whereas Unity's default requires a
		/// receiver and logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var behaviour in GetComponents<MonoBehaviour>())
				behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Calls a method of the behaviour by name, private ones too, as Unity's messages do.
		internal object Call(string methodName, params object[] args)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
		}

		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>
	/// The frame loop: Start once before the first Update, Update, coroutines, OnGUI, then a pending
	/// scene load. The host registers the build's scenes and runs the frames.
	/// </summary>
	public static class Engine
	{
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static object pending;
		internal static KeyCode? held, up;
		static double time;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resume;
		}

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>
		/// Runs only Start, Update, coroutines and OnGUI, once each. Unity also runs FixedUpdate
		/// and LateUpdate and may call OnGUI several times in a frame.
		/// </summary>
		public static void Frame()
		{
			time += Time.deltaTime;
			foreach (var m in behaviours.ToList())
				if (Runs(m) && !m.started)
				{
					m.started = true;
					m.Call("Start");
				}
			foreach (var m in behaviours.ToList())
				if (Runs(m) && m.started)
					m.Call("Update");
			foreach (var r in routines.ToList())
				if (!r.owner.gameObject.activeSelf)
					routines.Remove(r);
				else if (time + 1e-4 >= r.resume)
					Step(r);
			GUI.draws.Clear();
			foreach (var m in behaviours.ToList())
				if (Runs(m) && m.started)
					m.Call("OnGUI");
			if (pending != null)
				Load();
		}

		// A frame with the key held, then one in which it is released.
		public static void Key(KeyCode key)
		{
			held = key;
			Frame();
			held = null;
			up = key;
			Frame();
			up = null;
		}

		static bool Runs(MonoBehaviour m) => m.enabled && m.gameObject.activeSelf;

		internal static void Run(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine r)
		{
			if (!r.steps.MoveNext())
				routines.Remove(r);
			else
				r.resume = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
		}

		static void Load()
		{
			int index = pending is int i ? i : scenes.FindIndex(s => s.name == (string)pending);
			pending = null;
			// Destroyed behaviours get no OnDestroy call, unlike Unity.
			foreach (var g in objects.Where(g => !g.kept).ToList())
			{
				objects.Remove(g);
				g.destroyed = true;
				foreach (var c in g.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour m)
						behaviours.Remove(m);
				}
			}
			routines.RemoveAll(r => r.owner.destroyed);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			scenes[index].build();
		}

		// A clean engine, as a new run of the player has.
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			scenes.Clear();
			pending = held = up = null;
			time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Cursor.visible = true;
			PlayerPrefs.values.Clear();
			Application.quitRequested = false;
			Application.openedURLs.Clear();
			GUI.draws.Clear();
			GUI.matrix = new Matrix4x4();
			allAds.shown.Clear();
			GameDataExample.IsBoostPurchased = false;
			MadLevelManager.MadLevel.arguments = "";
			MadLevelManager.MadLevel.currentLevelName = MadLevelManager.MadLevel.currentGroupName = null;
			MadLevelManager.MadLevelProfile.completed.Clear();
		}
	}
}
