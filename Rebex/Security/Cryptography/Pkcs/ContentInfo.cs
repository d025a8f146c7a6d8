using System;
using System.ComponentModel;
using System.IO;

using Rebex.IO;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Represents the content info defined by the
	/// RSA Cryptographic Message Standard (CMS / PKCS#7).
	/// </summary>
	/// <remarks>
	/// <b>ContentInfo</b> has a <see cref="ContentType"/> and the content itself.
	/// The content itself is an arbitrary octet string.
	/// </remarks>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ContentInfo
	{
		private readonly ObjectIdentifier objectIdentifier;
		private readonly ChunkedOctetStringNode content;
		private byte[] data;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentInfo"/> class.
		/// </summary>
		/// <param name="content">The content of the message.</param>
		public ContentInfo(byte[] content)
			: this(new ObjectIdentifier("1.2.840.113549.1.7.1"), content)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentInfo"/> class.
		/// </summary>
		/// <param name="contentType">The content type.</param>
		/// <param name="content">The content of the message.</param>
		public ContentInfo(
			ObjectIdentifier contentType,
			byte[] content)
		{
			if (contentType == null)
				throw new ArgumentNullException(nameof(contentType));

			if (content == null)
				throw new ArgumentNullException(nameof(content));

			this.objectIdentifier = contentType;
			this.content = new ChunkedOctetStringNode(content);
		}

		internal ContentInfo(ObjectIdentifier contentType, ChunkedOctetStringNode content)
		{
			if (contentType == null)
				throw new ArgumentNullException(nameof(contentType));

			if (content == null)
				throw new ArgumentNullException(nameof(content));

			this.objectIdentifier = contentType;
			this.content = content;
		}

		internal ContentInfo(SmartMemoryStream list)
		{
			// This OID is the PKCS#7 "data" content type, used as the default.
			objectIdentifier = new ObjectIdentifier("1.2.840.113549.1.7.1");
			content = new ChunkedOctetStringNode(list);
		}

		internal ContentInfo()
		{
			objectIdentifier = new ObjectIdentifier("1.2.840.113549.1.7.1");
			content = new ChunkedOctetStringNode(new byte[0]);
		}

		/// <summary>
		/// Gets the content type.
		/// </summary>
		public ObjectIdentifier ContentType
		{
			get { return this.objectIdentifier; }
		}

		/// <summary>
		/// This method has been deprecated. Please use <see cref="ToArray"/> method instead.
		/// </summary>
		[ObsoleteAttribute("Content property is deprecated and will be removed. Please use ToArray method instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public byte[] Content
		{
			get
			{
				// Cached only for the obsolete Content property; ToArray returns a fresh copy on
				// each call.
				if (data == null)
				{
					data = content.GetData();
				}
				return data;
			}
		}

		/// <summary>
		/// Copies the content of message to new byte array.
		/// </summary>
		/// <returns>Returns the content of message.</returns>
		public byte[] ToArray()
		{
			return content.GetData();
		}

		/// <summary>
		/// Copies the content of message to a given stream.
		/// </summary>
		/// <param name="output">A stream to which the content of the message has to be copied</param>
		public void CopyTo(Stream output)
		{
			content.CopyTo(output);
		}

		internal IByteReadable GetChunks()
		{
			// Each accessor that hands out the underlying content clears the cache, because the
			// caller may change or consume the content and the cached copy would go stale.
			data = null;
			return content.AsByteSource();
		}

		internal ChunkedOctetStringNode GetChunkedOctetStringNode()
		{
			data = null;
			return content;
		}

		internal void Capture(Action<byte[], int> update)
		{
			data = null;
			content.ForEachChunk(update);
		}

		internal Stream GetStream()
		{
			data = null;
			return content.OpenReadStream();
		}
	}
}
