/*
 * Reads and writes the saved level, lives and last heart-action time in PlayerPrefs, defaulting to
 * level 1 and the maximum lives; a missing timestamp is set to now and saved on its first read.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class StorageManager
{
	// A form that a person can read and edit in the PlayerPrefs file.
	private const string stampFormat = "yyyy-MM-dd HH:mm:ss";

	public static int Level => PlayerPrefs.GetInt("level", 1);

	public static int Lives
	{
		get
		{
			return PlayerPrefs.GetInt("lives", Globals.maximumLives);
		}
		set
		{
			PlayerPrefs.SetInt("lives", value);
		}
	}

	public static DateTime LastHearthActionStamp
	{
		get
		{
			string stamp = PlayerPrefs.GetString("lastHearthAction", string.Empty);
			if (stamp.Length == 0)
			{
				LastHearthActionStamp = DateTime.Now;
				return LastHearthActionStamp;
			}
			// ParseExact throws FormatException if the stored text does not match stampFormat.
			return DateTime.ParseExact(stamp, stampFormat, CultureInfo.InvariantCulture);
		}
		set
		{
			PlayerPrefs.SetString("lastHearthAction", value.ToString(stampFormat, CultureInfo.InvariantCulture));
		}
	}
}
