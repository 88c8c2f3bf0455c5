// A plain stand-in for the Unity engine's scripting API, not Unity: only the members that src/,
// example/ and tests/ call, with no physics and no rendering. Host.cs is the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	internal bool destroyed;

	public virtual string name { get; set; }

	// A component lives as long as its object.
	public static implicit operator bool(Object obj) => (object)obj != null && !((obj as Component)?.gameObject ?? obj).destroyed;

	internal virtual Object Copy() => (Object)MemberwiseClone();

	/// <summary>
	/// Only GameObjects can be given; a component throws on the cast, unlike Unity, which removes
	/// just that component.
	/// </summary>
	public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);

	public static T FindObjectOfType<T>() where T : Object => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

	// Fields that referred inside the original refer to the clone's parts; lists are copied.
	public static T Instantiate<T>(T original) where T : Object
	{
		Dictionary<Object, Object> map = new();
		void Clone(GameObject g)
		{
			Host.objects.Add((GameObject)(map[g] = g.Copy()));
			foreach (Component c in g.components)
			{
				map[c] = c.Copy();
			}
			foreach (Transform t in g.transform.children)
			{
				Clone(t.gameObject);
			}
		}
		object Map(object value)
		{
			if (value is Object obj)
			{
				return map.GetValueOrDefault(obj, obj);
			}
			if (!(value is IList list) || value is Array)
			{
				return value;
			}
			IList copied = (IList)Activator.CreateInstance(list.GetType(), list);
			for (int i = 0; i < copied.Count; i++)
			{
				copied[i] = Map(copied[i]);
			}
			return copied;
		}
		GameObject root = original as GameObject ?? (original as Component).gameObject;
		Clone(root);
		foreach (Object obj in map.Values)
		{
			for (Type type = obj.GetType(); type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					field.SetValue(obj, Map(field.GetValue(obj)));
				}
			}
		}
		// The clone keeps the original's name, unlike Unity, which adds "(Clone)".
		GameObject clone = (GameObject)map[root];
		clone.transform.parent = null;
		if (!Host.building)
		{
			Host.Wake(clone);
		}
		return (T)map[original];
	}
}

public class GameObject : Object
{
	internal List<Component> components = new();

	public string tag = "Untagged";

	public Transform transform { get; private set; }

	public bool activeSelf { get; private set; } = true;

	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public GameObject(string name)
	{
		this.name = name;
		Host.objects.Add(this);
		AddComponent<Transform>();
	}

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T();
		component.gameObject = this;
		if (component is Transform t)
		{
			// A RectTransform takes the plain Transform's place, as on a UI object.
			components.Remove(transform);
			transform = t;
		}
		components.Add(component);
		if (!Host.building)
		{
			Host.Wake(component);
		}
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	/// <summary>
	/// Inactive children are included, unlike Unity's default, which skips them.
	/// </summary>
	public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

	/// <summary>
	/// No OnDisable is sent when an object is deactivated, unlike Unity.
	/// </summary>
	public void SetActive(bool value)
	{
		bool was = activeInHierarchy;
		activeSelf = value;
		if (!was && activeInHierarchy && !Host.building)
		{
			Host.Wake(this);
		}
	}

	/// <summary>
	/// A message that no script takes is ignored, unlike Unity's default, which logs an error.
	/// </summary>
	public void SendMessage(string methodName) => Host.Send(this, methodName);

	public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

	public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }

	public Transform transform => gameObject.transform;

	public string tag => gameObject.tag;

	public override string name { get => gameObject.name; set => gameObject.name = value; }

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
	/// <summary>
	/// A plain field: setting it sends no OnEnable or OnDisable, unlike Unity.
	/// </summary>
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
}

// The angles are not composed with the parent's, and scale is only kept.
public class Transform : Component
{
	private Transform parentTransform;

	internal List<Transform> children = new();

	public Vector3 localPosition;

	public Vector3 localEulerAngles;

	public Vector3 localScale = new Vector3(1f, 1f, 1f);

	public Transform parent
	{
		get => parentTransform;
		set
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = world;
		}
	}

	public Vector3 position
	{
		// Position adds only the parent's position, ignoring its rotation and scale, unlike Unity.
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }

	public Quaternion rotation { get => new Quaternion { eulerAngles = localEulerAngles }; set => localEulerAngles = value.eulerAngles; }

	public Vector3 forward
	{
		get
		{
			float x = localEulerAngles.x * MathF.PI / 180f;
			float y = localEulerAngles.y * MathF.PI / 180f;
			return new Vector3(MathF.Sin(y) * MathF.Cos(x), 0f - MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
		}
	}

	public void SetParent(Transform p) => parent = p;

	/// <summary>
	/// Adds the angles to the Euler values instead of composing rotations as Unity does.
	/// </summary>
	public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
}

public class RectTransform : Transform
{
	public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
}

public struct Vector2
{
	public float x, y;

	public Vector2(float x, float y) => (this.x, this.y) = (x, y);

	public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

	public static Vector3 zero => default;

	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

	/// <summary>
	/// A zero vector gives NaN here, unlike Unity, which returns zero for a tiny magnitude.
	/// </summary>
	public Vector3 normalized => this * (1f / magnitude);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

	public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion
{
	public Vector3 eulerAngles;
}

public struct Color
{
	public float r, g, b, a;

	public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

	public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
}

public static class Mathf
{
	public static float Abs(float f) => Math.Abs(f);

	public static float Min(float a, float b) => Math.Min(a, b);

	public static float Lerp(float a, float b, float t) => a + (b - a) * t;

	public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;

	// A critically damped spring that takes about smoothTime and does not overshoot.
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
	{
		float omega = 2f / Math.Max(0.0001f, smoothTime);
		float x = omega * Time.deltaTime;
		float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = current - target;
		float temp = (currentVelocity + omega * change) * Time.deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * exp;
		float output = target + (change + temp) * exp;
		if (target - current > 0f == output > target)
		{
			output = target;
			currentVelocity = 0f;
		}
		return output;
	}
}

public static class Time
{
	/// <summary>
	/// A fixed 0.02 every frame, unlike Unity's measured frame time.
	/// </summary>
	public static float deltaTime => 0.02f;

	public static float fixedDeltaTime => 0.02f;

	public static float unscaledDeltaTime => deltaTime;

	/// <summary>
	/// Simulated time from Host, not wall-clock time as in Unity.
	/// </summary>
	public static float realtimeSinceStartup => (float)Host.time;
}

public enum KeyCode
{
	U = 117
}

public static class Input
{
	internal static bool button;

	internal static KeyCode? key;

	public static Vector3 mousePosition { get; internal set; }

	/// <summary>
	/// The button index is ignored: every button reads the one flag.
	/// </summary>
	public static bool GetMouseButton(int button) => Input.button;

	public static bool GetKeyDown(KeyCode key) => Input.key == key;
}

public static class Screen
{
	/// <summary>
	/// Fixed at 800 pixels, unlike Unity's real screen width.
	/// </summary>
	public static int width => 800;
}

public static class Random
{
	private static System.Random random = new System.Random();

	public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

	/// <summary>
	/// Never returns the maximum, unlike Unity's float Range, which includes it.
	/// </summary>
	public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

// "key<TAB>value" lines in PlayerPrefs.txt, written at each change.
public static class PlayerPrefs
{
	private static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

	private static Dictionary<string, string> prefs;

	private static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

	public static string GetString(string key, string defaultValue) => Prefs.GetValueOrDefault(key, defaultValue);

	public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

	public static void SetString(string key, string value)
	{
		Prefs[key] = value;
		Save();
	}

	public static void SetInt(string key, int value) => SetString(key, value.ToString());

	public static void DeleteAll()
	{
		Prefs.Clear();
		Save();
	}

	private static void Save()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
	}
}

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);

	public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class Application
{
	public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "persistent");

	/// <summary>
	/// Prints the link instead of opening it.
	/// </summary>
	public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
}

public class Animator : Behaviour
{
	public float speed = 1f;

	private HashSet<string> triggers = new();

	/// <summary>
	/// Triggers and bools share one set, and triggers are never reset, unlike Unity's Animator.
	/// </summary>
	public void SetTrigger(string name) => triggers.Add(name);

	public bool GetBool(string name) => triggers.Contains(name);
}

public class AnimationState : Object
{
	public bool enabled;

	public float speed = 1f;

	public float time;

	public float length;
}

// Play only enables the state: its speed and time tell which way it would run.
public class Animation : Behaviour, IEnumerable
{
	private List<AnimationState> states = new();

	public AnimationState this[string name] => states.Find(s => s.name == name);

	public void AddClip(string name, float length) => states.Add(new AnimationState { name = name, length = length });

	public void Play(string animation) => this[animation].enabled = true;

	public IEnumerator GetEnumerator() => states.GetEnumerator();

	internal override Object Copy()
	{
		Animation copy = (Animation)base.Copy();
		copy.states = states.Select(s => (AnimationState)s.Copy()).ToList();
		return copy;
	}
}

public class MeshRenderer : Behaviour
{
	public Material sharedMaterial;

	// The renderer's own copy, made on first use, also in a clone.
	public Material material => sharedMaterial.owner == this ? sharedMaterial : (sharedMaterial = sharedMaterial.CopyFor(this));
}

public class Material : Object
{
	internal MeshRenderer owner;

	public Texture mainTexture;

	public Color color = new Color(1f, 1f, 1f);

	private Dictionary<string, Vector2> offsets = new();

	public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

	public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);

	internal Material CopyFor(MeshRenderer renderer)
	{
		Material copy = (Material)MemberwiseClone();
		copy.owner = renderer;
		copy.offsets = new Dictionary<string, Vector2>(offsets);
		return copy;
	}
}

public class Texture : Object { }

public class Sprite : Object { }

public class TextAsset : Object
{
	public string text { get; }

	public TextAsset(string text) => this.text = text;
}

public class TextMesh : Component
{
	public string text;
}

public class Collision
{
	public GameObject gameObject { get; internal set; }

	public Transform transform => gameObject.transform;
}

public class WaitForSeconds
{
	internal float seconds;

	public WaitForSeconds(float seconds) => this.seconds = seconds;
}
