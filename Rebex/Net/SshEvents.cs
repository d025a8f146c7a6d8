using Rebex.Net;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// Represents a message that is sent from server to client, to be logged.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class SshMessageEventArgs : EventArgs
	{
		private readonly string _message;

		/// <summary>
		/// Initializes a new instance of the SshMessageEventArgs class.
		/// </summary>
		/// <param name="message">Message.</param>
		public SshMessageEventArgs(string message)
		{
			_message = message;
		}

		/// <summary>
		/// Gets a message that is sent from server to client, to be logged.
		/// </summary>
		/// <value>A message.</value>
		public string Message
		{
			get
			{
				return _message;
			}
		}
	}

	/// <summary>
	/// Represents an event with public key fingerprint.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class SshFingerprintEventArgs : EventArgs
	{
		private readonly SshFingerprint _fingerprint;
		private readonly SshPublicKey _serverKey;
		private readonly string _serverName;
		/// <summary>
		/// Starts false, so a key is accepted only if a handler sets Accept to true.
		/// </summary>
		private bool _accept;

		/// <summary>
		/// Initializes a new instance of the SshFingerprintEventArgs class.
		/// </summary>
		/// <param name="fingerprint">Fingerprint.</param>
		public SshFingerprintEventArgs(SshFingerprint fingerprint)
		{
			// This constructor leaves ServerKey and ServerName null.
			_fingerprint = fingerprint;
		}

		/// <summary>
		/// Initializes a new instance of the SshFingerprintEventArgs class.
		/// </summary>
		/// <param name="serverKey">Server key.</param>
		public SshFingerprintEventArgs(SshPublicKey serverKey) : this(serverKey, null) { }

		internal SshFingerprintEventArgs(SshPublicKey serverKey, string serverName)
		{
			_serverKey = serverKey;
			// serverKey must not be null. Its fingerprint is read once, here.
			_fingerprint = serverKey.Fingerprint;
			_serverName = serverName;
		}

		/// <summary>
		/// Gets fingerprint.
		/// </summary>
		/// <value>A fingerprint.</value>
		public SshFingerprint Fingerprint
		{
			get
			{
				return _fingerprint;
			}
		}

		/// <summary>
		/// Gets the full server key.
		/// </summary>
		/// <value>The server key.</value>
		public SshPublicKey ServerKey
		{
			get
			{
				return _serverKey;
			}
		}

		internal string ServerName { get { return _serverName; } }

		/// <summary>
		/// Gets or sets a value indicating whether an event handler accepts an event.
		/// </summary>
		/// <value>true | false.</value>
		/// <remarks>If any of event subscribers denies the event, authentication with the key fails.</remarks>
		public bool Accept
		{
			get
			{
				return _accept;
			}
			set
			{
				_accept = value;
			}
		}
	}

	/// <summary>
	/// Represents an authentication request to the user.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class SshAuthenticationRequestEventArgs : EventArgs
	{
		private readonly SshAuthenticationRequestItemCollection _items;
		private readonly string _name;
		private readonly string _instructions;
		/// <summary>
		/// Has three states: false (the default) means proceed, true means cancelled, and null
		/// means ignored through Ignore.
		/// </summary>
		private bool? _cancel = false;

		internal SshAuthenticationRequestEventArgs(string name, string instructions, string[] prompts, bool[] displayResponses)
		{
			_name = name;
			_instructions = instructions;
			_items = new SshAuthenticationRequestItemCollection(prompts, displayResponses);
		}

		/// <summary>
		/// Gets the user-friendly name for this request.
		/// </summary>
		/// <value>A user-friendly name.</value>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Gets the user-friendly instructions.
		/// </summary>
		/// <value>The user-friendly instructions.</value>
		public string Instructions
		{
			get
			{
				return _instructions;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether an authentication is cancelled.
		/// </summary>
		/// <value>
		/// true if an authentication is cancelled; otherwise, false.
		/// </value>
		public bool Cancel
		{
			// Reads false after Ignore, so only WasIgnored tells the two apart. Setting Cancel
			// afterwards clears the ignored state.
			get { return _cancel.GetValueOrDefault(); }
			set { _cancel = value; }
		}

		internal bool WasIgnored { get { return _cancel == null; } }

		/// <summary>
		/// Ignores this request and cancels the session.
		/// </summary>
		public void Ignore()
		{
			_cancel = null;
		}

		/// <summary>
		/// Gets a collection of authentication items.
		/// </summary>
		/// <value>The items.</value>
		public SshAuthenticationRequestItemCollection Items
		{
			get
			{
				return _items;
			}
		}
	}

	/// <summary>
	/// Provides data for <see cref="SshSession.ExtendedDataReceived"/> event.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class SshExtendedDataReceivedEventArgs : EventArgs
	{
		private readonly byte[] _buffer;
		private readonly int _offset;
		private readonly int _count;
		private readonly int _code;

		internal SshExtendedDataReceivedEventArgs(int code, byte[] buffer, int offset, int count)
		{
			_code = code;
			// The buffer is held by reference, not copied.
			_buffer = buffer;
			_offset = offset;
			_count = count;
		}

		/// <summary>
		/// Returns the CHANNEL_EXTENDED_DATA content.
		/// </summary>
		/// <returns>CHANNEL_EXTENDED_DATA content in a new byte array.</returns>
		public byte[] GetData()
		{
			// Copies on every call, so each caller gets its own array. Array.Copy throws if offset
			// and count do not fit the buffer.
			var data = new byte[_count];
			Array.Copy(_buffer, _offset, data, 0, _count);
			return data;
		}

		/// <summary>
		/// Gets the length of data (read-only).
		/// </summary>
		/// <value>The length of data.</value>
		public int Length
		{
			get
			{
				return _count;
			}
		}

		/// <summary>
		/// Gets the value indicating whether the data is specific, or normal error data.
		/// </summary>
		/// <value>The type code.</value>
		public int TypeCode
		{
			get
			{
				return _code;
			}
		}
	}

	/// <summary>
	/// Provides data for <see cref="SshSession.ForwardingRequested"/> event.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class ForwardingRequestEventArgs : EventArgs
	{
		private SshSession _session;

		private ChannelOpenPacket _info;

		internal ForwardingRequestEventArgs(SshSession sessionRef, SshForwardingHandle handle, ChannelOpenPacket info)
		{
			_session = sessionRef;
			Handle = handle;
			_info = info;
		}

		/// <summary>
		/// Forwarding handle associated with request to open this tunnel.
		/// </summary>
		/// <value>A forwarding handle.</value>
		public SshForwardingHandle Handle { get; private set; }

		/// <summary>
		/// Stays null until Accept or Reject is called. Only the first of those calls is allowed.
		/// </summary>
		internal bool? Accepted { get; private set; }

		/// <summary>
		/// Accepts this tunnel, forwarding its traffic.
		/// </summary>
		/// <returns>An SSH channel.</returns>
		/// <exception cref="InvalidOperationException"><see cref="Accept"/> or <see cref="Reject"/> has already been called.</exception>
		public SshChannel Accept()
		{
			if (Accepted != null) throw new InvalidOperationException("Already accepted or rejected.");
			// Set before calling into the session, so if that call throws, the request still
			// counts as decided and cannot be retried.
			Accepted = true;
			return _session.AcceptChannel(_info);
		}

		/// <summary>
		/// Rejects this tunnel.
		/// </summary>
		/// <exception cref="InvalidOperationException"><see cref="Accept"/> or <see cref="Reject"/> has already been called.</exception>
		public void Reject()
		{
			if (Accepted != null) throw new InvalidOperationException("Already accepted or rejected.");
			Accepted = false;
			_session.RejectChannel(_info);
		}
	}

	/// <summary>
	/// Represents a cryptographic fingerprint.
	/// </summary>
	[Serializable, ComVisible(false)]
	public class SshFingerprint
	{
		/// <summary>
		/// Holds the raw key bytes, not a digest. Every ToArray and ToString call hashes them
		/// again.
		/// </summary>
		private readonly byte[] _data;

		private SshFingerprint(byte[] key)
		{
			_data = key;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SshFingerprint"/> class.
		/// </summary>
		/// <param name="key">The key to be used for fingerprint.</param>
		public static SshFingerprint Compute(byte[] key)
		{
			// No hash is taken here. The given array is kept by reference, so later changes to it
			// change the fingerprint.
			if (key == null) throw new ArgumentNullException("key");
			return new SshFingerprint(key);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SshFingerprint"/> class.
		/// </summary>
		/// <param name="encodedKey">The Base-64 string representation of the key to be used for fingerprint.</param>
		public static SshFingerprint FromBase64String(string encodedKey)
		{
			if (encodedKey == null) throw new ArgumentNullException("encodedKey");
			byte[] key;
			try
			{
				key = Convert.FromBase64String(encodedKey);
			}
			catch (FormatException)
			{
				// Turns the decoder's FormatException into an ArgumentException that names the
				// parameter.
				throw new ArgumentException("Invalid Base-64 encoding.", "encodedKey");
			}

			return new SshFingerprint(key);
		}

		/// <summary>
		/// Converts this instance to byte array using MD5 hash.
		/// </summary>
		/// <returns>A byte array containing computed fingerprint.</returns>
		public byte[] ToArray()
		{
			return ToArray(SignatureHashAlgorithm.MD5);
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents this instance (using MD5 hash algorithm).
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			var fp = ToArray(SignatureHashAlgorithm.MD5);
			// Produces lower-case hex bytes separated by colons. For example, bytes 0xAB, 0x01
			// give "AB-01" and then "ab:01".
			return BitConverter.ToString(fp).ToLower(CultureInfo.InvariantCulture).Replace('-', ':');
		}

		/// <summary>
		/// Converts this instance to byte array using specified fingerprint hash algorithm.
		/// </summary>
		/// <param name="algorithm">The fingerprint hash algorithm (MD5, SHA-1, SHA-256, SHA-384 or SHA-512).</param>
		/// <returns>A byte array containing computed fingerprint.</returns>
		public byte[] ToArray(SignatureHashAlgorithm algorithm)
		{
			HashingAlgorithmId ha;
			// Any value not listed below maps to id 0.
			switch (algorithm)
			{
				case SignatureHashAlgorithm.MD5:
					ha = (HashingAlgorithmId)65543;
					break;
				case SignatureHashAlgorithm.SHA1:
					ha = HashingAlgorithmId.SHA1;
					break;
				case SignatureHashAlgorithm.SHA256:
					ha = HashingAlgorithmId.SHA256;
					break;
				case SignatureHashAlgorithm.SHA384:
					ha = HashingAlgorithmId.SHA384;
					break;
				case SignatureHashAlgorithm.SHA512:
					ha = HashingAlgorithmId.SHA512;
					break;
				default:
					ha = 0;
					break;
			}

			return new HashingAlgorithm(ha).ComputeHash(_data);
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>, using specified fingerprint hash algorithm.
		/// </summary>
		/// <param name="algorithm">The fingerprint hash algorithm (MD5, SHA-1, SHA-256, SHA-384 or SHA-512).</param>
		/// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
		public string ToString(SignatureHashAlgorithm algorithm)
		{
			var fp = ToArray(algorithm);
			return BitConverter.ToString(fp).ToLower(CultureInfo.InvariantCulture).Replace('-', ':');
		}
	}
}
