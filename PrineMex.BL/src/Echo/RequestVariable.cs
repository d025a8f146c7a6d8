/*
 * Carries the values of one request in a plain mutable holder with two Guid keys, a scan file
 * stream, a client version text, a requested action and an operating system family, each exposed
 * through a get/set property over its own field.
 */
using System;
using System.IO;
using PrineMex.BL.Echo.Enums;

namespace PrineMex.BL.Echo
{
    public class RequestVariable
    {
        private Guid companyKey;
        private Guid assetKey;
        private Stream scanFile;
        private string clientVersion;
        private RequestAction action;
        private OperatingSystemFamily operatingSystem;

        /// <summary>
        /// Assigns nothing, so every property returns its type's default until a caller sets it.
        /// </summary>
        public RequestVariable()
        {
            
        }

        public Guid CompanyKey
        {
            get { return companyKey; }
            set { companyKey = value; }
        }

        public Guid AssetKey
        {
            get { return assetKey; }
            set { assetKey = value; }
        }

        /// <summary>
        /// Keeps the caller's stream reference as given; this class never opens, reads, seeks or
        /// disposes it.
        /// </summary>
        public Stream ScanFile
        {
            get { return scanFile; }
            set { scanFile = value; }
        }

        /// <summary>
        /// Setters here store any value without checks, null included.
        /// </summary>
        public string ClientVersion
        {
            get { return clientVersion; }
            set { clientVersion = value; }
        }

        public RequestAction Action
        {
            get { return action; }
            set { action = value; }
        }

        public OperatingSystemFamily OperatingSystem
        {
            get { return operatingSystem; }
            set { operatingSystem = value; }
        }
    }
}
