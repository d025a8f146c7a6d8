using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// ContentInfo wrapper. With an expected type it checks the type it reads; without one it asks
	/// CU for the content handler.
	/// </summary>
	[ComVisible(false)]
	internal class KA : WW
	{
		internal KA(bool ignoreContent)
		{
			this.ignoreContent = ignoreContent;
			this.contentType = new YR();
		}

		internal KA(WW content, ObjectIdentifier expectedContentType)
		{
			this.contentType = new YR(expectedContentType);
			this.expectedContentType = expectedContentType;
			this.content = content;
		}

		public ObjectIdentifier LA
		{
			get
			{
				return this.contentType.XV;
			}
		}

		protected virtual WW CU()
		{
			return null;
		}

		void WW.UK(Asn1Type type, bool constructed, int index)
		{
			HO.IT(Asn1Type.Sequence, type, constructed);
		}

		/// <summary>
		/// Index 0 is the content type; 65536 is the [0] tagged content. Any other element gets no
		/// handler.
		/// </summary>
		WW WW.GK(Asn1Type type, bool constructed, int index)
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
			// Recorded before any check, so NK fails only when the [0] element never appears.
			this.contentFound = true;
			if (this.expectedContentType == null)
			{
				// With ignoreContent the content element has no handler and CU is never called.
				if (this.ignoreContent)
				{
					return null;
				}
				this.content = this.CU();
			}
			else if (this.expectedContentType.Value != this.contentType.XV.Value)
			{
				throw new CryptographicException("Unexpected content type.");
			}
			return new LO(this.content, 0);
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (!this.contentFound)
			{
				throw new CryptographicException("Content was not found.");
			}
		}

		/// <summary>
		/// Writes the content type, then the content under tag 0.
		/// </summary>
		void WW.EK(PO writer)
		{
			writer.U(new WW[]
			{
				this.contentType,
				new LO(this.content, 0)
			});
		}

		private readonly YR contentType;

		private WW content;

		private readonly bool ignoreContent;

		private readonly ObjectIdentifier expectedContentType;

		private bool contentFound;
	}
}
