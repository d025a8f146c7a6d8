using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An algorithm and its parameters (RFC 5280 4.1.1.2):
	/// SEQUENCE { algorithm OBJECT IDENTIFIER, parameters ANY DEFINED BY algorithm OPTIONAL }.
	/// </summary>
	[ComVisible(false)]
	public class AlgorithmIdentifier : WW
	{
		private YR _algorithm;
		private EO _parameters;

		internal AlgorithmIdentifier()
		{
		}

		/// <summary>
		/// parameters holds the encoded parameters, or null when they are absent.
		/// </summary>
		public AlgorithmIdentifier(ObjectIdentifier oid, byte[] parameters)
		{
			_algorithm = new YR(oid);
			if (parameters != null)
				_parameters = new EO(parameters);
		}

		public ObjectIdentifier Oid
		{
			get { return _algorithm.XV; }
		}

		void WW.UK(Asn1Type type, bool isConstructed, int length)
		{
			HO.IT(Asn1Type.Sequence, type, isConstructed);
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0:
					_algorithm = new YR();
					return _algorithm;
				case 1:
					_parameters = new EO();
					return _parameters;
			}
			return null;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (_algorithm == null)
				throw new CryptographicException("Algorithm identifier does not contain an identifier.");
		}

		void WW.EK(PO encoder)
		{
			encoder.U(new WW[] { _algorithm, _parameters });
		}
	}
}
