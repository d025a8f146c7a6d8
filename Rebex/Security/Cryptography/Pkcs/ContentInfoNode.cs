using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// ContentInfo wrapper. With an expected type it checks the type it reads; without one it asks
	/// CreateContent for the content handler.
	/// </summary>
	[ComVisible(false)]
	internal class ContentInfoNode : IAsn1Node
	{
		internal ContentInfoNode(bool ignoreContent)
		{
			this.ignoreContent = ignoreContent;
			this.contentType = new OBJECT_IDENTIFIER();
		}

		internal ContentInfoNode(IAsn1Node content, ObjectIdentifier expectedContentType)
		{
			this.contentType = new OBJECT_IDENTIFIER(expectedContentType);
			this.expectedContentType = expectedContentType;
			this.content = content;
		}

		public ObjectIdentifier ContentType
		{
			get
			{
				return this.contentType.Oid;
			}
		}

		protected virtual IAsn1Node CreateContent()
		{
			return null;
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}

		/// <summary>
		/// Index 0 is the content type; 65536 is the [0] tagged content. Any other element gets no
		/// handler.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			int num = index;
			if (num == 0)
			{
				return this.contentType;
			}
			if (num != 65536)
			{
				return null;
			}
			// Recorded before any check, so EndLoading fails only when the [0] element never appears.
			this.contentFound = true;
			if (this.expectedContentType == null)
			{
				// With ignoreContent the content element has no handler and CreateContent is never called.
				if (this.ignoreContent)
				{
					return null;
				}
				this.content = this.CreateContent();
			}
			else if (this.expectedContentType.Value != this.contentType.Oid.Value)
			{
				throw new CryptographicException("Unexpected content type.");
			}
			return new ExplicitTaggedNode(this.content, 0);
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (!this.contentFound)
			{
				throw new CryptographicException("Content was not found.");
			}
		}

		/// <summary>
		/// Writes the content type, then the content under tag 0.
		/// </summary>
		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			writer.WriteSequence(new IAsn1Node[]
			{
				this.contentType,
				new ExplicitTaggedNode(this.content, 0)
			});
		}

		private readonly OBJECT_IDENTIFIER contentType;

		private IAsn1Node content;

		private readonly bool ignoreContent;

		private readonly ObjectIdentifier expectedContentType;

		private bool contentFound;
	}
}
