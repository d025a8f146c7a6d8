using System.Numerics;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// An integer held as big-endian bytes, as ASN.1 INTEGER contents hold it.
	/// </summary>
	internal class BigNumber
	{
		private readonly BigInteger _value;

		public BigNumber(int value)
		{
			_value = value;
		}

		/// <summary>
		/// Reads big-endian bytes, as a magnitude when unsigned is true, else as two's complement.
		/// </summary>
		public BigNumber(byte[] value, bool unsigned)
		{
			_value = new BigInteger(value, unsigned, true);
		}

		/// <summary>
		/// The shortest big-endian bytes: two's complement when signed is true, else the magnitude.
		/// </summary>
		public byte[] GetBytes(bool signed)
		{
			return _value.ToByteArray(!signed, true);
		}

		public int ToInt32()
		{
			return (int)_value;
		}
	}
}
