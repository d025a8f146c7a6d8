using System;

namespace Rebex
{
	/// <summary>
	/// Severity of a log message; a writer records messages at its level and above.
	/// </summary>
	public enum LogLevel
	{
		Verbose = 0,
		Debug = 10,
		Info = 20,
		Information = Info,
		Error = 40,
		Off = 100,
	}

	/// <summary>
	/// Receives log messages from the components.
	/// </summary>
	public interface ILogWriter
	{
		LogLevel Level { get; set; }

		void Write(LogLevel level, Type objectType, int objectId, string area, string message);

		void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length);
	}

	/// <summary>
	/// Passes messages of an inner object to the log writer of its owner, reported as the owner
	/// (type and instance id); a prefix, if given, is put before each message.
	/// </summary>
	internal class NestedLogWriter : ILogWriter
	{
		private readonly ILogWriter _inner;
		private readonly Type _ownerType;
		private readonly int _ownerId;
		private readonly string _prefix;

		public NestedLogWriter(ILogWriter inner, Type ownerType, int ownerId, string prefix)
		{
			_inner = inner;
			_ownerType = ownerType;
			_ownerId = ownerId;
			_prefix = prefix;
		}

		public LogLevel Level
		{
			get { return _inner.Level; }
			set { _inner.Level = value; }
		}

		public void Write(LogLevel level, Type objectType, int objectId, string area, string message)
		{
			_inner.Write(level, _ownerType, _ownerId, area, _prefix + message);
		}

		public void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
		{
			_inner.Write(level, _ownerType, _ownerId, area, _prefix + message, buffer, offset, length);
		}
	}
}
