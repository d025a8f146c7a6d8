using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Encodes and decodes the content bytes of an ASN.1 OBJECT IDENTIFIER and keeps the decoded
	/// value in oid.
	/// </summary>
	internal class OBJECT_IDENTIFIER : PrimitiveNode
	{
		internal const string CommonName = "2.5.4.3"; // commonName
		internal const string EmailAddress = "1.2.840.113549.1.9.1"; // emailAddress
		internal const string ContentType = "1.2.840.113549.1.9.3"; // contentType
		internal const string MessageDigest = "1.2.840.113549.1.9.4"; // messageDigest
		internal const string SigningTime = "1.2.840.113549.1.9.5"; // signingTime
		internal const string EncryptionKeyPreference = "1.2.840.113549.1.9.16.2.11"; // encryption key preference
		internal const string SMimeCapabilities = "1.2.840.113549.1.9.15"; // S/MIME capabilities
		internal const string MicrosoftEncryptionKeyPreference = "1.3.6.1.4.1.311.16.4"; // Microsoft encryption key preference
		internal const string DesEde3Cbc = "1.2.840.113549.3.7"; // des-ede3-cbc
		internal const string DesCbc = "1.3.14.3.2.7"; // desCBC
		internal const string Rc2Cbc = "1.2.840.113549.3.2"; // rc2-cbc
		internal const string RsaEncryption = "1.2.840.113549.1.1.1"; // rsaEncryption
		internal const string Md2WithRsaEncryption = "1.2.840.113549.1.1.2"; // md2WithRSAEncryption
		internal const string Md4WithRsaEncryption = "1.2.840.113549.1.1.3"; // md4WithRSAEncryption
		internal const string Md5WithRsaEncryption = "1.2.840.113549.1.1.4"; // md5WithRSAEncryption
		internal const string Sha1WithRsaEncryption = "1.2.840.113549.1.1.5"; // sha1WithRSAEncryption
		internal const string Sha256WithRsaEncryption = "1.2.840.113549.1.1.11"; // sha256WithRSAEncryption
		internal const string Sha384WithRsaEncryption = "1.2.840.113549.1.1.12"; // sha384WithRSAEncryption
		internal const string Sha512WithRsaEncryption = "1.2.840.113549.1.1.13"; // sha512WithRSAEncryption
		internal const string UnstructuredName = "1.2.840.113549.1.9.2"; // unstructuredName
		internal const string Dsa = "1.2.840.10040.4.1"; // id-dsa
		internal const string DsaWithSha1 = "1.2.840.10040.4.3"; // id-dsa-with-sha1
		internal const string Md5 = "1.2.840.113549.2.5"; // md5
		internal const string Sha1 = "1.3.14.3.2.26"; // sha1
		internal const string Sha256 = "2.16.840.1.101.3.4.2.1"; // sha256
		internal const string Sha384 = "2.16.840.1.101.3.4.2.2"; // sha384
		internal const string Sha512 = "2.16.840.1.101.3.4.2.3"; // sha512
		internal const string PbeWithMd5AndDesCbc = "1.2.840.113549.1.5.3"; // pbeWithMD5AndDES-CBC
		internal const string PbeWithMd5AndRc2Cbc = "1.2.840.113549.1.5.6"; // pbeWithMD5AndRC2-CBC
		internal const string PbeWithSha1AndDesCbc = "1.2.840.113549.1.5.10"; // pbeWithSHA1AndDES-CBC
		internal const string PbeWithSha1AndRc2Cbc = "1.2.840.113549.1.5.11"; // pbeWithSHA1AndRC2-CBC
		internal const string Data = "1.2.840.113549.1.7.1"; // data
		internal const string SignedData = "1.2.840.113549.1.7.2"; // signedData
		internal const string EnvelopedData = "1.2.840.113549.1.7.3"; // envelopedData

		ObjectIdentifier oid;
		public OBJECT_IDENTIFIER()
		{
		}

		public OBJECT_IDENTIFIER(string value) : this(new ObjectIdentifier(value))
		{
		}

		public OBJECT_IDENTIFIER(ObjectIdentifier value) : base(Asn1Type.Oid, EncodeValue(value))
		{
			this.oid = new ObjectIdentifier(value);
		}

		public ObjectIdentifier Oid
		{
			get
			{
				return this.oid;
			}
		}

		private static byte[] EncodeValue(ObjectIdentifier oid)
		{
			// Rejects a null OID or an empty value before encoding, so Split never sees null.
			if (oid == null || oid.Value == null || oid.Value.Length == 0)
			{
				throw new ArgumentException("Invalid OID.", "oid");
			}

			return EncodeValue(oid.Value);
		}

		/// <summary>
		/// Every arc must parse as an int. A missing second arc, a non-numeric arc or an int
		/// overflow all surface as "Invalid OID.".
		/// </summary>
		internal static byte[] EncodeValue(string value)
		{
			string[] array = value.Split('.');
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				int first = int.Parse(array[0]);
				int second = int.Parse(array[1]);
				// first two subidentifiers are encoded into single byte, calculate it here
				WriteSubIdentifier(memoryStream, first * 40 + second);
				for (int i = 2; i < array.Length; i++)
				{
					WriteSubIdentifier(memoryStream, int.Parse(array[i]));
				}
			}
			catch (Exception)
			{
				throw (new CryptographicException("Invalid OID."));
			}

			return memoryStream.ToArray();
		}

		#region IAsn1Serializable members

		public override void LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Oid, type, constructed);
			base.LoadHeader(type, constructed, index);
		}

		/// <summary>
		/// The bytes are decoded only after the base has finished reading them.
		/// </summary>
		public override void EndLoading()
		{
			base.EndLoading();
			long[] array = OID_subIDs(this.Contents);
			this.oid = new ObjectIdentifier(OIDRawToString(array));
		}

		#endregion

		/// <summary>
		/// Writes base-128 with the high group first, and sets bit 7 on every byte but the last.
		/// For example, 113549 becomes 86 F7 0D.
		/// </summary>
		private static void WriteSubIdentifier(Stream stream, long value)
		{
			for (int i = 56; i >= 7; i -= 7)
			{
				if (value >= (1L << i))
					stream.WriteByte((byte)((value >> i) | 128L));
			}

			// The last byte has bit 7 clear, which ends the subidentifier for ReadSubIdentifier.
			stream.WriteByte((byte)((value & 127L)));
		}

		public static OBJECT_IDENTIFIER Decode(byte[] data)
		{
			OBJECT_IDENTIFIER result = new OBJECT_IDENTIFIER();
			BerDecoder.Decode(result, data, 0, data.Length);
			return result;
		}

		/// <summary>
		/// Adds 7 bits per byte until a byte has bit 7 clear. A tenth byte (70 bits) is refused, so
		/// the result fits in a positive long.
		/// </summary>
		private static long ReadSubIdentifier(Stream stream)
		{
			long num1 = 0L;
			int num2 = 0;
			while (true)
			{
				int num3 = stream.ReadByte();
				// The input ended with a continuation bit still set, or it was empty.
				if (num3 < 0)
				{
					throw new CryptographicException("OID subID is incomplete.");
				}
				num2 += 7;
				if (num2 > 8 * 8 - 1)
				{
					throw new CryptographicException("OID subID is too long.");
				}
				byte num4 = (byte)num3;
				num1 = num1 << 7;
				num1 = num1 | (num4 & 127);
				if ((num4 & 128) != 128)
				{
					break;
				}
			}
			return num1;
		}

		/// <summary>
		/// Converts array of bytes into array of numbers representing OID
		/// </summary>
		/// <param name="raw">Bytes representing OID</param>
		/// <returns>OID as array of numbers</returns>
		private static long[] OID_subIDs(byte[] raw)
		{
			Stream stream = new MemoryStream(raw);
			int num1 = raw.Length;
			ArrayList list1 = new ArrayList();
			long num2 = ReadSubIdentifier(stream);
			// The first value splits back into two arcs: below 40 gives 0.x, below 80 gives
			// 1.(x-40), otherwise 2.(x-80). For example, 1079 gives 2.999.
			if (num2 < 40L)
			{
				list1.Add(0L);
				list1.Add(num2);
			}
			else if (num2 < 80L)
			{
				list1.Add(1L);
				list1.Add(num2 - 40L);
			}
			else
			{
				list1.Add(2L);
				list1.Add(num2 - 80L);
			}
			while (stream.Position < num1)
			{
				num2 = ReadSubIdentifier(stream);
				list1.Add(num2);
			}
			return (long[])list1.ToArray(typeof(long));
		}

		/// <summary>
		/// Converts array of numbers into string formated OID
		/// </summary>
		/// <param name="OID">OID as array of numbers</param>
		/// <returns>OID in string</returns>
		private static string OIDRawToString(long[] OID)
		{
			if (OID == null)
			{
				return null;
			}
			StringBuilder builder1 = new StringBuilder();
			for (int num1 = 0; num1 < OID.Length; num1++)
			{
				if (num1 > 0)
				{
					builder1.Append('.');
				}
				builder1.Append(OID[num1]);
			}
			return builder1.ToString();
		}
	}
}
