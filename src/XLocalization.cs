using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Texts by key from Localization.txt (key=text lines); an unknown key gives the key itself.
/// </summary>
public static class XLocalization
{
	static Dictionary<string, string> _texts;

	public static string Get (string key)
	{
		if (_texts == null)
		{
			_texts = new Dictionary<string, string> ();
			foreach (string line in File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Localization.txt")))
			{
				int split = line.IndexOf ('=');
				if (split > 0)
					_texts[line.Substring (0, split)] = line.Substring (split + 1);
			}
		}
		string text;
		return _texts.TryGetValue (key, out text) ? text : key;
	}
}
