using System.Collections;
using System.Collections.Generic;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// A set of certificates that chains are built from.
	/// </summary>
	public class CertificateStore : IEnumerable<Certificate>
	{
		private readonly List<Certificate> _certificates;

		public CertificateStore(IEnumerable<Certificate> certificates)
		{
			_certificates = new List<Certificate>(certificates);
		}

		public IEnumerator<Certificate> GetEnumerator()
		{
			return _certificates.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
