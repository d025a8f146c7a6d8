using System;
using System.Numerics;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// X25519 key agreement (RFC 7748) and Ed25519 signature verification (RFC 8032), which the
	/// managed .NET library does not provide. Not constant-time: used for key exchange with
	/// ephemeral keys and for verifying public signatures only.
	/// </summary>
	internal static class Curve25519
	{
		private static readonly BigInteger P = BigInteger.Pow(2, 255) - 19;
		private static readonly BigInteger D = Mod(-121665 * Inverse(121666));
		private static readonly BigInteger L = BigInteger.Pow(2, 252) + BigInteger.Parse("27742317777372353535851937790883648493");
		private static readonly BigInteger SqrtMinusOne = BigInteger.ModPow(2, (P - 1) / 4, P);

		private static BigInteger Mod(BigInteger a) { a %= P; return a.Sign < 0 ? a + P : a; }

		private static BigInteger Inverse(BigInteger a) { return BigInteger.ModPow(Mod(a), P - 2, P); }

		private static BigInteger FromLittleEndian(ReadOnlySpan<byte> data) { return new BigInteger(data, true, false); }

		private static byte[] ToLittleEndian(BigInteger value)
		{
			byte[] result = new byte[32];
			value.TryWriteBytes(result, out _, true, false);
			return result;
		}

		/// <summary>
		/// A new private scalar (32 random bytes).
		/// </summary>
		public static byte[] GeneratePrivateKey() { return RandomNumberGenerator.GetBytes(32); }

		public static byte[] GetPublicKey(byte[] privateKey) { return ScalarMult(privateKey, ToLittleEndian(9)); }

		/// <summary>
		/// X25519(k, u) by the Montgomery ladder of RFC 7748 section 5.
		/// </summary>
		public static byte[] ScalarMult(byte[] scalar, byte[] uCoordinate)
		{
			byte[] k = (byte[])scalar.Clone();
			k[0] &= 248;
			k[31] &= 127;
			k[31] |= 64;
			byte[] u = (byte[])uCoordinate.Clone();
			u[31] &= 127;

			BigInteger x1 = FromLittleEndian(u), x2 = 1, z2 = 0, x3 = x1, z3 = 1;
			int swap = 0;
			for (int t = 254; t >= 0; t--)
			{
				int bit = (k[t >> 3] >> (t & 7)) & 1;
				if ((swap ^ bit) != 0)
				{
					(x2, x3) = (x3, x2);
					(z2, z3) = (z3, z2);
				}
				swap = bit;
				BigInteger a = Mod(x2 + z2), aa = Mod(a * a), b = Mod(x2 - z2), bb = Mod(b * b), e = Mod(aa - bb);
				BigInteger c = Mod(x3 + z3), d = Mod(x3 - z3), da = Mod(d * a), cb = Mod(c * b);
				x3 = Mod((da + cb) * (da + cb));
				z3 = Mod(x1 * Mod((da - cb) * (da - cb)));
				x2 = Mod(aa * bb);
				z2 = Mod(e * (aa + 121665 * e));
			}
			if (swap != 0)
			{
				(x2, x3) = (x3, x2);
				(z2, z3) = (z3, z2);
			}
			return ToLittleEndian(Mod(x2 * Inverse(z2)));
		}

		// Edwards points in affine coordinates (x, y)
		private static (BigInteger X, BigInteger Y) Add((BigInteger X, BigInteger Y) p, (BigInteger X, BigInteger Y) q)
		{
			BigInteger t = Mod(D * p.X * q.X * p.Y * q.Y);
			BigInteger x = Mod((p.X * q.Y + q.X * p.Y) * Inverse(1 + t));
			BigInteger y = Mod((p.Y * q.Y + p.X * q.X) * Inverse(1 - t));
			return (x, y);
		}

		private static (BigInteger X, BigInteger Y) Multiply((BigInteger X, BigInteger Y) point, BigInteger scalar)
		{
			(BigInteger X, BigInteger Y) result = (0, 1);
			while (!scalar.IsZero)
			{
				if (!scalar.IsEven)
					result = Add(result, point);
				point = Add(point, point);
				scalar >>= 1;
			}
			return result;
		}

		// RFC 8032 section 5.1.3; null when the encoding is no point
		private static (BigInteger X, BigInteger Y)? Decode(ReadOnlySpan<byte> encoded)
		{
			byte[] bytes = encoded.ToArray();
			int sign = bytes[31] >> 7;
			bytes[31] &= 127;
			BigInteger y = FromLittleEndian(bytes);
			if (y >= P)
				return null;
			BigInteger u = Mod(y * y - 1), v = Mod(D * y * y + 1);
			BigInteger x = Mod(u * BigInteger.ModPow(v, 3, P) * BigInteger.ModPow(Mod(u * BigInteger.ModPow(v, 7, P)), (P - 5) / 8, P));
			BigInteger vx2 = Mod(v * x * x);
			if (vx2 != u)
			{
				if (vx2 != Mod(-u))
					return null;
				x = Mod(x * SqrtMinusOne);
			}
			if (x.IsZero && sign == 1)
				return null;
			if ((int)(x % 2) != sign)
				x = P - x;
			return (x, y);
		}

		private static readonly (BigInteger X, BigInteger Y) BasePoint = Decode(ToLittleEndian(Mod(4 * Inverse(5)))).Value;

		/// <summary>
		/// Verifies an Ed25519 signature (64 bytes) of the message with the 32-byte public key.
		/// </summary>
		public static bool Verify(byte[] publicKey, byte[] message, byte[] signature)
		{
			if (publicKey.Length != 32 || signature.Length != 64)
				return false;
			var a = Decode(publicKey);
			var r = Decode(signature.AsSpan(0, 32));
			BigInteger s = FromLittleEndian(signature.AsSpan(32, 32));
			if (a == null || r == null || s >= L)
				return false;

			byte[] hash;
			using (var sha = IncrementalHash.CreateHash(HashAlgorithmName.SHA512))
			{
				sha.AppendData(signature, 0, 32);
				sha.AppendData(publicKey);
				sha.AppendData(message);
				hash = sha.GetHashAndReset();
			}
			BigInteger k = new BigInteger(hash, true, false) % L;
			var left = Multiply(BasePoint, s);
			var right = Add(r.Value, Multiply(a.Value, k));
			return left.X == right.X && left.Y == right.Y;
		}
	}
}
