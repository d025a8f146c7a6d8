/*
 * Values are explicit and not in declaration order: SHA224 is 2 although it is declared after MD5,
 * and no member is 0.
 */
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	[ComVisible(false)]
	public enum ChecksumAlgorithm
	{
		SHA1 = 1,
		SHA256 = 3,
		SHA384 = 4,
		SHA512 = 5,
		MD5 = 7,
		SHA224 = 2,
		CRC32 = 9
	}
}
