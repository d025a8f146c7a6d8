/*
 * Holds the facts gathered about one asset that may duplicate another: ids, network addresses,
 * scanned serial, type and service banner text, plus MAC lists comparing it with a scanning asset.
 * Every property passes straight through to a private field with no checks, and the three lists
 * start empty so callers can add to them without creating them first.
 */
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;

namespace PrineMex.BL.DuplicateMerging
{
    public class Duplicate
    {
        /// <summary>
        /// Leaves every field at its initializer or default, e.g. AssetId 0, OidFound false and the
        /// string fields null.
        /// </summary>
        public Duplicate() { }

        private int _assetId;
        public int AssetId
        {
            get => _assetId;
            set => _assetId = value;
        }

        private string _assetUnique;
        public string AssetUnique
        {
            get => _assetUnique;
            set => _assetUnique = value;
        }

        private string _ipAddress;
        public string IpAddress
        {
            get => _ipAddress;
            set => _ipAddress = value;
        }

        private string _mac;
        public string Mac
        {
            get => _mac;
            set => _mac = value;
        }

        /// <summary>
        /// Set on its own; nothing here derives it from AllMacs or the shared lists or keeps it in
        /// step with them.
        /// </summary>
        private int _macCount;
        public int MacCount
        {
            get => _macCount;
            set => _macCount = value;
        }

        private bool _oidFound = false;
        public bool OidFound
        {
            get => _oidFound;
            set => _oidFound = value;
        }

        private string _serialNumberScanned;
        public string SerialNumberScanned
        {
            get => _serialNumberScanned;
            set => _serialNumberScanned = value;
        }

        private AssetTypes _assetType;
        public AssetTypes AssetType
        {
            get => _assetType;
            set => _assetType = value;
        }

        private string _httpServer;
        public string HttpServer
        {
            get => _httpServer;
            set => _httpServer = value;
        }

        private string _httpsServer;
        public string HttpsServer
        {
            get => _httpsServer;
            set => _httpsServer = value;
        }

        private string _httpTitle;
        public string HttpTitle
        {
            get => _httpTitle;
            set => _httpTitle = value;
        }

        private string _ftpHeader;
        public string FTPheader
        {
            get => _ftpHeader;
            set => _ftpHeader = value;
        }

        private string _smtpHeader;
        public string SMTPheader
        {
            get => _smtpHeader;
            set => _smtpHeader = value;
        }

        private string _sshServer;
        public string SSHServer
        {
            get => _sshServer;
            set => _sshServer = value;
        }

        /// <summary>
        /// This list contains the shared Mac Addresses between a scanning asset and one in our database
        /// </summary>
        private List<string> _sharedMacsWithScanningAsset = new List<string>();
        /// <summary>
        /// The setter replaces the whole list, so assigning null drops the empty default and later
        /// Add calls on it would throw.
        /// </summary>
        public List<string> SharedMacsWithScanningAsset
        {
            get => _sharedMacsWithScanningAsset;
            set => _sharedMacsWithScanningAsset = value;
        }

        /// <summary>
        /// This list contains the shared Mac Addresses between a second scanning asset and the matched asset in the database (new shared mac addresses)
        /// </summary>
        private List<string> _sharedMacsWithRemainingAsset = new List<string>();
        public List<string> SharedMacsWithRemainingAsset
        {
            get => _sharedMacsWithRemainingAsset;
            set => _sharedMacsWithRemainingAsset = value;
        }
        /// <summary>
        /// Starts as its own empty list, separate from the two shared-MAC lists; nothing in this
        /// class keeps the three consistent.
        /// </summary>
        private List<string> _allMacs = new List<string>();
        public List<string> AllMacs
        {
            get => _allMacs;
            set => _allMacs = value;
        }
    }
}
