using System;
using System.Security.Cryptography;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// PublicKeyAndChallenge field. Contains public key and a challenge.
	/// </summary>
	internal class CertificationRequestInfoData : IAsn1Node
	{
		private INTEGER version;
		private TrDistinguishedName subjectName;
		private PublicKeyInfo publicKeyInfo;
		private CryptographicAttributeCollection attributeSet = new CryptographicAttributeCollection();

		/// <summary>
		/// New instances start with version 0 (v1, the only one RFC 2986 defines); reading replaces this
		/// value with the one in the data.
		/// </summary>
		internal CertificationRequestInfoData()
		{
			version = new INTEGER(0);
		}

		/// <summary>
		/// Gets or sets the requestor's name.
		/// </summary>
		/// <value>DN of subject.</value>
		public DistinguishedName subject
		{
			get { return subjectName.DistinguishedName; }
			set
			{
                if (value == null)
                {
                    subjectName = null;
                } 
                else
                {
    				subjectName = new TrDistinguishedName(value);
                }
			}
		}

		/// <summary>
		/// Gets a collection of extensions to request when signing the certificate.
		/// </summary>
		public CryptographicAttributeCollection attributes
		{
			get { return attributeSet; }
		}

		/// <summary>
		/// Gets or sets a public key reference.
		/// </summary>
		/// <value><see cref="PublicKeyInfo"/> instance.</value>
		public PublicKeyInfo publicKey
		{
			get { return publicKeyInfo; }
			set { publicKeyInfo = value; }
		}

		void IAsn1Node.LoadHeader(Asn1Type tag, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, tag, constructed);
		}

		/// <summary>
		/// Positions 0 to 2 are version, subject and public key. Index 0x10000 is the attribute set
		/// with tag 0, read into the existing collection so ME keeps returning the same instance.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int index)
		{
			switch (index)
			{
				case 0x00:
                    version = new INTEGER();
                    return version;

				case 0x01:
					subjectName = new TrDistinguishedName();
					return subjectName;

				case 0x02:
					publicKeyInfo = new PublicKeyInfo();
					return publicKeyInfo;

                case 0x10000:
                    return new ImplicitTaggedNode(attributeSet, 0x00, Asn1Type.Set);
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] data, int length, int level)
		{
		}

		/// <summary>
		/// Version, subject and public key are required. A missing attribute set leaves the
		/// collection empty. LockProperties (attributes) runs only after every required part is present.
		/// </summary>
		void IAsn1Node.EndLoading()
		{
			if (version == null)
			{
				throw new CryptographicException("Version not found in public key and challenge.");
			}
			if (subjectName == null)
			{
				throw new CryptographicException("Subject not found in public key and challenge.");
			}
			if (publicKeyInfo == null)
			{
				throw new CryptographicException("Public key info not found in public key and challenge.");
			}
			attributeSet.LockProperties();
		}

		/// <summary>
		/// Written in read order, with the attributes as a Set tagged 0, matching GetChild.
		/// </summary>
		void IAsn1Node.EncodeTo(DerEncoder output)
		{
			DerEncoder writer = output;
			IAsn1Node[] array = new IAsn1Node[4];
			int constructed = 0;
			IAsn1Node wW = this.version;
			array[constructed] = wW;
			IAsn1Node wW2 = this.subjectName;
			IAsn1Node wW3 = this.publicKeyInfo;
			ImplicitTaggedNode wW4 = new ImplicitTaggedNode(this.attributeSet, 0, Asn1Type.Set);
			array[1] = wW2;
			array[2] = wW3;
			array[3] = wW4;
			writer.WriteSequence(array);
		}
	}
}
