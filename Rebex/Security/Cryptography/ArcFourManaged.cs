/*
 * Supplies a managed ArcFour cipher whose constructor rejects FIPS-only mode unless the internal
 * overload skips that check. Encryption and decryption share one ArcFourTransform built from the
 * key alone, and the IV is ignored.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	[ComVisible(false)]
	public class ArcFourManaged : ArcFour
	{
		public ArcFourManaged()
			: this(false)
		{
		}

		internal ArcFourManaged(bool skipFipsCheck)
		{
			if (!skipFipsCheck && CryptoHelper.UseFipsAlgorithmsOnly)
			{
				throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
			}
		}

		public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
		{
			return new ArcFourTransform(rgbKey);
		}

		public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
		{
			return CreateDecryptor(rgbKey, rgbIV);
		}
	}
}
