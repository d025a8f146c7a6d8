/*
 * Caches WCF channel factories process-wide and installs a certificate check that pins HTTPS
 * connections to a fixed list of server certificates. The static constructor runs once: it builds
 * the allow-list and replaces the global ServicePointManager validation callback, keeping the
 * previous callback to chain to. Factories are keyed by a hash of contract type, configuration
 * name and address, built with a basic HTTPS binding, opened once and reused by every manager
 * instance. Faulted factories are evicted and faulted channels are closed or aborted. Because the
 * cache is static, disposing any instance closes and clears the factories of all instances.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;
using log4net;
using ICommunicationObject = System.ServiceModel.ICommunicationObject;

namespace Ralvorix.Echo.Client.SA.Wcf
{
    public class ChannelFactoryManager : IDisposable
    {
        /// <summary>
        /// Static, so every instance shares one cache; lookup, insertion and Dispose go through
        /// SyncRoot.
        /// </summary>
        private static readonly Dictionary<int, ChannelFactory> Factories;
        private static readonly object SyncRoot;
        private static readonly ILog Logger;

        //
        // Attaches our validation callback when this factory manager is first used.
        // The chained validation callback is invoked after our code.
        //
        private static readonly RemoteCertificateValidationCallback ChainedServerCertValidationCallback;

        /// <summary>
        /// Allow-list consulted on every certificate check that reaches the global callback.
        /// Membership uses CertificateInfo's own equality, since List.Contains relies on the
        /// default equality comparer.
        /// </summary>
        private static readonly List<CertificateInfo> AllowedCertificates;


        static ChannelFactoryManager()
        {
            Factories = new Dictionary<int, ChannelFactory>();
            SyncRoot = new object();
            
            Logger = LogManager.GetLogger(typeof(ChannelFactoryManager));

            // Four pinned entries, each built from two name strings and two hex strings. A
            // presented certificate that matches none of them is rejected.
            AllowedCertificates = new List<CertificateInfo>
            {
                new CertificateInfo(
                    "CN=COMODO RSA Domain Validation Secure Server CA, O=COMODO CA Limited, L=Salford, S=Greater Manchester, C=GB",
                    "CN=*.vendor.example, OU=PositiveSSL Wildcard, OU=Domain Control Validated",
                    "00D795F09B00751D9E5C7DF8B4227221DB","53B7B9902A6E25E98043F7627209F1ECAED1237A"),
                new CertificateInfo(
                    "CN=Ralvorix Secure Server SHA512",
                    "CN=Ralvorix Secure Server SHA512",
                    "482F2F36E01C649C439E83347688CA54", "089D00082AA3297463A2D5908AEB1F10725DD18C"),
                new CertificateInfo(
                    "CN=RapidSSL RSA CA 2018, OU=www.digicert.com, O=DigiCert Inc, C=US",
                    "CN=*.wpengine.com",
                    "050E0BC8753CB966CCD109DFB99C23B2","0707F8A55C34596E0F7F1EABF202D40D9F0505CD"),
                new CertificateInfo(
                    "CN=Microsoft IT TLS CA 4, OU=Microsoft IT, O=Microsoft Corporation, L=Redmond, S=Washington, C=US",
                    "CN=*.azurewebsites.net",
                    "160000708D70A2A4CB63ABA1C700000000708D","3AB0B1C27F746FD90C34F0D6A960CF73A4229DE8"),
            };
            

            Logger.Debug("Attach ServerCertificateValidationCallback");
            // The previous global callback is saved before being replaced, so earlier validation
            // still runs after the pin check passes.
            ChainedServerCertValidationCallback = ServicePointManager.ServerCertificateValidationCallback;
            
            // This assignment is process-wide: it affects every connection that consults
            // ServicePointManager, not only the channels made here.
            ServicePointManager.ServerCertificateValidationCallback = OnValidateServerCertificate;
            
        }

        private static bool OnValidateServerCertificate(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            Logger.Debug("ServicePointManager.ServerCertificateValidationCallback");
            try
            {
                // Validate our cert
                ValidateServerCertificate(certificate);
            }
            catch (SecurityNegotiationException e)
            {
                Logger.Debug("Error in ValidateServerCertificate", e);
                // A certificate outside the allow-list fails immediately, without consulting the
                // chained callback or sslPolicyErrors.
                return false;
            }

            // Chain to wherever was originally wired.
            if (ChainedServerCertValidationCallback != null)
            {
                // When a callback was installed earlier, its verdict is final, including how it
                // treats sslPolicyErrors.
                return ChainedServerCertValidationCallback(
                    sender,
                    certificate,
                    chain,
                    sslPolicyErrors);
            }

            // Make sure SSL is happy with the cert.
            return (sslPolicyErrors == SslPolicyErrors.None);
        }

        private static void ValidateServerCertificate(X509Certificate certificate)
        {
            // This validation ensures the certificate is one we expect.
            if (certificate == null)
                throw new ArgumentNullException("certificate");

            // Builds the comparable form of the presented certificate; its string form appears in
            // the exception text.
            var currentCert = new CertificateInfo(certificate);

            if (!AllowedCertificates.Contains(currentCert))
                throw new SecurityNegotiationException(
                    $"Not the server certificate we expected: {currentCert}");
            
        }

        /// <summary>Returns a WCF channel.</summary>
        /// <typeparam name="T">WCF channel type</typeparam>
        /// <returns>A rock solid WCF channel.</returns>
        public virtual T CreateChannel<T>() where T : class
        {
            return CreateChannel<T>("*", null);
        }

        /// <summary>Returns a WCF channel.</summary>
        /// <typeparam name="T">WCF channel type</typeparam>
        /// <param name="endpointConfigurationName">Endpoint Configuration Name</param>
        /// <returns>A rock solid WCF channel.</returns>
        public virtual T CreateChannel<T>(string endpointConfigurationName) where T : class
        {
            return this.CreateChannel<T>(endpointConfigurationName, null);
        }

        public virtual T CreateChannel<T>(string endpointConfigurationName, string endpointAddress) where T : class
        {
            // The factory is fetched from the cache or built first. The new channel gets a Faulted
            // handler, so a broken channel is closed or aborted without the caller doing it.
            var channel = this.GetFactory<T>(endpointConfigurationName, endpointAddress).CreateChannel();
            ((IClientChannel)(object)channel).Faulted += this.ChannelFaulted;
            return channel;
        }

        protected virtual ChannelFactory<T> GetFactory<T>(string endpointConfigurationName, string endpointAddress) where T : class
        {
            // The key combines the contract type's hash with the configuration name and address in
            // a multiply-by-397-and-xor pattern, with null treated as empty. The unchecked block
            // lets the multiplications wrap instead of throwing.
            var hash = typeof(T).GetHashCode();
            unchecked
            {
                hash = (hash * 397) ^ (endpointConfigurationName ?? string.Empty).GetHashCode();
                hash = (hash * 397) ^ (endpointAddress ?? string.Empty).GetHashCode();
            }
            // Lookup and insertion happen under one lock, so two threads asking for the same key
            // build only one factory.
            lock (SyncRoot)
            {
                ChannelFactory factory;
                if (Factories.TryGetValue(hash, out factory))
                    return factory as ChannelFactory<T>;
                factory = CreateFactoryInstance<T>(endpointConfigurationName, endpointAddress);
                // A factory is cached only after it has opened successfully; a failure in
                // CreateFactoryInstance leaves the cache unchanged.
                Factories.Add(hash, factory);
                return factory as ChannelFactory<T>;
            }
        }



        private ChannelFactory CreateFactoryInstance<T>(string endpointConfigurationName, string endpointAddress)
        {
            Logger.Debug($"CreateFactoryInstance for endpoint {endpointAddress}, {endpointConfigurationName}");

            ChannelFactory factory = null;

            if (!string.IsNullOrEmpty(endpointAddress))
            {
                if (!endpointAddress.ToLowerInvariant().StartsWith("http"))
                    endpointAddress = "https://" + endpointAddress;
                //create the basic https binding for the given endpoint address
                factory = new ChannelFactory<T>(new BasicHttpsBinding
                {
                    Security =
                    {
                        Mode = BasicHttpsSecurityMode.Transport,
                    },
                    MaxReceivedMessageSize = 104857600 //100MB
                }, new EndpointAddress(endpointAddress));


            }
            else
            {
                //if no address is set, fall back to the endpointConfigurationName
                // .NET's WCF client reads no endpoint configuration (app.config), so there is none to fall back to.
                throw new InvalidOperationException($"No endpoint address for {endpointConfigurationName}.");
            }
            // Subscribed before Open, so a fault during or after opening evicts the factory from
            // the cache.
            factory.Faulted += FactoryFaulted;
            factory.Open();
            return factory;
        }

        private void ChannelFaulted(object sender, EventArgs e)
        {
            // Close is tried first for a graceful shutdown; if it throws, Abort releases the
            // channel immediately.
            var channel = (IClientChannel)sender;
            try
            {
                ((ICommunicationObject)(object)channel).Close();
            }
            catch
            {
                channel.Abort();
            }
            Logger.Warn("Exc_ChannelFailure");
        }

        private void FactoryFaulted(object sender, EventArgs args)
        {
            var factory = (ChannelFactory)sender;
            try
            {
                factory.Close();
            }
            catch
            {
                factory.Abort();
            }
            // Only generic ChannelFactory<T> instances are searched for, which covers everything
            // this class creates. The first entry holding this factory is removed, so the next
            // request builds a fresh one.
            var genericArguments = factory.GetType().GetGenericArguments();
            if (genericArguments != null && (genericArguments.Length == 1))
            {
                foreach (var entry in Factories)
                {
                    if (entry.Value != factory)
                        continue;
                    Factories.Remove(entry.Key);
                    break;
                }
            }
            Logger.Warn("Exc_ChannelFactoryFailure");
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Closes every cached factory, aborting any whose Close throws, then empties the shared
        /// cache. The certificate callback stays installed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            lock (SyncRoot)
            {
                foreach (var hash in Factories.Keys)
                {
                    var factory = Factories[hash];
                    try
                    {
                        factory.Close();
                    }
                    catch
                    {
                        factory.Abort();
                    }
                }
                Factories.Clear();
            }
        }
    }
}
