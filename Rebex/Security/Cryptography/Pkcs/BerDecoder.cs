using System;
using System.IO;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// BER/DER decoder (X.690): the bytes written to this stream are decoded into the IAsn1Node node
	/// tree rooted at the given node when the stream is closed.
	/// </summary>
	internal class BerDecoder : Stream
	{
		private readonly IAsn1Node _root;
		private MemoryStream _data = new MemoryStream();

		public BerDecoder(IAsn1Node root)
		{
			_root = root;
		}

		/// <summary>
		/// Checks the header of a node that must hold the given universal type.
		/// </summary>
		public static void CheckType(Asn1Type expected, Asn1Type type, bool isConstructed)
		{
			bool matches = type == expected
				|| expected == Asn1Type.AnyString && (type == Asn1Type.PrintableString || type == Asn1Type.T61String || type == Asn1Type.IA5String
					|| type == Asn1Type.Utf8String || type == Asn1Type.BmpString || type == Asn1Type.UniversalString || type == Asn1Type.VisibleString
					|| type == Asn1Type.GeneralString || type == Asn1Type.GraphicString)
				|| expected == Asn1Type.AnyTime && (type == Asn1Type.UtcTime || type == Asn1Type.GeneralizedTime);
			if (!matches)
				throw new CryptographicException("Unexpected ASN.1 type " + type + " (" + expected + " expected).");
			if (!isConstructed && (expected == Asn1Type.Sequence || expected == Asn1Type.Set))
				throw new CryptographicException("ASN.1 " + expected + " must be constructed.");
		}

		/// <summary>
		/// Decodes one ASN.1 value of the given bytes into the node.
		/// </summary>
		public static void Decode(IAsn1Node node, byte[] data, int offset, int count)
		{
			int position = offset;
			Decode(node, data, ref position, offset + count, 0);
		}

		public static void Decode(IAsn1Node node, byte[] data)
		{
			Decode(node, data, 0, data.Length);
		}

		private static void Decode(IAsn1Node node, byte[] data, ref int position, int end, int id)
		{
			EncodedValue raw = node as EncodedValue;
			if (raw != null)
			{
				int start = position;
				Decode(null, data, ref position, end, id);
				raw.Load(data, start, position - start);
				return;
			}
			Asn1Type type;
			bool constructed;
			int tag;
			int length = ReadHeader(data, ref position, end, out type, out constructed, out tag);
			if (node != null)
				node.LoadHeader(type, constructed, id);
			int contentsEnd = length < 0 ? end : position + length;
			if (!constructed)
			{
				if (length < 0)
					throw new CryptographicException("Indefinite length of a primitive ASN.1 value.");
				if (node != null)
					node.LoadContents(data, position, length);
				position += length;
			}
			else
			{
				int index = 0;
				while (true)
				{
					if (length < 0)
					{
						if (position + 2 > end)
							throw new CryptographicException("Unexpected end of ASN.1 data.");
						if (data[position] == 0 && data[position + 1] == 0)
						{
							position += 2;
							break;
						}
					}
					else if (position >= contentsEnd)
					{
						break;
					}
					int childPosition = position;
					Asn1Type childType;
					bool childConstructed;
					int childTag;
					ReadHeader(data, ref childPosition, contentsEnd, out childType, out childConstructed, out childTag);
					int childId = childType == Asn1Type.Tagged ? 0x10000 + childTag : index++;
					IAsn1Node child = node == null ? null : node.GetChild(childType, childConstructed, childId);
					Decode(child, data, ref position, contentsEnd, childId);
				}
				if (length >= 0 && position != contentsEnd)
					throw new CryptographicException("Invalid length of ASN.1 value.");
			}
			if (node != null)
				node.EndLoading();
		}

		/// <summary>
		/// Reads identifier and length octets; returns the length (-1 when indefinite).
		/// </summary>
		private static int ReadHeader(byte[] data, ref int position, int end, out Asn1Type type, out bool constructed, out int tag)
		{
			if (position + 2 > end)
				throw new CryptographicException("Unexpected end of ASN.1 data.");
			byte identifier = data[position++];
			constructed = (identifier & 0x20) != 0;
			tag = identifier & 0x1F;
			if (tag == 0x1F)
			{
				tag = 0;
				byte b;
				do
				{
					if (position >= end)
						throw new CryptographicException("Unexpected end of ASN.1 data.");
					b = data[position++];
					tag = (tag << 7) | (b & 0x7F);
				} while ((b & 0x80) != 0);
			}
			type = (identifier & 0xC0) == 0 ? (Asn1Type)tag : Asn1Type.Tagged;
			if (position >= end)
				throw new CryptographicException("Unexpected end of ASN.1 data.");
			int length = data[position++];
			if (length == 0x80)
				return -1;
			if (length > 0x80)
			{
				int count = length & 0x7F;
				if (count > 4 || position + count > end)
					throw new CryptographicException("Invalid length of ASN.1 value.");
				length = 0;
				for (int i = 0; i < count; i++)
					length = (length << 8) | data[position++];
			}
			if (length < 0 || position + length > end)
				throw new CryptographicException("Invalid length of ASN.1 value.");
			return length;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			_data.Write(buffer, offset, count);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _data != null)
			{
				byte[] data = _data.ToArray();
				_data = null;
				Decode(_root, data, 0, data.Length);
			}
			base.Dispose(disposing);
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}
}
