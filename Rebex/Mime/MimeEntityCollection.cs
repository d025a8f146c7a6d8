using System;
using System.Collections;
using System.Collections.Generic;

namespace Rebex.Mime
{
	/// <summary>
	/// The parts of a multipart entity; adding a part makes the entity its parent.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class MimeEntityCollection : IEnumerable<MimeEntity>
	{
		private readonly MimeEntity _owner;
		private readonly List<MimeEntity> _list = new List<MimeEntity>();

		internal MimeEntityCollection(MimeEntity owner)
		{
			_owner = owner;
		}

		public int Count => _list.Count;

		public MimeEntity this[int index] => _list[index];

		public int Add(MimeEntity entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));
			_owner.CheckWritable();
			entity.Parent = _owner;
			return _list.IndexOf(entity);
		}

		public void Remove(MimeEntity entity)
		{
			if (entity != null && entity.Parent == _owner) entity.Parent = null;
		}

		public void RemoveAt(int index) => Remove(_list[index]);

		public void Clear()
		{
			_owner.CheckWritable();
			ClearCore();
		}

		public bool Contains(MimeEntity entity) => _list.Contains(entity);

		internal void AddCore(MimeEntity entity) => _list.Add(entity);

		internal void RemoveCore(MimeEntity entity) => _list.Remove(entity);

		internal void ClearCore()
		{
			foreach (var e in _list.ToArray()) e.Parent = null;
		}

		public IEnumerator<MimeEntity> GetEnumerator() => _list.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();
	}
}
