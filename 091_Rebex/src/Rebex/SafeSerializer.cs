using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rebex
{
	/// <summary>
	/// An object whose state is kept by a <see cref="SafeSerializer"/>: FK stores the state into it
	/// (before serialization), XK restores the state from it (after deserialization).
	/// </summary>
	internal interface RA
	{
		void FK(SafeSerializer serializer);

		void XK(SafeSerializer serializer);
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
		private RA _owner;

		public SafeSerializer(RA owner)
		{
			_owner = owner;
		}

		/// <summary>Stores a value.</summary>
		public void N(string name, object value)
		{
			_values[name] = value;
		}

		/// <summary>Reads a stored value of the given type (null when absent).</summary>
		public object V(string name, Type type)
		{
			object value;
			if (!_values.TryGetValue(name, out value) || value == null)
				return null;
			if (!type.IsInstanceOfType(value))
				throw new SerializationException("Value '" + name + "' is not of type " + type.FullName + ".");
			return value;
		}

		/// <summary>After deserialization: gives the state back to the owner and serves it from now on.</summary>
		public SafeSerializer R(RA owner)
		{
			_owner = owner;
			owner.XK(this);
			_values.Clear();
			return this;
		}

		[OnSerializing]
		private void OnSerializing(StreamingContext context)
		{
			_values.Clear();
			_owner?.FK(this);
		}
	}
}
