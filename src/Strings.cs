using System;
using UnityEngine;

/// <summary>
/// Translations from the Strings table in Resources: a first line of language names, then a line a
/// text, its columns tab-separated, the English text first.
/// </summary>
public static class Strings {
	static string[][] table;

	static string[][] Table {
		get {
			if (table == null) {
				string text = ((TextAsset) Resources.Load("Strings", typeof(TextAsset))).text;
				table = Array.ConvertAll(text.Replace("\r", "").Split('\n'), line => line.Split('\t'));
			}
			return table;
		}
	}

	/// <summary>
	/// The system's language when the table has it, else English.
	/// </summary>
	public static SystemLanguage GetSystemLanguage() {
		SystemLanguage language = Application.systemLanguage;
		return Array.IndexOf(Table[0], language.ToString()) > 0 ? language : SystemLanguage.English;
	}

	public static string Get(string text) {
		int column = Array.IndexOf(Table[0], GetSystemLanguage().ToString());
		foreach (string[] row in Table) {
			if (row[0] == text && column < row.Length && row[column] != "") return row[column];
		}
		return text;
	}

	/// <summary>
	/// The language's font: a blank placeholder, as no font art is here.
	/// </summary>
	public static TextAsset GetFont() {
		return new TextAsset { name = GetSystemLanguage() + " font" };
	}

	public static Material GetFontMaterial() {
		return new Material { name = GetSystemLanguage() + " font" };
	}
}
