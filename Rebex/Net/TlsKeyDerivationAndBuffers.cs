/*
 * Derives TLS and SSL 3.0 key material and provides the byte buffers and helpers that this
 * derivation relies on. A TlsMasterSecretSource turns a pre-master secret and a seed into a master
 * secret. It does so either by running TlsPrf itself, which chains TlsPHash instances over HMAC,
 * or by handing the work to a KeyMaterialDeriver. TlsPHash and Ssl3KeyDerivation build output in
 * whole hash blocks inside a GrowableBuffer and hand out exactly the bytes requested, keeping any
 * surplus for the next call until Reset. The file also defines a locked ring buffer, the SSL 3.0
 * pad-based MAC, a pooled random filler and a network exception whose extra details live in
 * Exception.Data.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Rebex.Net;
using Rebex.IO;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// Base exception for network sessions. Its Status, ProtocolCode and ProtocolMessage are kept
	/// as entries in Exception.Data instead of fields, and only derived classes can set them.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class NetworkSessionException : Exception
	{
		public NetworkSessionException(string message)
			: this(message, null)
		{
		}

		public NetworkSessionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected NetworkSessionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public NetworkSessionExceptionStatus Status
		{
			get
			{
				// Data may hold nothing or a value of another type under this key; both cases fall
				// through to UnclassifiableError instead of failing a cast.
				object status = Data["Status"];
				if (status is NetworkSessionExceptionStatus)
				{
					return (NetworkSessionExceptionStatus)status;
				}

				return NetworkSessionExceptionStatus.UnclassifiableError;
			}
			protected set
			{
				Data["Status"] = value;
			}
		}

		public string ProtocolCode
		{
			get
			{
				// The "as" cast yields null when the entry is missing or is not a string.
				return Data["ProtocolCode"] as string;
			}
			protected set
			{
				Data["ProtocolCode"] = value;
			}
		}

		public string ProtocolMessage
		{
			get
			{
				return Data["ProtocolMessage"] as string;
			}
			protected set
			{
				Data["ProtocolMessage"] = value;
			}
		}
	}
}


namespace Rebex.IO
{
	/// <summary>
	/// MemoryStream used as a FIFO byte queue: callers append with Write, read a prefix with
	/// GetRange and drop it with Discard.
	/// </summary>
	internal class GrowableBuffer : MemoryStream
	{
		public GrowableBuffer()
			:
			base()
		{
		}

		public GrowableBuffer(int capacity)
			:
			base(capacity)
		{
		}

		public byte this[int index]
		{
			get
			{
				// GetBuffer exposes the whole backing array, so this reads raw storage without
				// comparing index to Length.
				return GetBuffer()[index];
			}
		}

		/// <summary>
		/// Removes count bytes from the front and shifts the rest to offset zero. Example: Length
		/// 10 and count 4 moves bytes 4..9 to 0..5, leaving Length 6. SetLength pulls Position back
		/// to the new length, so later Write calls keep appending at the end.
		/// </summary>
		public void Discard(int count)
		{
			// count must lie in 0..Length; discarding exactly Length empties the buffer.
			if (count < 0) throw new ArgumentException();
			if (count > this.Length) throw new ArgumentException();

			int remaining = (int)this.Length - count;
			if (remaining == 0)
			{
				//better to avoid array operation
				SetLength(0);
			}
			else
			{
				byte[] buffer = GetBuffer();
				Array.Copy(buffer, count, buffer, 0, remaining);
				SetLength(remaining);
			}
		}

		/// <summary>
		/// Copies count bytes starting at offset into a new array without changing the buffer. The
		/// range must end at or before Length.
		/// </summary>
		public byte[] GetRange(int offset, int count)
		{

			if (offset + count > this.Length) throw new ArgumentException();
			byte[] buffer = GetBuffer();
			byte[] result = new byte[count];
			Array.Copy(buffer, offset, result, 0, count);
			return result;
		}

		public void Clear()
		{
			// Truncating to zero also moves Position back to 0, so the next Write starts at the
			// front of the backing array.
			SetLength(0);
		}
	}
}


namespace Rebex.Security.Cryptography {
    /// <summary>
    /// Abstract source of a TLS master secret. Implementations also own whatever secret material
    /// Dispose releases.
    /// </summary>
    internal abstract class TlsMasterSecretSource : IDisposable
    {
        protected const string MasterSecretLabel = "master secret";

        /// <summary>
        /// Protocol values are compared numerically against this value: anything below it is
        /// treated as pre-TLS 1.2.
        /// </summary>
        protected const int Tls12Version = 771;

        public abstract byte[] DeriveMasterSecret(TlsProtocol protocol, SignatureHashAlgorithm hashAlgorithm, byte[] seed);

        public abstract void Dispose();
    }
}


namespace Rebex.Security.Cryptography {
    /// <summary>
    /// Holds the raw pre-master secret bytes and derives the master secret from them with TlsPrf.
    /// </summary>
    internal class TlsPreMasterSecret : TlsMasterSecretSource
    {
        private readonly byte[] secret;

        public TlsPreMasterSecret(byte[] secret)
        {
            // The array is stored by reference, so Dispose zeroes the caller's array, and Secret
            // returns zeros afterwards.
            this.secret = secret;
        }

        public byte[] Secret
        {
            get
            {
                return secret;
            }
        }

        public override byte[] DeriveMasterSecret(TlsProtocol protocol, SignatureHashAlgorithm hashAlgorithm, byte[] seed)
        {
            // Before TLS 1.2 the PRF is always the combined MD5/SHA-1 construction, whatever hash
            // the caller passed.
            if ((int)protocol < Tls12Version)
            {
                hashAlgorithm = SignatureHashAlgorithm.MD5SHA1;
            }

            // A new TlsPrf is built for each call, so repeated calls with the same seed yield the
            // same 48-byte master secret.
            TlsPrf prf = new TlsPrf(hashAlgorithm, secret, MasterSecretLabel, seed);
            try
            {
                return prf.GetBytes(48);
            }
            finally
            {
                // Reset runs even when GetBytes throws and drops any PRF output still buffered.
                prf.Reset();
            }
        }

        public override void Dispose()
        {
            Array.Clear(secret, 0, secret.Length);
        }
    }
}


namespace Rebex.Security.Cryptography {
    /// <summary>
    /// Hands master-secret derivation to a KeyMaterialDeriver as a "TLS_PRF" request, so this
    /// object never holds the pre-master secret itself.
    /// </summary>
    internal class TlsDerivedPreMasterSecret : TlsMasterSecretSource
    {
        private readonly KeyMaterialDeriver deriver;

        public TlsDerivedPreMasterSecret(KeyMaterialDeriver deriver)
        {
            this.deriver = deriver;
        }

        public override byte[] DeriveMasterSecret(TlsProtocol protocol, SignatureHashAlgorithm hashAlgorithm, byte[] seed)
        {
            KeyDerivationOptions keyDerivationOptions = new KeyDerivationOptions();
            keyDerivationOptions.KeyDerivationFunction = "TLS_PRF";
            keyDerivationOptions.Version = (int)protocol;
            // The handshake seed goes into the Secret option and the fixed label into Data.
            keyDerivationOptions.Secret = seed;
            keyDerivationOptions.Data = EncodingTools.ASCII.GetBytes(MasterSecretLabel);
            // A hash name is set only for TLS 1.2 and later; older versions leave HashAlgorithm
            // unset.
            if ((int)protocol >= Tls12Version)
            {
                keyDerivationOptions.HashAlgorithm = SR.ToAlgorithmName(hashAlgorithm.ToString());
            }

            return deriver.DeriveKeyMaterial(keyDerivationOptions);
        }

        public override void Dispose()
        {
            // Disposing this source also disposes the deriver it was given.
            deriver.Dispose();
        }
    }
}


namespace Rebex.Security.Cryptography {
    /// <summary>
    /// TLS P_hash expansion over HMAC. state starts as the seed, each step replaces it with
    /// HMAC(state), and the output block is HMAC(state plus seed). Output grows one hash length per
    /// step. Example with SHA-256: asking for 48 bytes runs two steps and produces 64 bytes. The
    /// caller gets 48 of them, and the other 16 stay buffered for the next call.
    /// </summary>
    internal class TlsPHash : DeriveBytes
    {
        private byte[] state;

        private byte[] seed;

        private IHashTransform hmac;

        private GrowableBuffer output;

        public TlsPHash(HashingAlgorithmId algorithmId, byte[] secret, byte[] seed)
        {
            HashingAlgorithm hashingAlgorithm = new HashingAlgorithm(algorithmId);
            hashingAlgorithm.KeyMode = HashingAlgorithmKeyMode.HMAC;
            hashingAlgorithm.SetKey(secret);
            this.hmac = hashingAlgorithm.CreateTransform();
            this.seed = seed;
            output = new GrowableBuffer();
            Reset();
        }

        public override void Reset()
        {
            output.Clear();
            // Restarting from the seed makes the next GetBytes repeat the sequence from its first
            // byte.
            this.state = seed;
        }

        public override byte[] GetBytes(int count)
        {
            while (output.Length < count)
            {
                hmac.Process(state, 0, state.Length);
                state = hmac.GetHash();
                // The transform is reset after every GetHash so each HMAC starts fresh under the
                // same key.
                hmac.Reset();
                hmac.Process(state, 0, state.Length);
                hmac.Process(seed, 0, seed.Length);
                byte[] hash = hmac.GetHash();
                hmac.Reset();
                output.Write(hash, 0, hash.Length);
            }

            // Bytes handed out are discarded, so consecutive calls return consecutive slices of
            // one stream.
            byte[] array = output.GetRange(0, count);
            output.Discard(count);
            return array;
        }

        public void Release()
        {
            hmac.Dispose();
            state = null;
            seed = null;
        }
    }
}


namespace Rebex.Security.Cryptography {
    /// <summary>
    /// TLS PRF front end. It prepends the ASCII label to the seed and runs either one P_hash for
    /// SHA-256/384/512, or MD5 and SHA-1 P_hash streams XORed together for MD5SHA1.
    /// </summary>
    internal class TlsPrf : DeriveBytes
    {
        private const HashingAlgorithmId Md5PHashAlgorithmId = (HashingAlgorithmId)65543;

        private readonly SignatureHashAlgorithm hashAlgorithm;

        private readonly TlsPHash prf;

        private readonly TlsPHash md5Prf;

        private readonly TlsPHash sha1Prf;

        public TlsPrf(SignatureHashAlgorithm hashAlgorithm, byte[] secret, string label, byte[] seed)
        {
            this.hashAlgorithm = hashAlgorithm;
            byte[] bytes = EncodingTools.ASCII.GetBytes(label);
            byte[] array = new byte[bytes.Length + seed.Length];
            Array.Copy(bytes, 0, array, 0, bytes.Length);
            Array.Copy(seed, 0, array, bytes.Length, seed.Length);
            if (this.hashAlgorithm != SignatureHashAlgorithm.MD5SHA1)
            {
                HashingAlgorithmId hashAlgorithmId;
                switch (hashAlgorithm)
                {
                    case SignatureHashAlgorithm.SHA256:
                        hashAlgorithmId = HashingAlgorithmId.SHA256;
                        break;
                    case SignatureHashAlgorithm.SHA384:
                        hashAlgorithmId = HashingAlgorithmId.SHA384;
                        break;
                    case SignatureHashAlgorithm.SHA512:
                        hashAlgorithmId = HashingAlgorithmId.SHA512;
                        break;
                    default:
                        // Any hash other than MD5SHA1, SHA256, SHA384 or SHA512 fails here with an
                        // InternalError alert.
                        throw new TlsException(AlertDescription.InternalError, "Unsupported algorithm.");
                }
                prf = new TlsPHash(hashAlgorithmId, secret, array);
                return;
            }
            // The secret is split into two halves of ceil(length/2) bytes, one for each hash.
            // Example: 48 bytes gives halves 0..23 and 24..47. With 47 bytes both halves are 24
            // bytes long and share byte 23.
            int num = (secret.Length + 1) / 2;
            byte[] array2 = new byte[num];
            byte[] array3 = new byte[num];
            Array.Copy(secret, 0, array2, 0, num);
            Array.Copy(secret, secret.Length - num, array3, 0, num);
            md5Prf = new TlsPHash(Md5PHashAlgorithmId, array2, array);
            sha1Prf = new TlsPHash(HashingAlgorithmId.SHA1, array3, array);
        }

        public override void Reset()
        {
            if (hashAlgorithm != SignatureHashAlgorithm.MD5SHA1)
            {
                // Only one branch's fields are set, so the other pair stays null and is never
                // touched.
                prf?.Reset();
                return;
            }

            md5Prf.Reset();
            sha1Prf.Reset();
        }

        public override byte[] GetBytes(int cb)
        {
            if (hashAlgorithm != SignatureHashAlgorithm.MD5SHA1)
            {
                return prf.GetBytes(cb);
            }

            // Both streams advance by cb bytes, which keeps them aligned for the byte-wise XOR
            // below.
            byte[] bytes = md5Prf.GetBytes(cb);
            byte[] bytes2 = sha1Prf.GetBytes(cb);
            byte[] array = new byte[cb];
            for (int i = 0; i < cb; i++)
            {
                array[i] = (byte)(bytes[i] ^ bytes2[i]);
            }

            return array;
        }

        public void Release()
        {
        }
    }
}


namespace Rebex.Helpers {
    /// <summary>
    /// Fixed-capacity ring buffer of bytes. Data lives from readPosition for count bytes and wraps
    /// at the end of the array. Write and Read lock on syncRoot.
    /// </summary>
    internal class CircularBuffer
    {
        private readonly byte[] buffer;

        /// <summary>
        /// Index of the oldest unread byte, always below the capacity.
        /// </summary>
        private int readPosition;

        private int count;

        private readonly object syncRoot = new object();

        public CircularBuffer(int capacity)
        {
            buffer = new byte[capacity];
        }

        public int Capacity
        {
            get
            {
                return buffer.Length;
            }
        }

        public int FreeSpace
        {
            get
            {
                return buffer.Length - count;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }
        }

        public void Write(byte[] data, int offset, int length)
        {
            lock (syncRoot)
            {
                // Writes are all-or-nothing: data longer than the free space throws, and nothing
                // is copied.
                if (length > FreeSpace) throw new InvalidOperationException("Not enough space in the buffer.");
                // The write position is the first slot after the stored data, taken modulo
                // capacity. Example: capacity 8, readPosition 6 and count 1 give slot 7. Writing 3
                // bytes then puts one byte at 7 and two at 0..1.
                int num = (readPosition + count) % buffer.Length;
                count += length;
                int num2 = buffer.Length - num;
                if (length <= num2)
                {
                    Array.Copy(data, offset, buffer, num, length);
                    return;
                }

                Array.Copy(data, offset, buffer, num, num2);
                Array.Copy(data, offset + num2, buffer, 0, length - num2);
            }
        }

        public int Read(byte[] data, int offset, int length)
        {
            lock (syncRoot)
            {
                // Reads may return fewer bytes than asked for, and they return 0 when the buffer
                // is empty.
                length = Math.Min(length, count);
                if (length == 0)
                {
                    return 0;
                }

                int num = buffer.Length - readPosition;
                if (length <= num)
                {
                    Array.Copy(buffer, readPosition, data, offset, length);
                    readPosition = (readPosition + length) % buffer.Length;
                }
                else
                {
                    Array.Copy(buffer, readPosition, data, offset, num);
                    // When the read wraps, the new readPosition equals the number of bytes taken
                    // from the front. Example: capacity 8, readPosition 6, reading 4 copies slots
                    // 6..7, then 0..1, and leaves readPosition at 2.
                    readPosition = length - num;
                    Array.Copy(buffer, 0, data, offset + num, readPosition);
                }

                count -= length;
                return length;
            }
        }
    }
}


namespace Rebex.Security.Cryptography {
    /// <summary>
    /// SSL 3.0 key expansion. Round n hashes n copies of the byte 64+n, then the secret and seed,
    /// with SHA-1. It then hashes the secret and that SHA-1 result with MD5, giving 16 bytes per
    /// round.
    /// </summary>
    internal class Ssl3KeyDerivation : DeriveBytes
    {
        private byte[] seed;

        private byte[] secret;

        private IHashTransform md5;

        private IHashTransform sha1;

        private int round;

        private GrowableBuffer output = new GrowableBuffer();

        private byte[] label;

        public Ssl3KeyDerivation(byte[] secret, byte[] seed)
        {
            this.secret = secret;
            this.seed = seed;
            md5 = new HashingAlgorithm(HashingAlgorithmId.MD5).CreateTransform();
            sha1 = new HashingAlgorithm(HashingAlgorithmId.SHA1).CreateTransform();
            // The label holds at most 26 repeated bytes, which bounds how many rounds can run
            // between resets.
            label = new byte[26];
            Reset();
        }

        public override void Reset()
        {
            output.Clear();
            // Restarting at round 1 makes output repeat from the first block.
            round = 1;
        }

        public override byte[] GetBytes(int count)
        {
            while (output.Length < count)
            {
                for (int i = 0; i < round; i++)
                {
                    // Round 1 writes one byte 65, round 2 writes two bytes 66, and so on. Only the
                    // first round bytes are hashed.
                    label[i] = (byte)(64 + round);
                }

                sha1.Reset();
                sha1.Process(label, 0, round);
                sha1.Process(secret, 0, secret.Length);
                sha1.Process(seed, 0, seed.Length);
                md5.Reset();
                md5.Process(secret, 0, secret.Length);
                md5.Process(sha1.GetHash(), 0, 20);
                output.Write(md5.GetHash(), 0, 16);
                round++;
            }

            byte[] array = output.GetRange(0, count);
            output.Discard(count);
            return array;
        }

        public void Release()
        {
        }
    }
}


namespace Rebex.Security.Cryptography {
    internal enum Ssl3MacKeyPlacement
    {
        Prefix = 0,
        Suffix = 1
    }

    /// <summary>
    /// SSL 3.0 style MAC: inner hash over key, pad1 and data, then outer hash over key, pad2 and
    /// the inner digest. With Suffix placement, key and pad1 are fed after the data instead of
    /// before it.
    /// </summary>
    internal class Ssl3Mac : IHashTransform, IDisposable
    {
        private IHashTransform innerHash;

        private HashingAlgorithmId algorithmId;

        private readonly byte[] pad1;

        private readonly byte[] pad2;

        private readonly Ssl3MacKeyPlacement keyPlacement;

        private readonly byte[] key;

        private int hashSize;

        public Ssl3Mac(HashingAlgorithmId algorithmId, Ssl3MacKeyPlacement keyPlacement)
            : this(algorithmId, null, keyPlacement)
        {
        }

        public Ssl3Mac(HashingAlgorithmId algorithmId, byte[] key, Ssl3MacKeyPlacement keyPlacement)
        {
            int padLength;
            // The pad length depends on the hash: 40 bytes for SHA-1 and 48 for MD5. HashSize is
            // given in bits.
            if (algorithmId == HashingAlgorithmId.SHA1)
            {
                padLength = 40;
                HashSize = 160;
            }
            else if (algorithmId == HashingAlgorithmId.MD5)
            {
                padLength = 48;
                HashSize = 128;
            }
            else
            {
                throw new ArgumentException("Unsupported algorithm.");
            }

            this.algorithmId = algorithmId;
            this.keyPlacement = keyPlacement;
            pad1 = new byte[padLength];
            pad2 = new byte[padLength];
            for (int i = 0; i < padLength; i++)
            {
                // Each pad is filled with the fixed byte of the SSL 3.0 MAC construction: 54 for
                // the inner pad and 92 for the outer pad.
                pad1[i] = 54;
                pad2[i] = 92;
            }

            if (key == null)
            {
                // Without a caller key, a random 64-byte key is generated and kept for the
                // lifetime of this instance.
                RandomNumberGenerator randomNumberGenerator = CryptoHelper.CreateRandomNumberGenerator();
                this.key = new byte[64];
                randomNumberGenerator.GetBytes(this.key);
                return;
            }

            // The key is cloned, so later changes to the caller's array do not affect the MAC.
            this.key = (byte[])key.Clone();
        }

        public int HashSize
        {
            get
            {
                return hashSize;
            }
            private set
            {
                hashSize = value;
            }
        }

        public void Reset()
        {
            // The inner hash is recreated lazily on the next Process, which is where a Prefix key
            // and pad1 get fed.
            innerHash = null;
        }

        public void Process(byte[] array, int ibStart, int cbSize)
        {
            if (innerHash == null)
            {
                innerHash = new HashingAlgorithm(algorithmId).CreateTransform();
                if (keyPlacement == Ssl3MacKeyPlacement.Prefix)
                {
                    innerHash.Process(key, 0, key.Length);
                    innerHash.Process(pad1, 0, pad1.Length);
                }
            }

            innerHash.Process(array, ibStart, cbSize);
        }

        public byte[] GetHash()
        {
            // GetHash requires at least one prior Process call, since that is what creates
            // innerHash.
            return FinishHash(innerHash);
        }

        /// <summary>
        /// Completes the MAC from any inner transform. Suffix placement appends key and pad1 here,
        /// and a new outer transform always hashes key, pad2 and the inner digest.
        /// </summary>
        public byte[] FinishHash(IHashTransform inner)
        {
            if (keyPlacement != Ssl3MacKeyPlacement.Prefix)
            {
                inner.Process(key, 0, key.Length);
                inner.Process(pad1, 0, pad1.Length);
            }

            using (IHashTransform hashTransform = new HashingAlgorithm(algorithmId).CreateTransform())
            {
                hashTransform.Process(key, 0, key.Length);
                hashTransform.Process(pad2, 0, pad2.Length);
                byte[] array = inner.GetHash();
                hashTransform.Process(array, 0, array.Length);
                return hashTransform.GetHash();
            }
        }

        public void Dispose()
        {
            if (innerHash != null)
            {
                innerHash.Dispose();
            }
        }
    }
}


namespace Rebex.Helpers {
    /// <summary>
    /// Static byte helpers: big-endian reading, pooled random filling, length after trimming
    /// leading zeros, and array comparison.
    /// </summary>
    internal abstract class BinaryHelper
    {
        private const int PoolSize = 1024;

        private static RandomNumberGenerator random;

        private static byte[] pool;

        private static int available;

        private BinaryHelper()
        {
        }

        /// <summary>
        /// Big-endian: bytes 01 02 03 04 become 0x01020304.
        /// </summary>
        public static uint ReadUInt32BigEndian(byte[] data, int offset)
        {
            uint num = ((uint)data[offset] << 24) + ((uint)data[offset + 1] << 16) + ((uint)data[offset + 2] << 8) + data[offset + 3];
            return num;
        }

        /// <summary>
        /// Serves random bytes from a 1024-byte pool that is refilled only when empty. Example:
        /// with a full pool, a request for 1000 takes bytes 0..999. A following request for 50
        /// takes the last 24, refills, then takes 26 from the start.
        /// </summary>
        public static void FillRandom(byte[] data, int offset, int count)
        {
            // The generator and pool are created lazily under a type-wide lock before the pool
            // itself is locked.
            lock (typeof(BinaryHelper))
            {
                if (random == null)
                {
                    random = CryptoHelper.CreateRandomNumberGenerator();
                    pool = new byte[PoolSize];
                }
            }

            lock (random)
            {
                while (count > 0)
                {
                    if (available == 0)
                    {
                        random.GetBytes(pool);
                        available = PoolSize;
                    }

                    int num = count;
                    if (num > available)
                    {
                        num = available;
                    }

                    // The unconsumed part of the pool is its tail, starting at PoolSize minus
                    // available.
                    Array.Copy(pool, PoolSize - available, data, offset, num);
                    count -= num;
                    offset += num;
                    available -= num;
                }
            }
        }

        /// <summary>
        /// Returns the length that remains after skipping leading zero bytes. Example: {0, 0, 5, 0}
        /// gives 2; null, empty or all-zero input gives 0.
        /// </summary>
        public static int GetLengthWithoutLeadingZeros(byte[] data)
        {
            if (data == null)
            {
                return 0;
            }

            int num = data.Length;
            for (int i = 0; i < data.Length; num--, i++)
            {
                if (data[i] != 0)
                {
                    break;
                }
            }

            return num;
        }

        public static bool AreEqual(byte[] first, byte[] second)
        {
            // A null on either side counts as unequal, even when both are null.
            if (first == null || second == null)
            {
                return false;
            }

            if (first.Length != second.Length)
            {
                return false;
            }

            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
