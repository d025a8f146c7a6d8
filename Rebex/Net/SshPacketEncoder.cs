using System;
using System.Security.Cryptography;

using Rebex.IO.Compression;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// Represents an algorithm for encoding SSH packets.
	/// </summary>
	internal class SshPacketEncoder : SshCipherMacCodec
	{
		// block cipher
		private System.Security.Cryptography.ICryptoTransform cipher;

		// block length
		private int blockLength;
		private int macLength;

		// should the compression start in the next packet
		private bool startCompressionNextPacket;

		private bool stringsWritten;

		// compression encoder
		private readonly Rebex.IO.Compression.DeflateCompressor encoder;

		/// <summary>
		/// Creates packet encoder instance.
		/// </summary>
		/// <param name="previous">Previous transform instance.</param>
		/// <param name="mac">HASH MAC algorithm instance.</param>
		/// <param name="cipher">Block cipher instance.</param>
		/// <param name="useCompression">Whether to use DEFLATE compression.</param>
		public SshPacketEncoder(SshPacketCodec previous, Rebex.Security.Cryptography.IHashTransform mac, System.Security.Cryptography.ICryptoTransform cipher, bool useCompression)
			: base(previous, mac, cipher)
		{
			this.cipher = cipher;
			this.macLength = mac.HashSize / 8;
			this.blockLength = Math.Max(this.cipher.InputBlockSize, 8);

			if (useCompression)
			{
				encoder = new Rebex.IO.Compression.DeflateCompressor();

				var previousPacketEncoder = previous as SshPacketEncoder;

				if (previousPacketEncoder != null)
					startCompressionNextPacket = previousPacketEncoder.startCompressionNextPacket;
			}
		}


		/// <summary>
		/// Sets the exepcted compression state.
		/// </summary>
		public override void SetCompressing()
		{
			if (encoder != null)
				startCompressionNextPacket = true;
		}

		/// <summary>
		/// Decodes first block of data.
		/// </summary>
		/// <param name="buffer">Buffer containing the data.</param>
		/// <returns>Number of bytes that are truly decoded.</returns>
		public override int Decode(byte[] buffer)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Decodes packet length from packet header.
		/// </summary>
		/// <param name="buffer">Buffer containing the packet.</param>
		/// <returns>Packet length.</returns>
		public override int GetPacketLength(byte[] buffer)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Decodes the packet.
		/// </summary>
		/// <param name="buffer">Buffer containing encoded packet.</param>
		/// <param name="contents">Buffer where to store packet contents.</param>
		/// <returns>Length of the SSH packet.</returns>
		public override int DecodePacket(byte[] buffer, out byte[] contents)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Encodes the SSH packet.
		/// </summary>
		/// <param name="packet">SSH packet contents.</param>
		/// <param name="packetLength">SSH packet contents length.</param>
		/// <param name="encodedPacket">Encoded packet buffer.</param>
		/// <returns>Length of the encoded SSH packet.</returns>
		/// <exception cref="SshException">There is not enough space in <paramref name="encodedPacket"/>.</exception>
		public override int EncodePacket(byte[] packet, int packetLength, byte[] encodedPacket)
		{
			if (startCompressionNextPacket)
			{
				try
				{
					encoder.PushInput(packet, 0, packetLength, Rebex.IO.Compression.CompressionFlush.Flush);

					if (!stringsWritten)
					{
						const int fakeStringLength = 2;
						const int fakeStringFlags = 0x789c;

						encodedPacket[5 + 0] = (fakeStringFlags >> 8) & 0xFF;
						encodedPacket[5 + 1] = (fakeStringFlags) & 0xFF;

						packetLength = encoder.TakeOutput(encodedPacket, 5 + fakeStringLength, encodedPacket.Length - (5 + fakeStringLength));
						packetLength += fakeStringLength;

						stringsWritten = true;
					}
					else
					{
						packetLength = encoder.TakeOutput(encodedPacket, 5, encodedPacket.Length - 5);
					}

					if (encoder.State != Rebex.IO.Compression.CompressionState.NeedsInput)
					{
						throw new SshException(SSO.C,
							"Error while compressing data.",
							new InvalidOperationException("Compressed block size too long."));
					}
				}
				catch (Exception ex)
				{
					throw new SshException(SSO.C, "Error while compressing data.", ex);
				}
			}
			else
			{
				Array.Copy(packet, 0, encodedPacket, 5, packetLength);
			}

			var paddedLength = ((packetLength + 5 - 1) / this.blockLength + 1) * this.blockLength;
			var paddingLength = paddedLength - packetLength - 5;

			// padding must be at least 4 bytes
			if (paddingLength < 4)
			{
				paddedLength += this.blockLength;
				paddingLength += this.blockLength;
			}

			// 5 => packet length (4) + padding length (1)
			// 1 => padding
			var splPackLength = packetLength + paddingLength + 1;
			if (splPackLength > (1 << 24) - 1)
				throw new SshException(SSO.A, string.Format("Attempt to send a packet that is too long - {0} bytes.", splPackLength));

			encodedPacket[0] = (byte)((splPackLength >> 24) & 0xFF);
			encodedPacket[1] = (byte)((splPackLength >> 16) & 0xFF);
			encodedPacket[2] = (byte)((splPackLength >> 8) & 0xFF);
			encodedPacket[3] = (byte)((splPackLength) & 0xFF);

			encodedPacket[4] = (byte)paddingLength;
			Helpers.BinaryHelper.FillRandom(encodedPacket, packetLength + 5, paddingLength);

			var calculatedMac = GetMac(encodedPacket, 0, paddedLength);

			calculatedMac.CopyTo(encodedPacket, paddedLength);

			cipher.TransformBlock(encodedPacket, 0, paddedLength, encodedPacket, 0);

			return paddedLength + macLength;
		}

		/// <summary>
		/// Stops the current algorithm.
		/// </summary>
		public override void DestroyState()
		{
			cipher.Dispose();

			base.DestroyState();
		}
	}
}
