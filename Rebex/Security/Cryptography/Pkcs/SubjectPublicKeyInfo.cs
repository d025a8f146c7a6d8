/*
 * A serializable subclass of PublicKeyInfo that adds no members of its own. Its public
 * constructors carry the Obsolete mark and pass RSA or DSA parameters on to the base class.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Rebex.Security.Cryptography;
using Rebex.Security.Certificates;
using PubKeyAlg = Rebex.Security.Certificates.KeyAlgorithm;

namespace Rebex.Security.Cryptography.Pkcs
{
	[Serializable]
	[ComVisible(false)]
	public class SubjectPublicKeyInfo : PublicKeyInfo
	{
		[Obsolete("This class is deprecated. Use PublicKeyInfo class instead.")]
		public SubjectPublicKeyInfo()
		{
		}

		/// <summary>
		/// The argument is ignored, and this constructor, unlike the public ones, has no Obsolete
		/// mark.
		/// </summary>
		internal SubjectPublicKeyInfo(bool marker)
		{
		}

		[Obsolete("This class is deprecated. Use PublicKeyInfo class instead.")]
		public SubjectPublicKeyInfo(RSAParameters parameters) : base(parameters)
		{
		}

		[Obsolete("This class is deprecated. Use PublicKeyInfo class instead.")]
		public SubjectPublicKeyInfo(DSAParameters parameters) : base(parameters)
		{
		}
	}
}
