using System;
using System.IO;
using Rebex.IO;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Object that represents an octet string in the parsed tree.
	/// </summary>
	[Serializable]
	internal class ChunkedOctetStringNode : DataNodeBase, IAsn1Node
	{
		SmartMemoryStream _content;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChunkedOctetStringNode"/> class.
		/// </summary>
		public ChunkedOctetStringNode()
			: this(new byte[0])
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChunkedOctetStringNode"/> class with given data.
		/// </summary>
		/// <param name="data">
		/// A <see cref="T:System.Byte[]"/> object that represents data of new OctetString object.
		/// </param>
		public ChunkedOctetStringNode(byte[] data)
			: base(Asn1Type.OctetString)
		{
			if (data == null)
				throw new ArgumentNullException(nameof(data));

			// The bytes are copied into chunks, so later changes to the caller's array do not
			// reach the node.
			_content = new SmartMemoryStream();
			_content.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChunkedOctetStringNode"/> class with given data.
		/// </summary>
		/// <param name="data">
		/// A <see cref="Rebex.IO.SmartMemoryStream"/> object that represents data of new OctetString object.
		/// </param>
		public ChunkedOctetStringNode(SmartMemoryStream data)
			: base(Asn1Type.OctetString)
		{
			// The stream is held as given, so writes through either reference are seen by both.
			_content = data;
		}

		/// <inheritdoc />
		public override void LoadHeader(Asn1Type type, bool isConstructed, int sizeOrIndeterminate)
		{
			// throws exception if given parameters differ from what OctetString represents.
			BerDecoder.CheckType(Asn1Type.OctetString, type, isConstructed);
			// Parsing starts from an empty stream, so any previous content is dropped before LoadContents
			// appends segments.
			_content = new SmartMemoryStream();

			base.LoadHeader(type, isConstructed, sizeOrIndeterminate);
		}

		/// <inheritdoc />
		public override void LoadContents(byte[] buffer, int offset, int count)
		{
			// no backup required - buffer content will not be touched.
			_content.Write(buffer, offset, count);
		}

		/// <inheritdoc />
		public override void EndLoading()
		{
		}

		/// <inheritdoc />
		public override int Length => (int)_content.Length;

		/// <inheritdoc />
		public override void EncodeTo(DerEncoder encoder)
		{
			encoder.WritePrimitive(Type, _content);
		}

		/// <summary>
		/// Get content stored in node.
		/// </summary>
		/// <returns> Binary blob stored in node. </returns>
		public byte[] GetData() => _content.ToArray();

		/// <summary>
		/// Copies data to target stream.
		/// </summary>
		/// <param name="targetStream">Stream to write blob to.</param>
		public void CopyTo(Stream targetStream) => _content.WriteTo(targetStream);

		/// <summary>
		/// The clone shares the same stream rather than a copy.
		/// </summary>
		internal ChunkedOctetStringNode Clone() { return new ChunkedOctetStringNode(_content); }

		/// <summary>
		/// ReadAllChunks leaves the stream position where it was.
		/// </summary>
		internal void ForEachChunk(Action<byte[], int> action) => _content.ReadAllChunks(action);

		internal IByteReadable AsByteSource() { return _content; }

		/// <summary>
		/// The range covers the length at the time of the call.
		/// </summary>
		internal Stream OpenReadStream() { return _content.CreateReadingStream(0, _content.Length); }

		public void Serialize(SafeSerializer serializer, string label)
		{
			_content.Serialize(serializer, label);
		}

		public static ChunkedOctetStringNode Deserialize(SafeSerializer serializer, string label)
		{
			// The label must match the one passed to Serialize.
			SmartMemoryStream content = SmartMemoryStream.Deserialize(serializer, label);
			return new ChunkedOctetStringNode(content);
		}
	}
}
