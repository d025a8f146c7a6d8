using System ;
using System.Security.Cryptography ;

using Rebex.Security.Certificates ;

namespace Rebex.Security.Cryptography.Pkcs
{
	#region class CertificateFinder - optional certificate finder

	/// <summary>
	/// Contains methods for certificate searching.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public abstract class CertificateFinder
	{
		/// <summary>
		/// The private constructor means no instance or subclass can be made. The class is only a
		/// holder for the static finders and the factory.
		/// </summary>
		private CertificateFinder () {}


		/// <summary>
		/// Private class containing user defined certificates.
		/// </summary>
		private class ArrayCertificateFinder : ICertificateFinder
		{
			private readonly CertificateChain[] array;


			public ArrayCertificateFinder ( CertificateChain[] array )
			{
				this.array = array;
			}


			/// <summary>
			/// The whole chain is returned when any certificate in it matches, not only its first
			/// entry.
			/// </summary>
			public CertificateChain Find ( SubjectIdentifier subjectIdentifier, CertificateStore additional )
			{
				// With a null array, or when nothing matches, the search falls through to the
				// default finder and the system stores.
				if ( array != null )
				{
					for ( int i = 0; i < array.Length; i++ )
					{
						for ( int j = 0; j < array[i].Count; j++ )
						{
							switch ( subjectIdentifier.Type )
							{
								case SubjectIdentifierType.IssuerAndSerialNumber:
									// Issuers are compared by their string form, so both names
									// must print identically.
									if ( subjectIdentifier.Issuer.ToString () == array[i][j].GetIssuer ().ToString () )
									{
										if ( INTEGER.Compare ( subjectIdentifier.SerialNumber, array[i][j].GetSerialNumber () ) )
											return array[i];
									}
									break;

								case SubjectIdentifierType.SubjectKeyIdentifier:
									byte[] ski = array[i][j].GetSubjectKeyIdentifier ();
									byte[] x = subjectIdentifier.SubjectKeyIdentifier;
									if ( INTEGER.Compare ( x, ski ) )
										return array[i];

									// A certificate with no subject key identifier is also matched
									// by two derived values. The first is the SHA-1 hash of its
									// public key. The second is the SHA-1 hash of a
									// SubjectPublicKeyInfo encoded from its RSA parameters.
									if ( ski == null )
									{
										HashingAlgorithm hashAlgorithm = new HashingAlgorithm ( HashingAlgorithmId.SHA1 );
										ski = hashAlgorithm.ComputeHash ( array[i][j].GetPublicKey () );
										if ( INTEGER.Compare ( x, ski ) )
											return array[i];

										RSAParameters rsa = array[i][j].GetRSAParameters ( false, true );
										PublicKeyInfo pki = new PublicKeyInfo ( rsa );
										ski = hashAlgorithm.ComputeHash ( pki.Encode () );
										if ( INTEGER.Compare ( x, ski ) )
											return array[i];
									}
									break;
							}
						}
					}

				}
				return Default.Find ( subjectIdentifier, additional );
			}
		}


		/// <summary>
		/// Private class containing default certificates.
		/// </summary>
		private class DefaultCertificateFinder : ICertificateFinder
		{
			// the option indicates whether only the additional store is searched
			private readonly bool limitedSearch;


			public DefaultCertificateFinder ( bool limitedSearch )
			{
				this.limitedSearch = limitedSearch;
			}


			/// <summary>
			/// The additional store is searched first. When it gives no match, the finder stops
			/// there if it is limited, and otherwise goes on to the system stores.
			/// </summary>
			public CertificateChain Find ( SubjectIdentifier subjectIdentifier, CertificateStore additional )
			{
				CertificateStore store;
				CertificateChain ch;

				// search in additional store if specified
				if ( additional != null )
				{
					ch = Find ( additional, subjectIdentifier, additional );
					if ( ch != null )
						return ch;
				}

				// only additional store was searched, now = exit
				if ( limitedSearch )
					return null;

				// we try to find a certificate in common user and machine specific stores
				CertificateStoreName[] appStores = new CertificateStoreName[]
				{
					CertificateStoreName.My,
					CertificateStoreName.TrustedPeople,
					CertificateStoreName.AddressBook
				};

				// Stores are tried in a fixed order: My, then TrustedPeople, then AddressBook. A
				// missing store is skipped, and each opened store is disposed before its result is
				// checked.
				foreach ( CertificateStoreName storename in appStores )
				{
					if ( CertificateStore.Exists ( storename ) )
					{
						store = new CertificateStore ( storename );
						ch = Find ( store, subjectIdentifier, additional );
						store.Dispose ();
						if ( ch != null )
							return ch;
					}
				}

				return null;
			}


			// method for finding a certificate in store established by parameter when subject is specified
			private static CertificateChain Find ( CertificateStore store, SubjectIdentifier subjectIdentifier, CertificateStore additional )
			{
				DistinguishedName issuer = subjectIdentifier.Issuer;
				byte[] serialNumber = subjectIdentifier.SerialNumber;
				byte[] subjectKeyIdentifier = subjectIdentifier.SubjectKeyIdentifier;
				Certificate[] certs;

				if ( subjectIdentifier.Type == SubjectIdentifierType.IssuerAndSerialNumber ) // find using issuer and serial number
				{
					certs = store.FindCertificates ( issuer, serialNumber, CertificateFindOptions.None );
				}
				else // find using subject key identifier
				{
					certs = store.FindCertificates ( CertificateFindType.SubjectKeyIdentifier, subjectKeyIdentifier, CertificateFindOptions.None );
				}

				// When several certificates match, only the first is used. The additional store is
				// passed on so it can supply the rest of the chain.
				if ( certs.Length == 0 )
					return null;

				CertificateChain chain = CertificateChain.Build ( certs[0], additional );
				return chain;
			}
		}

		/// <summary>
		/// Gets the default <see cref="ICertificateFinder"/> that can be used for certificate searching.
		/// </summary>
		public static readonly ICertificateFinder Default = new DefaultCertificateFinder ( false );

		// Searches only the additional store
		internal static readonly ICertificateFinder AdditionalStoreOnly = new DefaultCertificateFinder ( true );

		/// <summary>
		/// This method creates an instance of <see cref="ICertificateFinder"/> that finds certificates 
		/// in an user defined collection of certificate chains.
		/// </summary>
		/// <param name="certificates">User defined collection of certificate chains.</param>
		/// <returns>A newly created instance of <see cref="ICertificateFinder"/>, which finds certificates 
		/// in an user defined collection of certificate chains.</returns>
		public static ICertificateFinder CreateFinder ( params CertificateChain[] certificates )
		{
			// Because of params, a call with no arguments gives an empty array. An explicit null
			// is also accepted, and both cases go straight to the default search.
			return new ArrayCertificateFinder ( certificates );
		}
	}
	#endregion
}
