using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.CompilerServices;

public sealed class ConfigFile
{
	private string path;

	private List<string> lines;

	public List<CommonLogic.Objects.ClassessUtils.DoubleString> replacements;

	public ConfigFile(string filePath)
	{
		path = string.Empty;
		path = filePath;
		lines = new List<string>();
		replacements = new List<CommonLogic.Objects.ClassessUtils.DoubleString>();
		Load();
	}

	private void Load()
	{
		lines.Clear();
		lines.AddRange(File.ReadAllLines(path));
	}

	private void Save()
	{
		File.WriteAllLines(path, lines.ToArray());
	}

	/// <summary>
	/// Rewrites every line whose part before the first '=' contains key, and writes the file back
	/// only if some line changed.
	/// </summary>
	public void ApplyReplacements(string key)
	{
		bool changed = false;
		// On an empty file lastIndex is -1, so the loop body never runs and nothing is written.
		int lastIndex = checked(lines.Count - 1);
		for (int index = 0; index <= lastIndex; index = checked(index + 1))
		{
			// Split('=')[0] is the whole line when it has no '=', so such lines can still match
			// the key by their text.
			if (!lines[index].Split('=')[0].Contains(key))
			{
				continue;
			}
			// Only this one key tries the replacement list first; every other key goes straight to
			// the short form below.
			if (Operators.CompareString(key, StringTable.gw(201405661), false) == 0)
			{
				CommonLogic.Objects.ClassessUtils.DoubleString match = new CommonLogic.Objects.ClassessUtils.DoubleString();
				using (List<CommonLogic.Objects.ClassessUtils.DoubleString>.Enumerator enumerator = replacements.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						CommonLogic.Objects.ClassessUtils.DoubleString current = enumerator.Current;
						// A replacement matches when the value ends with its first part but is not
						// exactly equal to it once trimmed.
						if (lines[index].Split('=')[1].Replace(StringTable.gw(201404303), string.Empty).EndsWith(current.first) & (Operators.CompareString(lines[index].Split('=')[1].Replace(StringTable.gw(201404303), string.Empty).Trim(), current.first, false) != 0))
						{
							match = current;
							break;
						}
					}
				}
				// A default DoubleString here means no replacement matched, and the code falls
				// through to the short form below.
				if (Operators.CompareString(match.first, string.Empty, false) != 0)
				{
					// Split('=')[1] throws IndexOutOfRangeException when the matched line has no
					// '='.
					string value = lines[index].Split('=')[1].Trim().Trim('"');
					// When the separator is absent, LastIndexOf returns -1 and the +1 makes
					// Substring keep the whole value.
					string fileName = value.Substring(checked(value.LastIndexOf(StringTable.gw(201406448)) + 1));
					string newValue = match.second.Trim() + StringTable.gw(201406448) + fileName;
					lines[index] = lines[index].Split('=')[0] + StringTable.gw(201404295) + newValue + StringTable.gw(201404303);
					changed = true;
					// Each replacement is removed after its first use, so it applies to one line
					// at most.
					replacements.Remove(match);
					continue;
				}
			}
			// Any other matching line keeps only the part after the last separator.
			string currentValue = lines[index].Split('=')[1].Trim().Trim('"');
			string shortValue = currentValue.Substring(checked(currentValue.LastIndexOf(StringTable.gw(201406448)) + 1));
			if (Operators.CompareString(currentValue, shortValue, false) != 0)
			{
				lines[index] = lines[index].Split('=')[0] + StringTable.gw(201404295) + shortValue + StringTable.gw(201404303);
				changed = true;
			}
		}
		if (changed)
		{
			// The unchanged file is copied aside, overwriting any earlier copy, before Save
			// replaces it.
			File.Copy(path, path + StringTable.gw(201404312), true);
			Save();
		}
	}

	/// <summary>
	/// Returns the text between the first and last marker on the line after the first line that
	/// holds the search text.
	/// </summary>
	public string GetStoredValue()
	{
		int lastIndex = checked(lines.Count - 1);
		int index = 0;
		string result;
		while (true)
		{
			if (index <= lastIndex)
			{
				if (lines[index].Contains(StringTable.gw(201404332)))
				{
					// Throws when the matching line is the last one, or when the next line lacks
					// the marker.
					result = checked(lines[index + 1].Substring(lines[index + 1].IndexOf(StringTable.gw(201404303)) + 1, lines[index + 1].LastIndexOf(StringTable.gw(201404303)) - lines[index + 1].IndexOf(StringTable.gw(201404303)) - 1));
					break;
				}
				index = checked(index + 1);
				continue;
			}
			// Reached when no line holds the search text, including an empty file.
			throw new BackupException(7, StringTable.gw(201404337));
		}
		return result;
	}
}
