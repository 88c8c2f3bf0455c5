// The host's part of the plain Unity stand-in, not Unity: scenes, frames, input and hits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	// A scene registered as "level_" serves every "level_N".
	public static readonly Dictionary<string, Action> scenes = new();

	internal static List<GameObject> objects = new();

	internal static List<GameObject> doomed = new();

	internal static bool building;

	internal static string scene = string.Empty;

	internal static string next;

	internal static double time;

	private static HashSet<MonoBehaviour> awoken = new();

	private static HashSet<MonoBehaviour> started = new();

	private static List<(MonoBehaviour owner, IEnumerator routine, double resume)> coroutines = new();

	// Destroys what is there, builds the scene, then wakes what was built.
	public static void Load(string name)
	{
		Action build = scenes.GetValueOrDefault(name) ?? scenes[name.TrimEnd("0123456789".ToCharArray())];
		foreach (GameObject g in objects)
		{
			g.destroyed = true;
		}
		objects.Clear();
		doomed.Clear();
		coroutines.Clear();
		awoken.Clear();
		started.Clear();
		scene = name;
		Console.WriteLine("scene " + name);
		building = true;
		build();
		building = false;
		foreach (Component c in objects.ToArray().SelectMany(g => g.components.ToArray()))
		{
			Wake(c);
		}
	}

	// deltaTime is fixedDeltaTime, so one fixed step falls due a frame; then Update, coroutines,
	// destroys and loads.
	public static void Step()
	{
		Broadcast("FixedUpdate");
		time += Time.deltaTime;
		Broadcast("Update");
		foreach ((MonoBehaviour owner, IEnumerator routine, double resume) c in coroutines.ToArray())
		{
			bool live = c.owner && c.owner.gameObject.activeInHierarchy;
			if (!live || time >= c.resume)
			{
				coroutines.Remove(c);
				if (live)
				{
					Run(c.owner, c.routine);
				}
			}
		}
		foreach (GameObject g in doomed)
		{
			g.transform.parent?.children.Remove(g.transform);
			Kill(g);
		}
		doomed.Clear();
		if (next != null)
		{
			string name = next;
			next = null;
			Load(name);
		}
	}

	public static void Wait(float seconds)
	{
		for (float t = 0f; t < seconds - 1e-4f; t += Time.deltaTime)
		{
			Step();
		}
	}

	// The button held while the mouse moves dx over ten frames, on the target if one is given.
	public static void Press(GameObject target, float dx)
	{
		Input.button = true;
		if (target)
		{
			// OnMouseDown goes to every script on the target with no collider or pointer test,
			// unlike Unity, which needs a collider under the mouse.
			Send(target, "OnMouseDown");
		}
		for (int i = 0; i < 10; i++)
		{
			Input.mousePosition += new Vector3(dx / 10f, 0f, 0f);
			Step();
		}
		if (target)
		{
			Send(target, "OnMouseUp");
		}
		Input.button = false;
		Step();
	}

	// The key is down for one frame.
	public static void Key(KeyCode key)
	{
		Input.key = key;
		Step();
		Input.key = null;
	}

	/// <summary>
	/// Only the target gets OnCollisionEnter, with no physics, unlike Unity, which tells both
	/// colliding objects.
	/// </summary>
	public static void Hit(GameObject target, GameObject other) => Send(target, "OnCollisionEnter", new Collision { gameObject = other });

	internal static void Send(GameObject target, string method, params object[] args)
	{
		foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToArray())
		{
			Call(m, method, args);
		}
	}

	internal static void Wake(GameObject g)
	{
		foreach (Component c in g.components.ToArray())
		{
			Wake(c);
		}
		foreach (Transform t in g.transform.children.ToArray())
		{
			Wake(t.gameObject);
		}
	}

	internal static void Wake(Component c)
	{
		if (c is MonoBehaviour m && m.gameObject.activeInHierarchy)
		{
			if (awoken.Add(m))
			{
				Call(m, "Awake");
			}
			if (m.enabled)
			{
				Call(m, "OnEnable");
			}
		}
	}

	internal static void Run(MonoBehaviour owner, IEnumerator routine)
	{
		if (routine.MoveNext())
		{
			coroutines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds - 1e-4 : Time.deltaTime / 2f)));
		}
	}

	private static void Broadcast(string method)
	{
		foreach (MonoBehaviour m in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && awoken.Contains(m)).ToArray())
		{
			if (started.Add(m))
			{
				Call(m, "Start");
			}
			Call(m, method);
		}
	}

	private static void Call(MonoBehaviour m, string method, params object[] args) => m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);

	private static void Kill(GameObject g)
	{
		g.destroyed = true;
		objects.Remove(g);
		foreach (Transform t in g.transform.children)
		{
			Kill(t.gameObject);
		}
	}
}
