using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// Contains advanced settings for IMAP communication and error handling.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	[Serializable]
	[ComVisible(false)]
	public class ImapSettings : SslSettings
	{
		private ImapOptions _options;

		/// <summary>
		/// This field is not serialized and is reset to 0 on Clone, so a copy never inherits the
		/// original's version counter.
		/// </summary>
		[NonSerialized]
		internal int _version = 0;

		/// <summary>
		/// Initializes a new instance of settings using default values.
		/// </summary>
		public ImapSettings()
			: base()
		{
			// default for IMAP: TLS 1.0, 1.1 and 1.2
			this.SslAllowedVersions = TlsVersion.TLS10 | TlsVersion.TLS11 | TlsVersion.TLS12;
		}



		internal TlsParameters GetParameters()
		{
			return this.ToParameters();
		}


		internal ImapOptions GetOptions()
		{
			return this._options;
		}
		internal void SetOptions(ImapOptions value)
		{
			this._options = value;
		}

		private bool IsOn(ImapOptions option)
		{
			// An option reads as on only when all of its bits are set, which matters if an
			// ImapOptions value combines several flags.
			return (this._options & option) == option;
		}
		private void SetOn(ImapOptions option, bool on)
		{
			if (on == true)
				this._options = this._options | option;
			else
				this._options = this._options & ~option;
		}


		/// <summary>
		/// Creates a copy of the current object.
		/// </summary>
		/// <returns>Copy of this object.</returns>
		/// <remarks>
		/// <para>Returned copy is independent on original object, so changing the copy never affects the original object. The <see cref="ClientCertificates"/> property is not cloned; instead, the copied object references to the same underlying certificate collection.</para>
		/// </remarks>
		public ImapSettings Clone()
		{
			// MemberwiseClone is shallow, so reference-typed members of the base settings, such as
			// ClientCertificates, are shared with the original.
			ImapSettings clone = (ImapSettings)MemberwiseClone();
			clone._version = 0;
			return clone;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to ignore parsing error in headers (such as illegal attributes).
		/// </summary>
		public bool IgnoreUnparsableHeaders
		{
			get { return IsOn(ImapOptions.IgnoreUnparsableHeaders); }
			set { SetOn(ImapOptions.IgnoreUnparsableHeaders, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to ignore parsing error in messages that cannot be verified (such as unverifiable signature).
		/// </summary>
		public bool IgnoreUnparsableSignatures
		{
			get { return IsOn(ImapOptions.IgnoreUnparsableSignatures); }
			set { SetOn(ImapOptions.IgnoreUnparsableSignatures, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the message get command uses 'PEEK' attribute version or not.
		/// </summary>
		public bool UsePeekForGetMessage
		{
			get { return IsOn(ImapOptions.UsePeekForGetMessage); }
			set { SetOn(ImapOptions.UsePeekForGetMessage, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="ImapClient.SelectFolder(string)"/> command uses the STATUS command to gather information about mailbox.
		/// </summary>
		public bool DisableStatusOnSelectFolder
		{
			// This setting and the other auto-properties below are stored outside _options, so
			// GetOptions and SetOptions do not carry them.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to raise events <see cref="ImapClient.Alert"/> and <see cref="ImapClient.ParsingNonCriticalError"/> on thread that calls <see cref="ImapClient.GetNextUntaggedResponse()"/> or <see cref="ImapClient.GetNextResponse()"/> methods.
		/// </summary>
		/// <remarks>
		/// <para>Changes of this property take effect when a connection is established.</para>
		/// </remarks>
		public bool RaiseEventsFromCurrentThread
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to check customized keywords attached to message.
		/// </summary>
		public bool EnableKeywordCheck
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value specifying whether to use larger buffers for data transfers.
		/// </summary>
		/// <remarks>
		/// Larger buffers can improve performance over slower (internet) networks. However, when used over local networks, it may decrease performance since the usual send buffer sizes are sufficient.
		/// Changes to this value only take effect after the next successful connection.
		/// </remarks>
		/// <since>5.7</since>
		public bool UseLargeBuffers {
			get; set;
		}
	}
}
