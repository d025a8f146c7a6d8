using System;
using System.Security.Cryptography;

using Rebex.IO.Compression;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// Represents an algorithm for decoding SSH packets.
	/// </summary>
	internal class SshPacketDecoder : SshCipherMacCodec
	{
		// block cipher
		private System.Security.Cryptography.ICryptoTransform cipher;

		// block length
		private int macLength;
		private int blockLength;

		// buffer length
		private int bufferLength = -1;
		private int bufferPad;

		// should the compression start in the next packet
		private bool startDecompressionNextPacket;
		private byte[] decodedPacket = new byte[0];

		// decompression decoder
		private readonly Rebex.IO.Compression.DeflateDecompressor decoder;

		private bool stringsRead;

		/// <summary>
		/// Creates packet decoder instance.
		/// </summary>
		/// <param name="previous">Previous transform instance.</param>
		/// <param name="mac">HASH MAC algorithm instance.</param>
		/// <param name="cipher">Block cipher instance.</param>
		/// <param name="useDecompression">Whether to use DEFLATE decompression.</param>
		public SshPacketDecoder(SshPacketCodec previous, Rebex.Security.Cryptography.IHashTransform mac, System.Security.Cryptography.ICryptoTransform cipher, bool useDecompression)
			: base(previous, mac, cipher)
		{
			this.cipher = cipher;
			this.macLength = mac.HashSize / 8;
			this.blockLength = Math.Max(this.cipher.InputBlockSize, 8);

			if (useDecompression)
			{
				decoder = new Rebex.IO.Compression.DeflateDecompressor();

				var previousPacketDecoder = previous as SshPacketDecoder;

				if (previousPacketDecoder != null)
					startDecompressionNextPacket = previousPacketDecoder.startDecompressionNextPacket;
			}
		}

		/// <summary>
		/// Sets the exepcted compression state.
		/// </summary>
		public override void SetCompressing()
		{
			if (decoder != null)
				startDecompressionNextPacket = true;
		}


		/// <summary>
		/// Decodes first block of incoming encoded message.
		/// </summary>
		/// <param name="buffer">Buffer containing the data.</param>
		public override int Decode(byte[] buffer)
		{
			if (bufferLength >= 0)
				throw new InvalidOperationException("Invalid decoder state.");

			try
			{
				var decodedBytes = cipher.TransformBlock(buffer, 0, blockLength, buffer, 0);
				return blockLength;
			}
			catch (Exception ex)
			{
				throw new SshException(SSO.R, "Error while decrypting data.", ex);
			}
		}

		/// <summary>
		/// Decodes packet length from packet header.
		/// </summary>
		/// <param name="buffer">Buffer containing the packet.</param>
		/// <returns>Packet length.</returns>
		public override int GetPacketLength(byte[] buffer)
		{
			if (buffer[0] != 0)
				throw new SshException(SSO.A, "Received invalid packet.");

			var decodedPacketLength = (buffer[1] << 16) + (buffer[2] << 8) + buffer[3];
			bufferPad = buffer[4];
			if (bufferPad < 4) // 4 bytes => 1 (padding length) + 3 (minimum padding)
				throw new SshException(SSO.A, "Received invalid packet.");

			// 5 => packet length (4) + padding length (1)
			// bufferPad => padding length
			var payloadLength = decodedPacketLength - bufferPad - 1;
			if (payloadLength < 1) // 1 => decoded packet must contain at least message code
				throw new SshException(SSO.A, "Received invalid packet.");

			bufferLength = payloadLength;

			return decodedPacketLength + 4 + macLength;
		}

		/// <summary>
		/// Decodes packet contents.
		/// </summary>
		/// <param name="buffer">Buffer containing encoded packet.</param>
		/// <param name="packetContents">Buffer where to store packet contents.</param>
		/// <returns>Length of the SSH packet.</returns>
		public override int DecodePacket(byte[] buffer, out byte[] packetContents)
		{
			if (bufferLength < 0)
				throw new InvalidOperationException("Invalid decoder state.");

			// decodes the full packet (effectively reducing latency)
			var blockToDecodeLength = bufferLength + bufferPad + 5 - blockLength;
			if (blockToDecodeLength > 0)
			{
				try
				{
					var decodedBytes = cipher.TransformBlock(buffer, blockLength, blockToDecodeLength, buffer, blockLength);
				}
				catch (Exception ex)
				{
					throw new SshException(SSO.R, "Error while decrypting data.", ex);
				}
			}


			bool compMac = false;

			var calculatedMac = GetMac(buffer, 0, blockToDecodeLength + blockLength);
			for (var j = 0; j < this.macLength; j++)
			{
				compMac |= calculatedMac[j] != buffer[blockToDecodeLength + blockLength + j];
			}

			if (compMac)
				throw new SshException(SSO.R, "Message authentication code is invalid.");

			int length;
			if (!startDecompressionNextPacket)
			{
				// copy the payload into the packet contents buffer
				if (decodedPacket.Length < this.bufferLength)
					decodedPacket = new byte[(this.bufferLength + 8191) & ~(4096 - 1)];

				Array.Copy(buffer, 5, decodedPacket, 0, this.bufferLength);

				length = bufferLength;
			}
			else
			{
				// packetContents = decoder buffer
				try
				{
					length = 0;

					if (!stringsRead)
					{
						// skip zlib headers (2 bytes) at the beginning of stream
						decoder.PushInput(buffer, 5 + 2, bufferLength - 2, Rebex.IO.Compression.CompressionFlush.None);
						stringsRead = true;
					}
					else
					{
						decoder.PushInput(buffer, 5, bufferLength, Rebex.IO.Compression.CompressionFlush.None);
					}

					for (; ; )
					{
						length += decoder.TakeOutput(decodedPacket, length, decodedPacket.Length - length);

						if (decoder.State == Rebex.IO.Compression.CompressionState.NeedsInput)
							break;

						if (length == decodedPacket.Length)
						{
							// resize the decompression buffer - pad to 8 kB
							var b = decodedPacket;
							decodedPacket = new byte[(length + 8191) & ~(4096 - 1)];
							Array.Copy(b, 0, decodedPacket, 0, length);
						}
					}



				}
				catch (Exception ex)
				{
					throw new SshException(SSO.Q, "Error while decompressing data.", ex);
				}
			}

			bufferLength = -1;
			packetContents = this.decodedPacket;

			return length;
		}

		/// <summary>
		/// Encodes the buffer.
		/// </summary>
		public override int EncodePacket(byte[] buffer, int length, byte[] encodedData)
		{
			throw new NotSupportedException();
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
