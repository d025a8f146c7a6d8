using System;
using System.Security.Cryptography;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Represents the content info defined by the
	/// RSA Cryptographic Message Standard (CMS / PKCS#7).
	/// </summary>
	class ContentInfoAsn : IAsn1Node
	{
		private OBJECT_IDENTIFIER contentType;
		private ChunkedOctetStringNode content;

		/// <summary>
		/// Initializes a default instance of the <see cref="ContentInfoAsn"/> class
		/// used for decoding.
		/// </summary>
		public ContentInfoAsn()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentInfoAsn"/> class.
		/// </summary>
		/// <param name="info">The message content.</param>
		/// <param name="compact">Specifies whether the content of the message is left out.</param>
		public ContentInfoAsn(ContentInfo info, bool compact)
		{
			if (info == null)
			{
				// With no content info given, the type defaults to PKCS#7 "data" and no content is
				// written.
				this.contentType = new OBJECT_IDENTIFIER("1.2.840.113549.1.7.1");
			}
			else
			{
				this.contentType = new OBJECT_IDENTIFIER(info.ContentType);
				// Compact mode writes only the type, leaving the content out as detached.
				if (!compact)
				{
					this.content = info.GetChunkedOctetStringNode();
				}
			}
		}

		/// <summary>
		/// Gets the type field of PKCS#7's ContentInfo structure.
		/// </summary>
		public OBJECT_IDENTIFIER ContentType
		{
			get { return this.contentType; }
		}

		/// <summary>
		/// Gets the node that represents the content of the message.
		/// </summary>
		public ChunkedOctetStringNode GetContentNode()
		{
			return this.content;
		}

		/// <summary>
		/// Sets the node that represents the content of the message.
		/// </summary>
		/// <param name="node">The node that represents the content of the message.</param>
		public void SetContentNode(ChunkedOctetStringNode node)
		{
			this.content = node;
		}

		/// <summary>
		/// Creates a copy of the instance of  the <see cref="ContentInfoAsn"/> class.
		/// </summary>
		public ContentInfoAsn Clone()
		{
			ContentInfoAsn result = new ContentInfoAsn();
			result.contentType = this.contentType;

			if (this.content != null)
			{
				// The content node is cloned, while the type node is shared between both copies.
				result.content = this.content.Clone();
			}

			return result;
		}

		void IAsn1Node.LoadHeader(Asn1Type nodeType, bool constructed, int context)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, nodeType, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type nodeType, bool constructed, int context)
		{
			switch (context)
			{
				case 0:
					this.contentType = new OBJECT_IDENTIFIER();
					return this.contentType;
				// 65536 appears to mark the first context-specific tag, [0], which wraps the
				// content.
				case 65536:
					this.content = new ChunkedOctetStringNode();
					return new ExplicitTaggedNode(this.content, 0);
			}

			return null;
		}

		void IAsn1Node.LoadContents(byte[] data, int offset, int length)
		{
		}

		void IAsn1Node.EndLoading()
		{
			// The content is optional, but the type is required.
			if (this.contentType == null)
			{
				throw new CryptographicException("Content info does not contain a type.");
			}
		}
		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			if (this.content == null)
			{
				writer.WriteSequence(new IAsn1Node[] { this.contentType });
				return;
			}
			writer.WriteSequence(new IAsn1Node[] { this.contentType, new ExplicitTaggedNode(this.content, 0) });
		}
	}

	/// <summary>
	/// Wrapper node for content
	/// </summary>
	class TieNode : IAsn1Node
	{
		readonly ChunkedOctetStringNode content;

		public TieNode(ChunkedOctetStringNode content)
		{
			this.content = content;
		}

		void IAsn1Node.LoadHeader(Asn1Type nodeType, bool constructed, int context)
		{
			// This node is only ever written, never decoded.
			throw new System.NotSupportedException();
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type nodeType, bool constructed, int context)
		{
			throw new System.NotSupportedException();
		}

		void IAsn1Node.LoadContents(byte[] data, int offset, int length)
		{
			throw new System.NotSupportedException();
		}

		void IAsn1Node.EndLoading()
		{
			throw new System.NotSupportedException();
		}

		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			writer.WriteSequence(new IAsn1Node[] { this.content });
		}
	}

	#region EnvelopedData

	/// <summary>
	/// Represents the data of PKCS#7 EncryptedData structure
	/// used for decoding and encoding to and from byte[].
	/// </summary>
	class EnvelopedDataStruct : IAsn1Node
	{
		private OBJECT_IDENTIFIER contentType;
		private AlgorithmIdentifier encryptionAlgorithm;
		private ChunkedOctetStringNode encryptedContent;

		/// <summary>
		/// Initializes a new default instance of the <see cref="EnvelopedDataStruct"/> class.
		/// </summary>
		public EnvelopedDataStruct()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EnvelopedDataStruct"/> class.
		/// </summary>
		public EnvelopedDataStruct(ContentInfo info, AlgorithmIdentifier identifier)
		{
			// The content node is shared with the ContentInfo, not copied.
			contentType = new OBJECT_IDENTIFIER(info.ContentType);
			this.encryptedContent = info.GetChunkedOctetStringNode();
			this.encryptionAlgorithm = identifier;
		}

		/// <summary>
		/// Copies the values of the current instance
		/// to a new instance.
		/// </summary>
		public EnvelopedDataStruct Clone()
		{
			EnvelopedDataStruct result = new EnvelopedDataStruct();
			result.contentType = this.contentType;
			result.encryptionAlgorithm = this.encryptionAlgorithm;
			// Throws if called on a decoded instance with no encrypted content.
			result.encryptedContent = this.encryptedContent.Clone();

			return result;
		}

		/// <summary>
		/// Gets the PKCS#7's ContentInfo data Type field.
		/// </summary>
		public OBJECT_IDENTIFIER ContentType
		{
			get { return this.contentType; }
		}

		/// <summary>
		/// Gets the encryption algorithm identifier of the instance
		/// of <see cref="EnvelopedDataStruct"/> class.
		/// </summary>
		public AlgorithmIdentifier EncryptionAlgorithm
		{
			get
			{
				return this.encryptionAlgorithm;
			}
		}

		/// <summary>
		/// Gets the node containing encrypted data.
		/// </summary>
		internal ChunkedOctetStringNode GetEncryptedContentNode()
		{
			return this.encryptedContent;
		}

		void IAsn1Node.LoadHeader(Asn1Type nodeType, bool constructed, int context)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, nodeType, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type nodeType, bool constructed, int context)
		{
			switch (context)
			{
				case 0:
					this.contentType = new OBJECT_IDENTIFIER();
					return this.contentType;
				case 1:
					this.encryptionAlgorithm = new AlgorithmIdentifier();
					return this.encryptionAlgorithm;
				case 65536:
					this.encryptedContent = new ChunkedOctetStringNode();
					// The decoder expects the [0] content to be an OCTET STRING, yet encoding
					// writes it wrapped as a constructed node.
					return new ImplicitTaggedNode(this.encryptedContent, 0, Asn1Type.OctetString);
			}

			return null;
		}

		void IAsn1Node.LoadContents(byte[] data, int offset, int length)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (this.contentType == null)
			{
				throw new CryptographicException("Content info does not contain a type.");
			}
			// The encrypted content is optional, but the type and the algorithm are required.
			if (this.encryptionAlgorithm == null)
			{
				throw new CryptographicException("Content info does not contain an encryption algorithm.");
			}
		}
		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			if (this.encryptedContent == null)
			{
				writer.WriteSequence(new IAsn1Node[] { this.contentType, this.encryptionAlgorithm });
				return;
			}
			writer.WriteSequence(new IAsn1Node[] { this.contentType, this.encryptionAlgorithm, new ImplicitTaggedNode(new TieNode(this.encryptedContent), 0, Asn1Type.Sequence) });
		}

		internal SymmetricKeyAlgorithm GetEncryptionAlgorithm()
		{
			return this.encryptionAlgorithm.GetEncryptionAlgorithm();
		}
	}

	#endregion
}
