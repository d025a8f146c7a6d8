namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Challenge password which can be submitted to Certificate Server to authorize request.
	/// </summary>
	internal class CJ : WW
	{
		private OCTET_STRING challenge;

		/// <summary>
		/// Creates a new instance containing the specified data.
		/// </summary>
		/// <param name="data">Raw data to contain.</param>
		public CJ(byte[] data)
		{
			challenge = new OCTET_STRING(data);
		}

		/// <summary>
		/// Creates an empty instance.
		/// </summary>
		internal CJ() { }

		/// <summary>
		/// Gets the challenge text.
		/// </summary>
		/// <value>The challenge text.</value>
		public byte[] PE
		{
			// This is null for an instance made with the empty constructor until a challenge has
			// been read.
			get
			{
				if (challenge == null)
				{
					return null;
				}
				return challenge.R;
			}
		}

		void WW.UK(Asn1Type tag, bool constructed, int length)
		{
			HO.IT(Asn1Type.Sequence, tag, constructed);
		}

		/// <summary>
		/// Only the child at index 0x10000 is taken. It is wrapped in GO with 0 and OctetString,
		/// the same pair EK writes with, so a read followed by a write gives the same form.
		/// </summary>
		WW WW.GK(Asn1Type tag, bool constructed, int index)
		{
			switch (index)
			{
                case 0x10000:
                    challenge = new OCTET_STRING();
                    return new GO(challenge, 0x00, Asn1Type.OctetString);
			}
			return null;
		}

		void WW.LK(byte[] data, int length, int level)
		{
		}

		void WW.NK()
		{
		}

		void WW.EK(PO output)
		{
			PO writer = output;
			WW[] array = new WW[1];
			int constructed = 0;
			GO wW = new GO(this.challenge, 0, Asn1Type.OctetString);
			array[constructed] = wW;
			writer.U(array);
		}
	}
}
