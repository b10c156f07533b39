// Stand-in for the cloud key-value store, doing its work over a file shared by every writer: the
// file named by the CLOUD_STORE setting (environment), else CloudStore.txt in the folder the
// program runs in. Save writes this device's changes and marks only those as known; synchronize
// reads the others' changes and reports their keys. Not the service.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class iCloudPrefsWrapper
{
	public static class AndroidCloudSlot
	{
		public static event System.Action<ArrayList> keyValueStoreDidChangeEvent;

		internal static void Raise(ArrayList keys)
		{
			if (keyValueStoreDidChangeEvent != null)
				keyValueStoreDidChangeEvent(keys);
		}
	}

	public static string FilePath = System.Environment.GetEnvironmentVariable("CLOUD_STORE") ?? "CloudStore.txt";
	public static bool iCloudAvailable;

	public static bool CloudEnabled
	{
		get { return PlayerPrefs.GetInt("CloudEnabled", 0) == 1; }
		set { PlayerPrefs.SetInt("CloudEnabled", value ? 1 : 0); }
	}

	public static void Init()
	{
		s_vStored = Read();
		s_vValues = new Dictionary<string, string>(s_vStored);
		s_vDirty.Clear();
		iCloudAvailable = true;
	}

	public static void Save()
	{
		Dictionary<string, string> file = Read();
		foreach (string key in s_vDirty)
		{
			if (s_vValues.ContainsKey(key))
				file[key] = s_vStored[key] = s_vValues[key];
			else
			{
				file.Remove(key);
				s_vStored.Remove(key);
			}
		}
		File.WriteAllLines(FilePath, file.Select(kv => kv.Key + "=" + kv.Value));
		s_vDirty.Clear();
	}

	// Takes what other writers changed since this device last read the file, then writes this
	// device's own changes.
	public static void synchronize()
	{
		Dictionary<string, string> file = Read();
		var changed = new ArrayList();
		foreach (string key in file.Keys.Union(s_vStored.Keys).ToList())
		{
			string theirs, known;
			file.TryGetValue(key, out theirs);
			s_vStored.TryGetValue(key, out known);
			if (theirs == known)
				continue;
			changed.Add(key);
			s_vDirty.Remove(key);
			if (theirs == null)
				s_vValues.Remove(key);
			else
				s_vValues[key] = theirs;
		}
		s_vStored = file;
		Save();
		if (changed.Count > 0)
			AndroidCloudSlot.Raise(changed);
	}

	public static void setInt(string key, int value)
	{
		Set(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int getInt(string key, int defaultValue)
	{
		return hasKey(key) ? int.Parse(s_vValues[key], CultureInfo.InvariantCulture) : defaultValue;
	}

	public static void setFloat(string key, float value)
	{
		Set(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static float getFloat(string key, float defaultValue)
	{
		return hasKey(key) ? float.Parse(s_vValues[key], CultureInfo.InvariantCulture) : defaultValue;
	}

	public static bool hasKey(string key)
	{
		return s_vValues.ContainsKey(key);
	}

	public static void removeObjectForKey(string key)
	{
		s_vValues.Remove(key);
		s_vDirty.Add(key);
	}

	static void Set(string key, string value)
	{
		s_vValues[key] = value;
		s_vDirty.Add(key);
	}

	static Dictionary<string, string> Read()
	{
		var values = new Dictionary<string, string>();
		if (File.Exists(FilePath))
			foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
				values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		return values;
	}

	static Dictionary<string, string> s_vValues = new Dictionary<string, string>();
	static Dictionary<string, string> s_vStored = new Dictionary<string, string>();
	static HashSet<string> s_vDirty = new HashSet<string>();
}
