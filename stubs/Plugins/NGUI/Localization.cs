// Replacement for NGUI: Localization, reads the CSV "Localization" (KEY,<language>,...) through Resources.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	public delegate void OnLanguageChanged(string language);
	public static event OnLanguageChanged onLanguageChanged;

	static string[] mLanguages;
	static Dictionary<string, string[]> mDictionary;
	static string mLanguage;

	// Forgets everything loaded and the listeners; the data and the language are read again when next needed.
	public static void Reset()
	{
		mLanguages = null;
		mDictionary = null;
		mLanguage = null;
		onLanguageChanged = null;
	}

	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	public static string language
	{
		get
		{
			if (mLanguage == null)
			{
				Load();
				mLanguage = PlayerPrefs.GetString("Language", mLanguages.Length > 0 ? mLanguages[0] : "English");
			}
			return mLanguage;
		}
		set
		{
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			mDictionary = null;
			Load();
			foreach (Object o in Object.FindObjectsOfType(typeof(UILocalize))) ((UILocalize)o).OnLocalize();
			if (onLanguageChanged != null) onLanguageChanged(value);
		}
	}

	// The text of key in the current language; an unknown key (or an empty cell) gives the key itself.
	public static string Get(string key)
	{
		if (key == null) return null;
		int col = System.Array.IndexOf(knownLanguages, language);
		string[] row;
		if (col >= 0 && mDictionary.TryGetValue(key, out row) && col < row.Length && row[col].Length > 0) return row[col];
		return key;
	}

	static void Load()
	{
		if (mDictionary != null) return;
		mDictionary = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;
		List<List<string>> rows = ParseCsv(asset.text);
		if (rows.Count == 0) return;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int i = 1; i < rows.Count; ++i)
		{
			List<string> r = rows[i];
			if (r.Count < 1 || r[0].Length == 0) continue;
			mDictionary[r[0]] = r.GetRange(1, r.Count - 1).ToArray();
		}
	}

	// RFC 4180 style: fields separated by commas, rows by (CR)LF; quoted fields may hold commas, newlines and "".
	static List<List<string>> ParseCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		text = text.TrimStart('\uFEFF');
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); ++i; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
			else if (c == '\r') { }
			else if (c == '\n') { row.Add(field.ToString()); field.Length = 0; rows.Add(row); row = new List<string>(); }
			else field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
		return rows;
	}
}
