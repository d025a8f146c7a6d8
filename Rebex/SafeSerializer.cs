using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rebex
{
	/// <summary>
	/// An object whose state is kept by a <see cref="SafeSerializer"/>: SaveState stores the state into it
	/// (before serialization), RestoreState restores the state from it (after deserialization).
	/// </summary>
	internal interface ISafeSerializable
	{
		void SaveState(SafeSerializer serializer);

		void RestoreState(SafeSerializer serializer);
	}

	/// <summary>
	/// Serialized stand-in for the non-serialized fields of its owner: a name/value table filled by
	/// the owner when the graph is serialized and given back to it after deserialization.
	/// </summary>
	[Serializable]
	internal sealed class SafeSerializer
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		[NonSerialized]
		private ISafeSerializable _owner;

		public SafeSerializer(ISafeSerializable owner)
		{
			_owner = owner;
		}

		/// <summary>Stores a value.</summary>
		public void SetValue(string name, object value)
		{
			_values[name] = value;
		}

		/// <summary>Reads a stored value of the given type (null when absent).</summary>
		public object GetValue(string name, Type type)
		{
			object value;
			if (!_values.TryGetValue(name, out value) || value == null)
				return null;
			if (!type.IsInstanceOfType(value))
				throw new SerializationException("Value '" + name + "' is not of type " + type.FullName + ".");
			return value;
		}

		/// <summary>After deserialization: gives the state back to the owner and serves it from now on.</summary>
		public SafeSerializer Restore(ISafeSerializable owner)
		{
			_owner = owner;
			owner.RestoreState(this);
			_values.Clear();
			return this;
		}

		[OnSerializing]
		private void OnSerializing(StreamingContext context)
		{
			_values.Clear();
			_owner?.SaveState(this);
		}
	}
}
