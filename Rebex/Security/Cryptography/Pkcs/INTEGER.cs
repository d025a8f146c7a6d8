using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// ASN.1 INTEGER primitive.
    /// </summary>
    internal class INTEGER : PrimitiveNode
    {
        public INTEGER()
        {
        }


        public INTEGER(int value) : base(Asn1Type.Integer, PackValue(value))
        {
        }


        public INTEGER(byte[] value) : base(Asn1Type.Integer, PackValue(value))
        {
        }


        /// <summary>
        /// The BigNumber bytes pass through INTEGER(byte[]), which clones them again.
        /// </summary>
        public INTEGER(byte[] value, bool unsigned) : this(new BigNumber(value, unsigned).GetBytes(true))
        {
        }


        /// <summary>
        /// The clone keeps the node separate from later changes to the caller's array.
        /// </summary>
        private static byte[] PackValue(byte[] value)
        {
            if (value == null)
                throw new ArgumentNullException("data");

            return (byte[])value.Clone();
        }


        private static byte[] PackValue(int value)
        {
            return new BigNumber(value).GetBytes(true);
        }


        public override void LoadHeader(Asn1Type typeTag, bool constructed, int contentsLength)
        {
            BerDecoder.CheckType(Asn1Type.Integer, typeTag, constructed);
            base.LoadHeader(typeTag, constructed, contentsLength);
        }


        /// <summary>
        /// Converts ASN.1 INTEGER structure into <c>integer</c>.
        /// </summary>
        /// <returns>Integer stored in the structure.</returns>
		public int GetValueInt32()
		{
            return new BigNumber(Contents, true).ToInt32();
		}


        public static INTEGER Decode(byte[] data)
        {
            INTEGER result = new INTEGER();
            BerDecoder.Decode(result, data, 0, data.Length);
            return result;
        }


        /// <summary>
        /// Computes length of an ASN.1 INTEGER, needed to fit a data of given <c>length</c>.
        /// </summary>
        /// <param name="data">Data to be stored in an ASN.1 INTEGER.</param>
        /// <returns>Legth of the ASN.1 INTEGER to store integer.</returns>
        public static int GetStoreLength(byte[] data)
        {
            // Counts the bytes left after the leading zeros. A null array gives 0, and an empty or
            // all-zero array gives 1. Example: {0, 0, 5, 1} gives 2. No sign byte is counted.
            if (data == null)
                return 0;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != 0)
                {
                    int length = Math.Max(1, data.Length - i);
                    return length;
                }
            }

            return 1;
        }


        /// <summary>
		/// Converts the given number into an unsigned ASN.1 INTEGER.
		/// </summary>
        public static byte[] ToBinary(byte[] source)
		{
            if (source == null)
                throw new ArgumentNullException("source");

            if (source.Length > 0)
            {
                if (source[0] != 0)
                {
                    // The caller's array is returned as is, not copied.
                    return source;
                }
                else
                {
                    // Strip the leading zeros. Example: {0, 0, 0x80} becomes {0x80}. No sign byte
                    // is added.
                    for (int i = 0; i < source.Length; i++)
                    {
                        if (source[i] != 0)
                        {
                            int length = Math.Max(1, source.Length - i);
                            byte[] result = new byte[length];
                            Array.Copy(source, i, result, 0, length);
                            return result;
                        }
                    }
                }
            }

            // return at least asn.1 integer with zero value
            return new byte[1];
		}


        /// <summary>
        /// Converts the given number into an unsigned ASN.1 INTEGER.
        /// </summary>
        public static byte[] ToBinary(byte[] source, int minLength, int maxLength)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            // The leading zeros are stripped and the rest is right-aligned in a zero-filled array
            // of minLength. Example: {0, 1, 2} with minLength 4 gives {0, 0, 1, 2}. maxLength is
            // checked only when the value is longer than minLength.
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i] != 0)
                {
                    int length = Math.Max(1, source.Length - i);
                    if (length > minLength)
                    {
                        if (length > maxLength)
                            throw new CryptographicException(String.Format("The integer does not fit into the specified number of bytes ({0}, {1}).", length, maxLength));
                        minLength = length;
                    }
                    byte[] result = new byte[minLength];
                    Array.Copy(source, i, result, minLength - length, length);
                    return result;
                }
            }

            // zero integer with requested length
            return new byte[minLength];
        }


        /// <summary>
        /// Adjusts the length to avoid detection as a negative number.
        /// </summary>
        public static byte[] Normalize(byte[] value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // An empty value becomes the single zero byte of INTEGER 0.
            if (value.Length == 0)
                return new byte[1];

            // A set top bit would make DER read the value as negative, so a zero byte is
            // prepended. Example: {0x80} becomes {0x00, 0x80}.
            if (value[0] >= 128)
                value = Normalize(value, value.Length + 1);

            return value;
        }


        /// <summary>
        /// Adjusts the length to avoid detection as a negative number.
        /// </summary>
        public static byte[] Normalize(byte[] value, int minLength)
        {
            // The same array is returned when it is already long enough. Otherwise it is
            // left-padded with zeros.
            if (value.Length >= minLength)
                return value;

            byte[] result = new byte[minLength];
            value.CopyTo(result, minLength - value.Length);
            return result;
        }


        /// <summary>
        /// The bytes in reverse order (big-endian to little-endian), in a new array.
        /// </summary>
        public static byte[] Inverse(byte[] array)
        {
            byte[] result = (byte[])array.Clone();
            Array.Reverse(result);
            return result;
        }


        /// <summary>
        /// Exact byte comparison with no leading-zero handling, so {0, 1} and {1} differ. Two nulls
        /// count as equal.
        /// </summary>
        public static bool Compare(byte[] a, byte[] b)
        {
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;

            if (a.Length != b.Length)
                return false;

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }

            return true;
        }
    }
}
