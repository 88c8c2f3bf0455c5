using System;
using System.Collections.Generic;
using UnityEngine;

public class UniMulti : MonoBehaviour
{
	// Tab separated: a header row "key" then one column per Locales name, then a row a key.
	public TextAsset table;

	private Dictionary<string, string> strings = new Dictionary<string, string>();

	private void Awake()
	{
		SetLanguage();
	}

	public void SetLanguage()
	{
		string[] rows = table.text.Replace("\r", string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries);
		int column = Array.IndexOf(rows[0].Split('\t'), PlayerPrefs.GetString("_lang", "en"));
		strings.Clear();
		for (int i = 1; i < rows.Length; i++)
		{
			string[] cells = rows[i].Split('\t');
			strings[cells[0]] = cells[column];
		}
	}

	public string getString(string key)
	{
		return strings.TryGetValue(key, out string value) ? value : key;
	}
}
