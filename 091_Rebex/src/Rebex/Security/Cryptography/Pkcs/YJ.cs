using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Internal representation of the PublicKeyAndChallenge element.
	/// </summary>
	internal class YJ : WW
	{
        /// <summary>
        /// A parsed view of the signed bytes. It has no setters, so it always matches what was
        /// signed.
        /// </summary>
        private PublicKeyInfo publicKeyInfo;
        private StringIO challenge;

        internal YJ() { }

		public string FE 
		{
			get { return challenge.ToString(); }
		}

		public System.Security.Cryptography.RSAParameters XE()
		{
			return publicKeyInfo.GetRSAParameters();
		}

		public PublicKeyInfo ZE
		{
			get { return publicKeyInfo; }
		}

		void WW.UK(Asn1Type tag, bool constructed, int length)
		{
			HO.IT(Asn1Type.Sequence, tag, constructed);
		}

		/// <summary>
		/// Position 0 is the public key and 1 the challenge; any other child gets null.
		/// </summary>
		WW WW.GK(Asn1Type tag, bool constructed, int index)
		{
			switch (index)
			{
                case 0x00:
                    publicKeyInfo = new PublicKeyInfo();
                    return publicKeyInfo;

                case 0x01:
                    challenge = new StringIO();
                    return challenge;
			}
			return null;
		}

		void WW.LK(byte[] data, int length, int level)
		{
		}

		/// <summary>
		/// Both parts are required, so after a successful read FE and ZE can dereference them
		/// without null checks.
		/// </summary>
		void WW.NK()
		{
			if (publicKeyInfo == null)
			{
				throw new System.Security.Cryptography.CryptographicException("Public key info not found in public key and challenge.");
			}
			if (challenge == null)
			{
				throw new System.Security.Cryptography.CryptographicException("Challenge not found in public key and challenge.");
			}
		}

		void WW.EK(PO output)
		{
			PO writer = output;
			WW[] array = new WW[2];
			int constructed = 0;
			WW wW = this.publicKeyInfo;
			array[constructed] = wW;
			WW wW2 = this.challenge;
			array[1] = wW2;
			writer.U(array);
		}
	}
}
