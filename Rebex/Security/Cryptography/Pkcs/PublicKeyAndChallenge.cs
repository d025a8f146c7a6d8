/*
 * Parses a sequence holding a public key info and then a challenge string, exposes both, and
 * writes them back out. GetChild creates the node for index 0 (key info) or 1 (challenge) and
 * returns null for any other index. EndLoading then rejects input that lacks either part.
 */
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Internal representation of the PublicKeyAndChallenge element.
	/// </summary>
	internal class PublicKeyAndChallenge : IAsn1Node
	{
        private PublicKeyInfo publicKeyInfo;
        private StringIO challenge;

        internal PublicKeyAndChallenge() { }

		/// <summary>
		/// Only valid after a successful decode, because the parameterless constructor leaves
		/// challenge null.
		/// </summary>
		public string Challenge 
		{
			get { return challenge.ToString(); }
		}

		/// <summary>
		/// Delegates to the parsed key info, so the same decode precondition applies.
		/// </summary>
		public System.Security.Cryptography.RSAParameters GetRSAParameters()
		{
			return publicKeyInfo.GetRSAParameters();
		}

		public PublicKeyInfo PublicKeyInfo
		{
			get { return publicKeyInfo; }
		}

		void IAsn1Node.LoadHeader(Asn1Type tag, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, tag, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int index)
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

		void IAsn1Node.LoadContents(byte[] data, int length, int level)
		{
		}

		/// <summary>
		/// Both parts are required, so after a successful read Challenge and PublicKeyInfo can dereference them
		/// without null checks.
		/// </summary>
		void IAsn1Node.EndLoading()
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

		void IAsn1Node.EncodeTo(DerEncoder output)
		{
			DerEncoder writer = output;
			IAsn1Node[] array = new IAsn1Node[2];
			int constructed = 0;
			// Key info goes before the challenge, matching indexes 0 and 1 in GetChild, so decoded
			// data re-encodes in the same order.
			IAsn1Node wW = this.publicKeyInfo;
			array[constructed] = wW;
			IAsn1Node wW2 = this.challenge;
			array[1] = wW2;
			writer.WriteSequence(array);
		}
	}
}
