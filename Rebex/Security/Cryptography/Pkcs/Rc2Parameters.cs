namespace Rebex.Security.Cryptography.Pkcs
{
	using System.Security.Cryptography;

	/// <summary>
	/// Represents the RC2 cipher parameters: the encoded effective key length and the parameter bytes.
	/// </summary>
	internal class Rc2Parameters : IAsn1Node
	{
		readonly INTEGER _reader;
		readonly OCTET_STRING _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="Rc2Parameters"/> class.
        /// </summary>
        public Rc2Parameters()
		{
			_reader = new INTEGER();
            _parameters = new OCTET_STRING();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Rc2Parameters"/> class.
        /// </summary>
        /// <param name="keyLength">The symmetric key length.</param>
        /// <param name="parameters">The parameter bytes.</param>
		public Rc2Parameters(int keyLength, byte[] parameters)
		{
			// Only 40, 64 and 128 bits are accepted, and each is mapped to the value held in
			// _reader; for example 128 is stored as 58. The KeyLength getter holds the reverse
			// map, so both switches must change together.
			switch (keyLength)
			{
                case 40:
					keyLength = 160;
					break;

			    case 64:
					keyLength = 120;
					break;

			    case 128:
					keyLength = 58;
					break;

			    default:
				    throw new CryptographicException("Invalid RC2 key length encountered.");
			}

            // keyLength now holds the mapped value, not the bit count.
            _reader = new INTEGER(keyLength);
			_parameters = new OCTET_STRING(parameters, true);
		}

        /// <summary>
        /// Gets the symmetric key length in bits.
        /// </summary>
        public int KeyLength
        {
            get
            {
                // The reverse of the constructor's map: 58 reads back as 128 bits. Any other
                // stored value throws rather than yielding a length.
                switch (_reader.GetValueInt32())
                {
                    case 58: return 128;
                    case 120: return 64;
                    case 160: return 40;
                }

                throw new CryptographicException("Invalid RC2 key length encountered.");
            }
        }

        /// <summary>
        /// Gets the parameter bytes.
        /// </summary>
        /// <value>The parameters.</value>
        public byte[] Parameters
		{
			get { return _parameters.Contents; }
		}

        /// <summary>
        /// Encodes the object.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="explicitTag">if set to <c>true</c> the object has been explicitly tagged.</param>
        /// <param name="length">The object length.</param>
        void IAsn1Node.LoadHeader(Asn1Type type, bool explicitTag, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, explicitTag);
		}

        /// <summary>
        /// Index 0 is the key length field and index 1 the parameter bytes. Any other index returns
        /// null. This order must match the order written in EncodeTo.
        /// </summary>
        IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool explicitTag, int index)
		{
			switch (index)
			{
				case 0:
					return _reader;
				
				case 1:
					return _parameters;
			}

			return null;
		}

        void IAsn1Node.LoadContents(byte[] buffer, int offset, int index)
		{
		}

        void IAsn1Node.EndLoading()
        {
        }

        void IAsn1Node.EncodeTo(DerEncoder dER)
        {
            // Key length first, then parameters, matching the GetChild indices.
            dER.WriteSequence(new IAsn1Node[] {
                _reader,
                _parameters });
        }
    }
}
