using System;

namespace Rebex.Net
{
	/// <summary>
	/// Represents an algorithm for encoding and decoding SSH packets.
	/// </summary>
	internal abstract class SshPacketCodec
	{
		/// <summary>
		/// Gets number of processed (encoded or decoded) packets.
		/// </summary>
		public abstract uint PacketCount { get; }

		/// <summary>
		/// Decodes the first block of connection packet.
		/// </summary>
		/// <param name="buffer">Buffer containing the data to decode.</param>
		/// <returns>Number of bytes that are truly decoded.</returns>
		public abstract int Decode(byte[] buffer);

		/// <summary>
		/// Decodes the packet header and gets the total packet length.
		/// </summary>
		/// <param name="buffer">Buffer containing the packet.</param>
		/// <returns>Packet length.</returns>
		public abstract int GetPacketLength(byte[] buffer);

		/// <summary>
		/// Decodes the buffer and returns the internal packet content.
		/// </summary>
		/// <param name="buffer">The buffer to decode.</param>
		/// <param name="decoded">The buffer containing the packet contents.</param>
		/// <returns>Number of bytes in valid contents.</returns>
		public abstract int DecodePacket(byte[] buffer, out byte[] decoded);

		/// <summary>
		/// Encodes the packet.
		/// </summary>
		/// <param name="packet">The buffer containing the packet contents.</param>
		/// <param name="length">The packed contents length.</param>
		/// <param name="encoded">The buffer to store the encoded data in.</param>
		/// <returns>Length of the encoded packet.</returns>
		/// <exception cref="SshException">There is not enough space in <paramref name="encoded"/>.</exception>
		public abstract int EncodePacket(byte[] packet, int length, byte[] encoded);

		/// <summary>
		/// Gets the algorithm block length.
		/// </summary>
		public abstract int BlockLength { get; }

		/// <summary>
		/// Gets a length of message authentication code.
		/// </summary>
		public abstract int MacLength { get; }

		/// <summary>
		/// Stops the current algorithm.
		/// </summary>
		public virtual void DestroyState()
		{
		}

		/// <summary>
		/// Sets the exepcted compression state.
		/// </summary>
		public virtual void SetCompressing()
		{
		}
	}
}
