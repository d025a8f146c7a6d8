using System;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>Represents a collection of <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificate" /> objects.</summary>
	[ComVisible(false)]
	public class RevokedCertificateCollection : CryptographicCollection, IAsn1Node
	{
		/// <summary>
		/// Entries are encoded as a SEQUENCE.
		/// </summary>
		public RevokedCertificateCollection() : base(Asn1Type.Sequence)
		{
		}

		/// <summary>
		/// Each nested element creates a new entry and appends it before its content is parsed, so
		/// parse order is kept.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			IAsn1Node ww = new RevokedCertificate();
			this.AddItem(ww);
			return ww;
		}

		/// <summary>Adds a <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificate" /> structure to the collection.</summary>
		/// <param name="certificate">The certificate to add to the <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificateCollection" />.</param>
		public void Add(RevokedCertificate certificate)
		{
			// Null is rejected here and in Remove, so the collection never holds a null entry.
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			this.AddItem(certificate);
		}

		/// <summary>Removes a certificate listed in a <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificate" /> structure from <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificateCollection" />.</summary>
		/// <param name="certificate"> A certificate to remove from the <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificateCollection" />.</param>
		public void Remove(RevokedCertificate certificate)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			this.RemoveItem(certificate);
		}

		/// <summary>Removes all certificates from the collection.</summary>
		public void Clear()
		{
			// Removes entries only; it does not change the encoding type set in the constructor.
			this.ClearItems();
		}

		/// <summary>Gets the certificate located in the collection at the specified <see cref="T:System.Int32" /> index position.</summary>
		/// <param name="index">An <see cref="T:System.Int32" /> that represents the zero-based index position in the <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificateCollection" />.</param>
		/// <returns>A <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificate" /> structure that represents the requested certificate.</returns>
		public RevokedCertificate this[int index]
		{
			get
			{
				return (RevokedCertificate)base[index];
			}
		}

		/// <summary>Copies a <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificateCollection" /> object to an one-dimensional array. The pointer to the array specifies at which index the first item in the array should be located.</summary>
		/// <param name="array">An one-dimensional <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificate" /> array that is the destination of the values copied from <see cref="T:Rebex.Security.Cryptography.Pkcs.RevokedCertificateCollection" />
		/// .</param>
		/// <param name="index">The index in the destination array at which the copying begins.</param>
		public void CopyTo(RevokedCertificate[] array, int index)
		{
			// Typed overload over the base copy; index is where the first entry goes in array.
			base.CopyTo(array, index);
		}
	}
}
