/*
 * Turns a stored system credential into the client id, tenant id and either secret or certificate
 * needed for Microsoft Graph, and reports whether the Basic Auth sunset has passed.
 * SystemCredentialToMsGraphCredential validates the credential and, when a thumbprint is set,
 * calls RetrieveCert. RetrieveCert searches the local machine store before the current user store
 * through FindCertInStore. No state is shared between calls, and the sunset check reads only the
 * clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using PrineMex.IBL.Helper;
using PrineMex.Domain;
using PrineMex.Domain.MsGraph;
using PrineMex.Logging;

namespace PrineMex.BL.Helper
{
    public class MsCloudServiceHelper : IMsCloudServiceHelper
    {
        #region Public

        public MsCloudServiceHelper()
        {
        }

        private static DateTime SunsetDate() => new DateTime(2021, 7, 1);

        /// <summary>
        /// Retrieves an x509 certificate object from a local certificate store 
        /// </summary>
        /// <param name="certificateThumbprint">Certificate thumbprint used to retrieve the certificate from a local store. Example "0079A76E54E6EB7435A342C1DD6BC72DC08CCD17"</param>
        public X509Certificate2 RetrieveCert(string certificateThumbprint, LogSection logSection)
        {

            // Order matters here: LocalMachine is searched first, so a certificate present in both
            // stores is taken from the machine store.
            var locations = new List<StoreLocation>();
            locations.Add(StoreLocation.LocalMachine);
            locations.Add(StoreLocation.CurrentUser);
            X509Certificate2? cert = null;
            foreach (var location in locations)
            {
                // Store access errors are logged at Debug level and the search moves on to the
                // next location instead of failing.
                try
                {
                    cert = FindCertInStore(location, certificateThumbprint);
                    if (cert != null)
                    {
                        return cert;
                    }
                }
                catch (System.Security.Cryptography.CryptographicException e)
                {
                    Logger.LogSection(logSection, LogLevel.Debug, e.Message, LoggingType.Log);
                }
                catch (System.Security.SecurityException e)
                {
                    Logger.LogSection(logSection, LogLevel.Debug, e.Message, LoggingType.Log);
                }
                catch (ArgumentException e)
                {
                    Logger.LogSection(logSection, LogLevel.Debug, e.Message, LoggingType.Log);
                }
            }
            // Reached only when neither store held a match, so a missing certificate surfaces as
            // an exception naming the thumbprint.
            if (cert == null)
            {
                throw new Exception("No certificate with thumbprint " + certificateThumbprint + " found in local store.");
            }
            return null;
        }

        /// <summary>
        /// Find the correct local certificate by its thumbprint
        /// </summary>
        static X509Certificate2? FindCertInStore(StoreLocation storeLocation, string thumbprint)
        {
            var store = new X509Store(storeLocation);

            try
            {
                store.Open(OpenFlags.ReadOnly);

                var certCollection = store.Certificates;
                // The thumbprint is lower-cased before the search and validOnly is false, so
                // expired or untrusted certificates still match; the first hit is returned.
                var foundCerts = certCollection.Find(X509FindType.FindByThumbprint, thumbprint.ToLower(), false);
                return foundCerts.Count > 0 ? foundCerts[0] : null;
            }
            finally
            {
                // Closing in finally releases the store handle even when Open or Find throws.
                store.Close();
            }
        }

        /// <summary>
        /// Determines if the Sunset on the Basic Auth on Exchange ActiveSync has occured
        /// </summary>
        /// <returns>True if the date is passed the Sunset date</returns>
        public bool CheckMsBasicAuthSunsetDateExpired()
        {
            // Compares local time with a date that has no time part, so the result flips at local
            // midnight at the start of the sunset day.
            return DateTime.Now >= SunsetDate();
        }

        public MsGraphCredential SystemCredentialToMsGraphCredential(SystemCredential credential, LogSection logSection)
        {
            MsGraphCredential msCredentials = new MsGraphCredential();

            // A null or empty application id is rejected first, so the .Value read below cannot
            // fail.
            if ((credential.AzureApplicationId == null) || (credential.AzureApplicationId == Guid.Empty))
            {
                throw new Exception("No Azure ApplicationId configured for credential: " + credential.Name);
            }
            msCredentials.ClientId = credential.AzureApplicationId.Value;

            // The Username field carries the tenant id; anything that is not a GUID aborts the
            // conversion.
            if (!Guid.TryParse(credential.Username, out var result))
            {
                throw new Exception("Username is not a GUID / Tenant id for credential: " + credential.Name);

            }

            msCredentials.TenantId = result;

            // Only one auth method is filled. With no thumbprint the stored password becomes the
            // client secret; otherwise the certificate is loaded, and RetrieveCert throws if it
            // cannot be found.
            if (string.IsNullOrEmpty(credential.CertificateThumbprint))
            {
                msCredentials.ClientSecret = credential.Password;
            }
            else
            {
                msCredentials.Certificate = RetrieveCert(credential.CertificateThumbprint, logSection);
                msCredentials.CertificateThumbprint = credential.CertificateThumbprint;
            }

            return msCredentials;
        }

        #endregion

    }
}
