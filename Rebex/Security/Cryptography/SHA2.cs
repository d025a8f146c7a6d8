/*
 * Implements block hashing in two layers: HashTransform buffers input into fixed-size blocks,
 * keeps a running bit count, and at the end appends padding and a big-endian length field, while
 * subclasses supply the block size, the length-field size, the compression step and the output
 * encoding. Sha256Transform provides a 64-byte block, an 8-byte length field and a 64-round
 * compression over eight 32-bit state words, in a 256-bit or a 224-bit variant. Callers feed data
 * with Process, read the digest once with GetHash, and call Reset before hashing new data.
 */
using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	internal abstract class HashTransform : IHashTransform, IDisposable
	{
		/// <summary>
		/// Gets a hash size in bits.
		/// </summary>
		public abstract int HashSize { get; }

		/// <summary>
		/// Holds a partial block between Process calls; blockSize counts its filled bytes and stays
		/// below BlockSize after each Process.
		/// </summary>
		private byte[] block;
		private int blockSize;
		/// <summary>
		/// High 64 bits of the message bit length, incremented on carry from dataBitLen; written
		/// out only when the length field is 16 bytes.
		/// </summary>
		private UInt64 dataLen;
		/// <summary>
		/// Low 64 bits of the message bit length.
		/// </summary>
		private UInt64 dataBitLen;

		protected abstract int BlockSize { get; }

		protected HashTransform()
			: base()
		{
			// Runs during base construction before subclass fields are set, so a BlockSize
			// override must not depend on instance state; Sha256Transform returns a constant.
			this.block = new byte[this.BlockSize];
		}

		/// <summary>
		/// Writes input data. This method can be called multiple times, don't forget to call <see cref="GetHash"/> afterwards and
		/// to destroy the object afterwards.
		/// </summary>
		public void Process(byte[] buffer, int offset, int count)
		{
			// Bit count of this chunk, e.g. count 100 adds 800; a sum smaller than the addend
			// means the 64-bit counter wrapped, which carries into dataLen or, with an 8-byte
			// length field, is an error.
			UInt64 newbits = (UInt64)count << 3;

			this.dataBitLen += newbits;
			if (this.dataBitLen < newbits)
			{
				if (this.PaddingLength == 8 || this.dataLen == UInt64.MaxValue)
				{
					throw new InvalidOperationException("Data too long.");
				}
				this.dataLen++;
			}

			// complete the pending block first
			if (this.blockSize > 0 && this.blockSize + count >= this.BlockSize)
			{
				int toProcess = this.BlockSize - this.blockSize;
				Buffer.BlockCopy(buffer, offset, this.block, this.blockSize, toProcess);
				offset += toProcess;
				count -= toProcess;

				this.Transform(this.block, 0);
				this.blockSize = 0;
			}

			while (count > 0)
			{
				// Whole blocks are compressed straight from the caller's buffer without copying.
				if (count >= this.BlockSize)
				{
					this.Transform(buffer, offset);
					offset += this.BlockSize;
					count -= this.BlockSize;
				}
				else
				{
					// pokud se nam vejdou vsechna data, prekopirujeme je do bufferu a skoncime
					Buffer.BlockCopy(buffer, offset, this.block, this.blockSize, count);
					this.blockSize += count;
					count = 0;
				}
			}
		}

		#region GetHash

		/// <summary>
		/// Computes and gets resulting hash. Call exactly once after you call one or more call of the <see cref="Process(byte[],int,int)"/>.
		/// </summary>
		public byte[] GetHash()
		{
			// The 0x80 marker byte is always written; blockSize is below BlockSize here, so the
			// index is in range.
			this.block[this.blockSize++] = 0x80;

			// skontrolovat, ci sa viesot vojde do posledneho bloku
			if (this.blockSize > this.BlockSize - this.PaddingLength)
			{
				// With 64-byte blocks and an 8-byte length field, 56 pending bytes become 57 after
				// the marker, more than 56, so the rest is zeroed, compressed, and the length goes
				// into a fresh block; 55 pending bytes would still fit.
				Array.Clear(this.block, this.blockSize, this.BlockSize - this.blockSize);
				this.Transform(this.block, 0);
				this.blockSize = 0;
			}

			// Zero-fill between the padding marker and the length field.
			Array.Clear(this.block, this.blockSize, this.BlockSize - this.PaddingLength - this.blockSize);

			if (this.PaddingLength == 16 /*see SHA512*/)
			{
				// A 16-byte length field takes dataLen in its upper half, zeroed when no carry
				// occurred.
				if (this.dataLen == 0)
					Array.Clear(this.block, this.BlockSize - 16, 8);
				else
					this.ToPublic(this.block, this.BlockSize - 16, this.dataLen);
			}

			// The low 64 bits of the bit count fill the last 8 bytes big-endian; compressing this
			// block finishes the digest, after which the state is consumed and Reset is needed
			// before reuse.
			this.ToPublic(this.block, this.BlockSize - 8, this.dataBitLen);

			this.Transform(this.block, 0);

			return this.PostHash();
		}

		#endregion

		protected abstract int PaddingLength { get; }

		protected abstract void Transform(byte[] buffer, int offset);
		protected abstract byte[] PostHash();

		/// <summary>
		/// Writes a 32-bit value most significant byte first; e.g. 0x01020304 becomes 01 02 03 04.
		/// </summary>
		internal void ToPublic(byte[] buffer, int offset, uint value)
		{
			buffer[offset++] = (byte)(value >> 24);
			buffer[offset++] = (byte)(value >> 16);
			buffer[offset++] = (byte)(value >> 8);
			buffer[offset] = (byte)(value);
		}

		/// <summary>
		/// 64-bit form of the same big-endian write.
		/// </summary>
		internal void ToPublic(byte[] buffer, int offset, ulong value)
		{
			buffer[offset++] = (byte)(value >> 56);
			buffer[offset++] = (byte)(value >> 48);
			buffer[offset++] = (byte)(value >> 40);
			buffer[offset++] = (byte)(value >> 32);
			buffer[offset++] = (byte)(value >> 24);
			buffer[offset++] = (byte)(value >> 16);
			buffer[offset++] = (byte)(value >> 8);
			buffer[offset] = (byte)(value);
		}

		#region Reset

		/// <summary>
		/// Cleans and resets the structure to the initial state. You need to call this before you start hashing a new data
		/// </summary>
		public virtual void Reset()
		{
			this.blockSize = 0;
			this.dataLen = 0;
			this.dataBitLen = 0;
			Array.Clear(this.block, 0, this.block.Length);
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Clears the object.
		/// </summary>
		public void Dispose()
		{
			// Disposal only resets, which clears buffered input and, through the virtual Reset,
			// any subclass state.
			this.Reset();
		}

		#endregion
	}

	/// <summary>
	/// SHA-256 and SHA-224 hash transform.
	/// </summary>
	internal class Sha256Transform : HashTransform
	{
		/// <summary>
		/// Per-round constants, indexed by round number 0 to 63 in Transform.
		/// </summary>
		private static readonly uint[] RoundConstants = new uint[]
		{
			1116352408u, 1899447441u, 3049323471u, 3921009573u, 961987163u, 1508970993u, 2453635748u, 2870763221u,
			3624381080u, 310598401u, 607225278u, 1426881987u, 1925078388u, 2162078206u, 2614888103u, 3248222580u,
			3835390401u, 4022224774u, 264347078u, 604807628u, 770255983u, 1249150122u, 1555081692u, 1996064986u,
			2554220882u, 2821834349u, 2952996808u, 3210313671u, 3336571891u, 3584528711u, 113926993u, 338241895u,
			666307205u, 773529912u, 1294757372u, 1396182291u, 1695183700u, 1986661051u, 2177026350u, 2456956037u,
			2730485921u, 2820302411u, 3259730800u, 3345764771u, 3516065817u, 3600352804u, 4094571909u, 275423344u,
			430227734u, 506948616u, 659060556u, 883997877u, 958139571u, 1322822218u, 1537002063u, 1747873779u,
			1955562222u, 2024104815u, 2227730452u, 2361852424u, 2428436474u, 2756734187u, 3204031479u, 3329325298u
		};

		private uint state0;
		private uint state1;
		private uint state2;
		private uint state3;
		private uint state4;
		private uint state5;
		private uint state6;
		private uint state7;
		/// <summary>
		/// Message schedule of 64 words, rebuilt from each block.
		/// </summary>
		private uint[] schedule;
		private bool is256;
		private int hashSize;

		public Sha256Transform(bool is256)
		{
			this.is256 = is256;
			this.hashSize = is256 ? 256 : 224;
			// Allocated before Reset, because the overriding Reset clears this array.
			this.schedule = new uint[64];
			this.Reset();
		}

		public override int HashSize
		{
			get { return this.hashSize; }
		}

		protected override int BlockSize
		{
			get { return 64; }
		}

		protected override int PaddingLength
		{
			get { return 8; }
		}

		protected override byte[] PostHash()
		{
			// 28 bytes when is256 is false, since state7 is left out; 32 bytes otherwise.
			byte[] hash = new byte[this.HashSize / 8];
			this.ToPublic(hash, 0, this.state0);
			this.ToPublic(hash, 4, this.state1);
			this.ToPublic(hash, 8, this.state2);
			this.ToPublic(hash, 12, this.state3);
			this.ToPublic(hash, 16, this.state4);
			this.ToPublic(hash, 20, this.state5);
			this.ToPublic(hash, 24, this.state6);
			if (this.is256)
				this.ToPublic(hash, 28, this.state7);

			return hash;
		}

		private static uint ReadUInt32(byte[] buffer, ref int offset)
		{
			// Big-endian read of four bytes that advances offset, so Transform can read 16 words
			// in a row.
			uint value = (uint)((buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3]);
			offset += 4;
			return value;
		}

		private static uint RotateRight(uint value, int bits)
		{
			return (value >> bits) | (value << (32 - bits));
		}

		public override void Reset()
		{
			base.Reset();
			Array.Clear(this.schedule, 0, this.schedule.Length);

			// The two variants start from different initial words; the rest of the algorithm is
			// shared.
			if (this.is256)
			{
				this.state0 = 1779033703u;
				this.state1 = 3144134277u;
				this.state2 = 1013904242u;
				this.state3 = 2773480762u;
				this.state4 = 1359893119u;
				this.state5 = 2600822924u;
				this.state6 = 528734635u;
				this.state7 = 1541459225u;
			}
			else
			{
				this.state0 = 3238371032u;
				this.state1 = 914150663u;
				this.state2 = 812702999u;
				this.state3 = 4144912697u;
				this.state4 = 4290775857u;
				this.state5 = 1750603025u;
				this.state6 = 1694076839u;
				this.state7 = 3204075428u;
			}
		}

		protected override void Transform(byte[] buffer, int offset)
		{
			for (int i = 0; i < 16; i++)
				this.schedule[i] = ReadUInt32(buffer, ref offset);

			// Expands the 16 input words to 64; each new word mixes the words 2, 7, 15 and 16
			// positions back.
			for (int i = 16; i < 64; i++)
			{
				uint w2 = this.schedule[i - 2];
				uint w15 = this.schedule[i - 15];
				uint sigma1 = RotateRight(w2, 17) ^ RotateRight(w2, 19) ^ (w2 >> 10);
				uint sigma0 = RotateRight(w15, 7) ^ RotateRight(w15, 18) ^ (w15 >> 3);
				this.schedule[i] = sigma1 + this.schedule[i - 7] + sigma0 + this.schedule[i - 16];
			}

			uint workA = this.state0;
			uint workB = this.state1;
			uint workC = this.state2;
			uint workD = this.state3;
			uint workE = this.state4;
			uint workF = this.state5;
			uint workG = this.state6;
			uint workH = this.state7;

			for (int i = 0; i < 64; i++)
			{
				// The choice term is written as ((e & (f ^ g)) ^ g), equal to (e & f) ^ (~e & g),
				// and the majority term in temp2 uses OR yet equals the usual XOR form; all
				// additions wrap modulo 2^32.
				uint temp1 = workH
					+ (RotateRight(workE, 6) ^ RotateRight(workE, 11) ^ RotateRight(workE, 25))
					+ ((workE & (workF ^ workG)) ^ workG)
					+ RoundConstants[i]
					+ this.schedule[i];
				uint temp2 = (RotateRight(workA, 2) ^ RotateRight(workA, 13) ^ RotateRight(workA, 22))
					+ ((workA & (workB | workC)) | (workB & workC));

				workH = workG;
				workG = workF;
				workF = workE;
				workE = workD + temp1;
				workD = workC;
				workC = workB;
				workB = workA;
				workA = temp1 + temp2;
			}

			// Adds the working variables back into the state, carrying the result into the next
			// block.
			this.state0 += workA;
			this.state1 += workB;
			this.state2 += workC;
			this.state3 += workD;
			this.state4 += workE;
			this.state5 += workF;
			this.state6 += workG;
			this.state7 += workH;
		}
	}
}
