using System;
using System.Security.Cryptography;

using Rebex.Security.Cryptography.Pkcs;

namespace Rebex
{
	internal static class ByteArrayTools
	{
		/// <summary>
		/// Inverses byte array.
		/// </summary>
		/// <param name="array">Array to be inversed</param>
		
        public static byte[] Inverse ( byte[] array )
		{
			return INTEGER.Inverse( array );
		}

		/// <summary>
		/// Converts byte array into format that can be treated as unsigned.
		/// </summary>
		/// <param name="array"></param>
		
        public static byte[] UnsignedFromByteArray(byte[] array)
		{
			return INTEGER.Normalize(array);
		}
		/// <summary>
		/// Converts byte array into format that can be treated as unsigned.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="expectedLength">Expected length of byte array</param>
		
        public static byte[] UnsignedFromByteArray(byte[] array, int expectedLength)
		{
			return INTEGER.Normalize(array, expectedLength);
		}
		/// <summary>
		/// Logical conversion of big-endian integer in the array to a little-endian integer in the array.
		/// </summary>
		/// <param name="array"></param>
		
        public static byte[] ByteArrayFromUnsigned ( byte[] array )
		{
			// An empty input yields a single zero byte instead of an empty array.
			if ( array.Length == 0 )
				return new byte[] { 0 };

			// check signed / unsigned representation...
			if ( array[0] >= 0x80 )
			{
				// ensure a signed value is representing a positive number...
				return INTEGER.Normalize ( array );
			} else if ( array[0] == 0x00 )
			{
				// A leading zero before a byte of 0x80 or more is the sign byte of a positive
				// value, e.g. {0x00, 0x90}, and the input array itself is returned.
				if ( array.Length > 1 && array[1] >= 0x80 )
				{
					return array;
				}

				// Other leading-zero inputs, e.g. {0x00, 0x10}, are byte-reversed through Inverse.
				return INTEGER.Inverse ( array );
			} 
			// First bytes 0x01 to 0x7F return the input array itself, not a copy, so changes by
			// the caller affect both.
			return array;
		}
		/// <summary>
		/// Concatenates multiple byte-arrays.
		/// </summary>
		
        public static byte[] Concatenate ( byte[] array1, byte[] array2 )
		{
			// The result length is the sum of both lengths, e.g. 3 + 2 = 5, with the second array
			// starting at offset 3; null arrays throw.
			byte[]
			retVal = new byte[array1.Length + array2.Length];

			Array.Copy ( array1, 0, retVal, 0, array1.Length );
			Array.Copy ( array2, 0, retVal, array1.Length, array2.Length );

			return retVal;
		}

        public static byte[] Concatenate(byte[] array1, int offset1, int count1, byte[] array2, int offset2, int count2)
        {
            byte[]
           retVal = new byte[count1 + count2];

            // Array.Copy throws if an offset and count run past the end of their source.
            Array.Copy(array1, offset1, retVal, 0, count1);
            Array.Copy(array2, offset2, retVal, count1, count2);

            return retVal;
        }
        /// <summary>
        /// Compares the specified byte-arrays.
        /// </summary>
		
		public static bool CompareByteArrays ( byte [ ] array1, byte [ ] array2 )
		{
			return INTEGER.Compare(array1, array2);
		}
	}
}
