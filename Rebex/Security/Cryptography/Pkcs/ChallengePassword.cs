namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Challenge password which can be submitted to Certificate Server to authorize request.
	/// </summary>
	internal class ChallengePassword : IAsn1Node
	{
		private OCTET_STRING challenge;

		/// <summary>
		/// Creates a new instance containing the specified data.
		/// </summary>
		/// <param name="data">Raw data to contain.</param>
		public ChallengePassword(byte[] data)
		{
			challenge = new OCTET_STRING(data);
		}

		/// <summary>
		/// Creates an empty instance.
		/// </summary>
		internal ChallengePassword() { }

		/// <summary>
		/// Gets the challenge text.
		/// </summary>
		/// <value>The challenge text.</value>
		public byte[] Challenge
		{
			// This is null for an instance made with the empty constructor until a challenge has
			// been read.
			get
			{
				if (challenge == null)
				{
					return null;
				}
				return challenge.Contents;
			}
		}

		void IAsn1Node.LoadHeader(Asn1Type tag, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, tag, constructed);
		}

		/// <summary>
		/// Only the child at index 0x10000 is taken. It is wrapped in ImplicitTaggedNode with 0 and OctetString,
		/// the same pair EncodeTo writes with, so a read followed by a write gives the same form.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int index)
		{
			switch (index)
			{
                case 0x10000:
                    challenge = new OCTET_STRING();
                    return new ImplicitTaggedNode(challenge, 0x00, Asn1Type.OctetString);
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] data, int length, int level)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder output)
		{
			DerEncoder writer = output;
			IAsn1Node[] array = new IAsn1Node[1];
			int constructed = 0;
			ImplicitTaggedNode wW = new ImplicitTaggedNode(this.challenge, 0, Asn1Type.OctetString);
			array[constructed] = wW;
			writer.WriteSequence(array);
		}
	}
}
