using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A base class from which the <see cref="T:Rebex.Security.Cryptography.Pkcs.SignedData" /> and <see cref="T:Rebex.Security.Cryptography.Pkcs.EnvelopedData" /> classes are derived.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public abstract class PkcsBase : ISafeSerializable, IDeserializationCallback
	{
		/// <summary>
		/// Each instance gets its own SafeSerializer tied to this object; OnDeserialization
		/// replaces it after deserialization.
		/// </summary>
		internal PkcsBase()
		{
			this._serializer = new SafeSerializer(this);
		}

		/// <summary>Reads PKCS#7 data from stream and returns it as a <see cref="T:Rebex.Security.Cryptography.Pkcs.PkcsBase" /> object.</summary>
		/// <param name="input">A stream that contains PKCS#7 data.</param>
		/// <param name="finder">A <see cref="T:Rebex.Security.CertificateFinder" /> used for finding certificates in PKCS#7 structures.</param>
		/// <param name="silent"> Gets or sets a value indicating if the X.509 certificate load exceptions in the <see cref="P:Rebex.Security.Cryptography.Pkcs.PkcsBase.Certificates" />, <see cref="P:Rebex.Security.Cryptography.Pkcs.PkcsBase.Signers" /> and <see cref="P:Rebex.Security.Cryptography.Pkcs.PkcsBase.Recipients" /> collections are silenced. </param>
		/// <returns>A <see cref="T:Rebex.Security.Cryptography.Pkcs.PkcsBase" /> object that contains data in PKCS#7 structure.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static PkcsBase Load(Stream input, ICertificateFinder finder, bool silent)
		{
			// Checked here because both the copy and the final Close would use it.
			if (input == null)
			{
				throw new ArgumentNullException("input");
			}
			// The reader builds the result as a side effect of parsing, so it is kept in a local
			// to read Result afterwards.
			PkcsBase.ContentInfoReader reader = new PkcsBase.ContentInfoReader(finder, silent);
			Stream stream = new BerDecoder(reader);
			Rebex.IO.StreamUtil.Copy(input, stream);
			// Keep this order: the parser stream is closed before Result is read. The caller's
			// input is also closed, so it cannot be reused after Load.
			stream.Close();
			input.Close();
			// Result is set only for signed-data or enveloped-data content; any other content type
			// leaves it null.
			return reader.Result;
		}

		/// <summary>
		/// Rebinds the serializer through Restore once the object graph is rebuilt.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object o)
		{
			this._serializer = this._serializer.Restore(this);
		}

		void ISafeSerializable.SaveState(SafeSerializer serializer)
		{
			this.SaveState(serializer);
		}

		void ISafeSerializable.RestoreState(SafeSerializer serializer)
		{
			this.RestoreState(serializer);
		}

		internal abstract void SaveState(SafeSerializer serializer);

		internal abstract void RestoreState(SafeSerializer serializer);

		private SafeSerializer _serializer;

		private class ContentInfoReader : ContentInfoNode
		{
			public ContentInfoReader(ICertificateFinder finder, bool silent) : base(false)
			{
				this.finder = finder;
				this.silent = silent;
			}

			public PkcsBase Result
			{
				get
				{
					return this.result;
				}
			}

			protected override IAsn1Node CreateContent()
			{
				string contentType;
				// A missing content type skips both branches and yields null.
				if ((contentType = this.ContentType.Value) != null)
				{
					if (contentType == "1.2.840.113549.1.7.2")
					{
						// Finder and Silent are set before BeginReading so they are in place when the nested
						// content is parsed.
						SignedData signedData = new SignedData();
						signedData.CertificateFinder = this.finder;
						signedData.Silent = this.silent;
						signedData.BeginReading(this);
						this.result = signedData;
						return signedData;
					}
					if (contentType == "1.2.840.113549.1.7.3")
					{
						EnvelopedData envelopedData = new EnvelopedData();
						envelopedData.CertificateFinder = this.finder;
						envelopedData.Silent = this.silent;
						envelopedData.BeginReading(this);
						this.result = envelopedData;
						return envelopedData;
					}
				}
				return null;
			}

			private readonly ICertificateFinder finder;

			private readonly bool silent;

			private PkcsBase result;
		}
	}
}
