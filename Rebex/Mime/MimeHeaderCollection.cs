using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Rebex.Mime.Headers;

namespace Rebex.Mime
{
	/// <summary>
	/// The headers of a MIME entity, in their order.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeHeaderCollection : IEnumerable<MimeHeader>
	{
		private readonly List<MimeHeader> _list = new List<MimeHeader>();

		public int Count => _list.Count;

		public MimeHeader this[int index] => _list[index];

		/// <summary>The first header of the name, or null.</summary>
		public MimeHeader this[string name]
		{
			get
			{
				int i = IndexOf(name);
				return i < 0 ? null : _list[i];
			}
		}

		public int Add(MimeHeader header)
		{
			if (header == null) throw new ArgumentNullException(nameof(header));
			_list.Add(header);
			return _list.Count - 1;
		}

		public int Add(string name, string value) => Add(new MimeHeader(name, value));

		public int Add(string name, IHeader value) => Add(new MimeHeader(name, value));

		/// <summary>Replaces all headers of the name by one with the value (null: removes them).</summary>
		internal void Set(string name, IHeader value)
		{
			int i = IndexOf(name);
			Remove(name);
			if (value == null) return;
			var h = new MimeHeader(name, value);
			if (i < 0 || i > _list.Count) _list.Add(h);
			else _list.Insert(i, h);
		}

		/// <summary>Removes all headers of the name.</summary>
		public void Remove(string name)
		{
			_list.RemoveAll(h => h.Is(name));
		}

		public void RemoveAt(int index) => _list.RemoveAt(index);

		public void Clear() => _list.Clear();

		public bool Contains(string name) => IndexOf(name) >= 0;

		public int IndexOf(string name)
		{
			for (int i = 0; i < _list.Count; i++)
				if (_list[i].Is(name)) return i;
			return -1;
		}

		/// <summary>The raw (unfolded) value of the first header of the name, or null.</summary>
		public string GetRaw(string name)
		{
			MimeHeader h = this[name];
			return h?.Raw;
		}

		internal MimeHeaderCollection Clone()
		{
			var c = new MimeHeaderCollection();
			foreach (var h in _list) c._list.Add(h.Clone());
			return c;
		}

		internal void Encode(TextWriter writer, Encoding charset)
		{
			// An address list that was only read (and so created empty) is not written.
			foreach (var h in _list)
				if (!(h.Value is HeaderValueCollection list && list.Count == 0))
					h.Encode(writer, charset);
		}

		public IEnumerator<MimeHeader> GetEnumerator() => _list.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();
	}
}
