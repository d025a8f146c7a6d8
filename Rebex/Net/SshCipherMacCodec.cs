using System;

using Rebex.Security.Cryptography;

using SD = System.Diagnostics;

namespace Rebex.Net
{
	/// <summary>
	/// Base hash MAC transform.
	/// </summary>
	internal abstract class SshCipherMacCodec : SshPacketCodec
	{
		// current packet count
		private uint packetCount;

		// block cipher transform
		private readonly System.Security.Cryptography.ICryptoTransform cipher;

		// mac transform
		private readonly Rebex.Security.Cryptography.IHashTransform mac;

		private readonly int macLength;

		private readonly int blockLength;

		// buffers
		private readonly byte[] macBuffer = new byte[4];


		/// <summary>
		/// Creates packet encoder instance.
		/// </summary>
		/// <param name="previous">Previous transform instance.</param>
		/// <param name="mac">HASH MAC algorithm instance.</param>
		/// <param name="cipher">Block cipher instance.</param>
		public SshCipherMacCodec(SshPacketCodec previous, Rebex.Security.Cryptography.IHashTransform mac, System.Security.Cryptography.ICryptoTransform cipher)
		{
			packetCount = previous.PacketCount;
			this.mac = mac;
			macLength = this.mac.HashSize / 8;
			blockLength = Math.Max(8, cipher.InputBlockSize);
			this.cipher = cipher;
		}


		/// <summary>
		/// Gets number of processed (encoded or decoded) packets.
		/// </summary>
		public override uint PacketCount
		{
			get { return packetCount; }
		}

		/// <summary>
		/// Gets the algorithm block length.
		/// </summary>
		public override int BlockLength
		{
			get { return blockLength; }
		}

		/// <summary>
		/// Gets a length of message authentication code.
		/// </summary>
		public override int MacLength
		{
			get { return macLength; }
		}

		/// <summary>
		/// Calculates an MAC for a packet.
		/// </summary>
		/// <param name="packet">Packet contents.</param>
		/// <param name="packetStart">Packet start.</param>
		/// <param name="packetCount">Packet contents count.</param>
		/// <returns>Packet's MAC.</returns>
		public byte[] GetMac(byte[] packet, int packetStart, int packetCount)
		{
			this.packetCount++;

			this.macBuffer[0] = (byte)((this.packetCount >> 24) & 0xFF);
			this.macBuffer[1] = (byte)((this.packetCount >> 16) & 0xFF);
			this.macBuffer[2] = (byte)((this.packetCount >> 8) & 0xFF);
			this.macBuffer[3] = (byte)(this.packetCount & 0xFF);

			mac.Reset();
			mac.Process(macBuffer, 0, 4);
			mac.Process(packet, packetStart, packetCount);

			var calculatedMac = mac.GetHash();

			return calculatedMac;
		}

		/// <summary>
		/// Stops the current algorithm.
		/// </summary>
		public override void DestroyState()
		{
			mac.Dispose();
			cipher.Dispose();

			base.DestroyState();
		}
	}
}
