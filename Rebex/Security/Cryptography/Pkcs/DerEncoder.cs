using System.Collections;
using System.IO;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// DER encoder (X.690): nodes write themselves into it through IAsn1Node.EncodeTo.
	/// </summary>
	internal class DerEncoder
	{
		private readonly MemoryStream _output = new MemoryStream();

		/// <summary>
		/// The DER encoding of the node.
		/// </summary>
		public static byte[] Encode(IAsn1Node node)
		{
			DerEncoder encoder = new DerEncoder();
			node.EncodeTo(encoder);
			return encoder.ToArray();
		}

		public byte[] ToArray()
		{
			return _output.ToArray();
		}

		/// <summary>
		/// Writes an already encoded value.
		/// </summary>
		public void WriteEncoded(byte[] encoded)
		{
			_output.Write(encoded, 0, encoded.Length);
		}

		/// <summary>
		/// Writes a primitive value of the given universal type.
		/// </summary>
		public void WritePrimitive(Asn1Type type, byte[] contents)
		{
			WriteValue((byte)type, contents);
		}

		/// <summary>
		/// Writes a primitive value whose contents are held in a chunked stream.
		/// </summary>
		public void WritePrimitive(Asn1Type type, Rebex.IO.SmartMemoryStream contents)
		{
			WriteValue((byte)type, contents.ToArray());
		}

		/// <summary>
		/// Writes a SEQUENCE of the nodes; null ones (absent optional elements) are left out.
		/// </summary>
		public void WriteSequence(IAsn1Node[] items)
		{
			WriteConstructed(Asn1Type.Sequence, items);
		}

		/// <summary>
		/// Writes a constructed value (SEQUENCE or SET) of the nodes; null ones are left out.
		/// </summary>
		public void WriteConstructed(Asn1Type type, IList items)
		{
			DerEncoder contents = new DerEncoder();
			foreach (IAsn1Node item in items)
			{
				if (item != null)
					item.EncodeTo(contents);
			}
			WriteValue((byte)(0x20 | (int)type), contents._output.ToArray());
		}

		/// <summary>
		/// Writes the context-specific tag [tag] around an encoded element (explicit tagging), or in
		/// place of its identifier octet (implicit tagging).
		/// </summary>
		public void WriteTagged(int tag, bool isExplicit, byte[] encoded)
		{
			if (isExplicit)
			{
				WriteValue((byte)(0xA0 | tag), encoded);
				return;
			}
			_output.WriteByte((byte)(0x80 | (encoded[0] & 0x20) | tag));
			_output.Write(encoded, 1, encoded.Length - 1);
		}

		private void WriteValue(byte identifier, byte[] contents)
		{
			_output.WriteByte(identifier);
			int length = contents.Length;
			if (length < 0x80)
			{
				_output.WriteByte((byte)length);
			}
			else
			{
				int count = length < 0x100 ? 1 : length < 0x10000 ? 2 : length < 0x1000000 ? 3 : 4;
				_output.WriteByte((byte)(0x80 | count));
				for (int i = count - 1; i >= 0; i--)
					_output.WriteByte((byte)(length >> (8 * i)));
			}
			_output.Write(contents, 0, length);
		}
	}
}
