using System.Collections.Generic;


namespace Rebex.OutlookMessages
{
	/// <summary>
	/// Represents MIME Content-Type
	/// (something like text/plain; charset=iso-8859-1).
	/// </summary>
	internal class ContentTypeValue
	{
		/// <summary>
		/// Stays null when the constructor gets null, so the indexer then returns null for every
		/// key.
		/// </summary>
		Dictionary<string, string> map;
		string str;
		/// <summary>
		/// Read cursor into str; GetAttribute advances it past each delimiter it consumes.
		/// </summary>
		int index = 0;



		/// <summary>
		/// Indexer, gets attribute value.
		/// </summary>
		/// <param name="key">Attribute name</param>
		/// <returns>Attribute value or null</returns>
		public string this[string key]
		{
			get
			{
				string value;

				if (map == null)
					return null;

				// Lookup uses the default comparer, so attribute names are case-sensitive.
				if (map.TryGetValue(key, out value))
					return value;
				else
					return null;
			}
		}

		/// <summary>
		/// Initializes a new instance of class <see cref="ContentTypeValue"/>.
		/// </summary>
		/// <param name="str">String containing Content-Type value in MIME format.</param>
		public ContentTypeValue(string str)
		{
			if (str == null)
				return;

			this.str = str.Trim();

			map = new Dictionary<string, string>();
			// For "text/plain; charset=\"iso-8859-1\"" this stores "text/plain" under media-type,
			// then the loop stores charset as iso-8859-1.
			map.Add("media-type", GetAttribute(';'));

			while (index < this.str.Length)
			{
				string key = GetAttribute('=');
				string value = GetAttribute(';');

				// Dictionary.Add throws on a repeated attribute name, or on an attribute named
				// media-type.
				map.Add(key, value);
			}
		}

		/// <summary>
		/// Gets the trimmed text up to the given char or to the end of the string.
		/// </summary>
		string GetAttribute(char c)
		{
			int found = str.IndexOf(c, index);
			string result;

			if (found < 0)
			{
				result = str.Substring(index);
				index = str.Length;
			}
			else
			{
				result = str.Substring(index, found - index);
				index = found + 1;
			}

			// One layer of quotes is stripped, and the surrounding whitespace is removed on both
			// sides.
			return result.Trim().Trim('"', '\'').Trim();
		}
	}
}
