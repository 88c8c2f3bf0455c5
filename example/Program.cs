// The start: registers the scenes, loads one (menu unless another is named) and plays the
// commands typed on standard input, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Each command gets the split line with the command word at index 0. A missing argument throws
// IndexOutOfRangeException, which the loop below catches.
Dictionary<string, Action<string[]>> commands = new Dictionary<string, Action<string[]>>
{
	["load"] = word => Host.Load(word[1]),
	["tap"] = word => Host.Press(Find(word[1]), word.Length > 2 ? float.Parse(word[2]) : 0f),
	["drag"] = word => Host.Press(null, float.Parse(word[1])),
	["key"] = word => Host.Key(Enum.Parse<KeyCode>(word[1])),
	["wait"] = word => Host.Wait(float.Parse(word[1])),
	["send"] = word => Find(word[1]).SendMessage(word[2]),
	["hit"] = word => Host.Hit(Find(word[1]), Find(word[2])),
	["show"] = word => Show(Find(word[1]))
};
Scenes.Register();
Host.Load(args.Length > 0 ? args[0] : "menu");
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		if (word.Length > 0)
		{
			// An unknown word prints a notice instead of throwing.
			commands.GetValueOrDefault(word[0], _ => Console.WriteLine("no command " + word[0]))(word);
		}
	}
	catch (Exception e)
	{
		// A bad number, a missing object or a failing command prints its message, and reading goes
		// on.
		Console.WriteLine(e.Message);
	}
}

static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

static void Show(GameObject g)
{
	Console.WriteLine($"{g.name}: position {g.transform.position} angles {g.transform.eulerAngles} tag {g.tag} active {g.activeSelf}");
	// Lists the components of the object and of all its descendants, skipping types that have no
	// line below.
	foreach (Component c in g.GetComponentsInChildren<Component>())
	{
		string part = c switch
		{
			TextMesh t => $"text \"{t.text}\"",
			Text t => $"text \"{t.text}\" alpha {t.color.a:0.00}",
			Image i => "sprite " + i.sprite?.name,
			MeshRenderer r => $"texture {r.sharedMaterial.mainTexture?.name} colour {r.sharedMaterial.color} offset {r.sharedMaterial.GetTextureOffset("_DecalTex").y:0.00}",
			Animation a => string.Join(", ", a.Cast<AnimationState>().Select(s => $"{s.name} played {s.enabled} speed {s.speed} time {s.time} length {s.length}")),
			_ => null
		};
		if (part != null)
		{
			Console.WriteLine("  " + c.name + ": " + part);
		}
	}
}
