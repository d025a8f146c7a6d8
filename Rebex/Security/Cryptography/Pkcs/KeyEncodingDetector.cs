using System.Security.Cryptography;
using Rebex.Security.Certificates;

using HMAC = Rebex.Security.Cryptography.HashingAlgorithmId;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Scans a SEQUENCE only far enough to count its elements and record the types of the first
	/// four.
	/// </summary>
	internal class KeyEncodingDetector : IAsn1Node
	{
		private int count;
		private Asn1Type[] types = new Asn1Type[4];

		public KeyEncodingDetector()
		{
		}

		/// <summary>
		/// Works on binary representation of private key
		/// </summary>
		/// <param name="buffer">Binary representation of the key</param>
		/// <param name="length">Length of key in number of bytes</param>
		/// <param name="format">Information whether this is 'known' standard format or encrypted</param>
		/// <param name="algorithm">Information about type of the key</param>
		/// <param name="protection">Contains actual algorithm used to protect the key</param>
		/// <returns>True if the key structure was recognized.</returns>
		public static bool Detect(byte[] buffer, int length, out PrivateKeyInfo.KeyEncoding format, out KeyAlgorithm algorithm, out string protection)
		{
			KeyEncodingDetector keyr = new KeyEncodingDetector();
			// Only the first length bytes of buffer are parsed.
			BerDecoder.Decode(keyr, buffer, 0, length);
			protection = null;
			algorithm = KeyAlgorithm.Unsupported;
			format = PrivateKeyInfo.KeyEncoding.NoPrivateKey;

			// A leading version INTEGER means either a key made entirely of INTEGERs, or something
			// followed by an OCTET STRING, which is the PKCS#8 PrivateKeyInfo shape.
			if (keyr.types[0] == Asn1Type.Integer)
			{
				// this check ensures that the type of the first element is integer

				if (keyr.count >= 3)
				{
					// the input buffer contains at least: SEQUENCE, INTEGER (version), INTEGER/OCTET STRING

					if (keyr.types[1] == Asn1Type.Integer)
					{
						if (keyr.types[2] != Asn1Type.Integer)
						{
							// some invalid key -> this test is needed to avoid importation of invalid Dss keys
							return false;
						}

						// here is the minimum requirement for the key check satisfied
						protection = "";

						format = PrivateKeyInfo.KeyEncoding.BareKey;
						// Six INTEGERs (version, p, q, g, y, x) mean DSA, and nine or more mean
						// PKCS#1 RSA. Counts 3 to 5, 7 and 8 fall through to the final false.
						if (keyr.count == 6) // integer objects
						{
							algorithm = KeyAlgorithm.DSA;
							return true;
						}
						else if (keyr.count >= 9) // integer objects
						{
							algorithm = KeyAlgorithm.RSA;
							return true;
						}
					}
					else if (keyr.types[2] == Asn1Type.OctetString)
					{
						format = PrivateKeyInfo.KeyEncoding.Pkcs8;
						algorithm = KeyAlgorithm.Unsupported;
						return true;
					}
				}
			}
			else if (keyr.count == 2)
			{
				if (keyr.types[1] == Asn1Type.OctetString)
				{
					format = PrivateKeyInfo.KeyEncoding.EncryptedPkcs8;
					algorithm = KeyAlgorithm.Unsupported;
					return true;
				}
				else if (keyr.types[1] == Asn1Type.BitString)
				{
					format = PrivateKeyInfo.KeyEncoding.NoPrivateKey;
					algorithm = KeyAlgorithm.Unsupported;
					return true;
				}
			}

			return false;
		}

		#region IAsn1Serializable Members

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			// count keeps growing past four, but types records only indexes 0 to 3, so the array
			// is never overrun.
			count = index + 1;
			if (index < 4) { this.types[index] = type; }
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buf, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		public void EncodeTo(DerEncoder writer)
		{
		}

		#endregion
	}
}
