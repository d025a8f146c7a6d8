/*
 * Holds everything captured about one device: addresses, names, timestamps, ping results, flags
 * and a capped list of protocol details. Most properties are plain accessors without
 * synchronization. The details list is guarded by a private lock in the methods that add, read or
 * change entries, and each add trims the oldest clean entries above MaxDetailsPerDevice. Dirty
 * details mark data not yet processed: GetDirtyOrNewDetails returns them in a new list, and
 * ResetDetailsDirty clears the flag on all entries. A separate flag, AssetSyncPending, signals
 * that new details arrived and is consumed atomically by TakeAssetSyncPending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ralvorix.PassiveScanning.Domain
{
    public class CaptureDetails
    {
        #region ctor

        /// <summary>
        /// LastSeen and LastHostNameRetrieval both start at the supplied time; FirstSeen is not set
        /// here and keeps its default until assigned.
        /// </summary>
        public CaptureDetails(DateTime dateTimeNowFromDb)
        {
            this.LastSeen = dateTimeNowFromDb;
            this.LastHostNameRetrieval = dateTimeNowFromDb;
        }

        #endregion ctor

        #region CaptureDetails

        private int _deviceId;
        public int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        private string _manufacturer;
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        private string _ipAddress;
        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        private string _ipV6;
        public string IpV6
        {
            get { return _ipV6; }
            set { _ipV6 = value; }
        }

        private string _info;
        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }

        private long _count;
        public long Count
        {
            get { return _count; }
            set { _count = value; }
        }

        private DateTime _firstSeen;
        public DateTime FirstSeen
        {
            get { return _firstSeen; }
            set { _firstSeen = value; }
        }

        private DateTime _lastSeen;
        public DateTime LastSeen
        {
            get { return _lastSeen; }
            set { _lastSeen = value; }
        }

        private DateTime _lastHostNameRetrieval;
        public DateTime LastHostNameRetrieval
        {
            get { return _lastHostNameRetrieval; }
            set { _lastHostNameRetrieval = value; }
        }

        public int PingCount;

        private string _pingTtl;
        public string PingTtl
        {
            get { return _pingTtl; }
            set { _pingTtl = value; }
        }

        private string _rtt;
        public string Rtt
        {
            get { return _rtt; }
            set { _rtt = value; }
        }

        private CaptureProtocol _captureProtocol;
        public CaptureProtocol CaptureProtocol
        {
            get { return _captureProtocol; }
            set { _captureProtocol = value; }
        }

        private string _macAddress;
        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        /// <summary>
        /// Identifies which passive scanner instance captured this device.
        /// </summary>
        private string _passiveScannerName;
        public string PassiveScannerName
        {
            get { return _passiveScannerName; }
            set { _passiveScannerName = value; }
        }

        private bool _isDirty;
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        private string _deviceName;
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        private string _domainName;
        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        private string _ipSubNet;
        public string IpSubNet
        {
            get { return _ipSubNet; }
            set { _ipSubNet = value; }
        }

        private string _defaultGateway;
        public string DefaultGateway
        {
            get { return _defaultGateway; }
            set { _defaultGateway = value; }
        }

        private bool _detectedDuringFreshInstall;
        /// <summary>
        /// When true, device was detected shortly after the scanner started.
        /// </summary>
        public bool DetectedDuringFreshInstall
        {
            get { return _detectedDuringFreshInstall; }
            set { _detectedDuringFreshInstall = value; }
        }

        private bool _isForwarded;
        /// <summary>
        /// When true, this device was inside a forwarded packet (DHCP relay, GRE tunnel, or UDP tunnel).
        /// </summary>
        public bool IsForwarded
        {
            get { return _isForwarded; }
            set { _isForwarded = value; }
        }

        private bool _isAndroidRandomized;
        /// <summary>
        /// When true, the MAC address is a locally-administered, privacy-randomized Android Wi-Fi MAC.
        /// </summary>
        public bool IsAndroidRandomized
        {
            get { return _isAndroidRandomized; }
            set { _isAndroidRandomized = value; }
        }

        /// <summary>
        /// Flag raised when new details were put on this device, so that only devices that actually have something
        /// to process are synchronized.
        /// </summary>
        private int _assetSyncPending;
        /// <summary>
        /// Stored as an int (1 pending, 0 clear) so the same field can be read and written with
        /// Volatile and swapped with Interlocked.Exchange.
        /// </summary>
        public bool AssetSyncPending
        {
            get { return global::System.Threading.Volatile.Read(ref this._assetSyncPending) == 1; }

            set { global::System.Threading.Volatile.Write(ref this._assetSyncPending, value ? 1 : 0); }
        }

        /// <summary>
        /// Atomically takes (and clears) the pending flag, returning whether it was set.
        /// </summary>
        public bool TakeAssetSyncPending()
        {
            // Swapping in 0 returns the previous value in the same step, so when two threads race,
            // only one of them sees true.
            return global::System.Threading.Interlocked.Exchange(ref this._assetSyncPending, 0) == 1;
        }

        /// <summary>
        /// The getter hands out the live list; the methods below take _detailsSyncRoot around each
        /// access, and the snapshot methods return new lists.
        /// </summary>
        private System.Collections.Generic.List<CaptureDetailsData> _detailsData = new System.Collections.Generic.List<global::Ralvorix.PassiveScanning.Domain.CaptureDetailsData>();
        public System.Collections.Generic.List<CaptureDetailsData> DetailsData
        {
            get { return _detailsData; }
        }

        /// <summary>
        /// The detail list of a device is capped and trimmed as details are added.
        /// </summary>
        public const int MaxDetailsPerDevice = 50;

        /// <summary>
        /// The one lock object used for the details list by every method of this class that touches
        /// it.
        /// </summary>
        private readonly object _detailsSyncRoot = new object();

        /// <summary>
        /// Adding and trimming happen under one lock, so no other locked reader sees the list
        /// between the two steps.
        /// </summary>
        public void AddDetail(Ralvorix.PassiveScanning.Domain.CaptureDetailsData detail)
        {
            lock (this._detailsSyncRoot)
            {
                this.DetailsData.Add(detail);
                this.TrimDetailsData();
            }
        }

        /// <summary>
        /// Drops the oldest clean details above the cap.
        /// </summary>
        private void TrimDetailsData()
        {
            // Only clean details are removed, oldest Id first. If too few are clean, the list
            // stays above the cap.
            if (this.DetailsData.Count <= MaxDetailsPerDevice)
            {
                return;
            }

            // Example: with 53 details of which Ids 4, 9 and 20 are dirty, 3 must go, so the three
            // clean details with the lowest Ids are removed. The candidates are collected with
            // ToList before removal, so the list is not changed while the query enumerates it.
            foreach (Ralvorix.PassiveScanning.Domain.CaptureDetailsData detail in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Take(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(this.DetailsData, d => !d.IsDirty), d => d.Id), this.DetailsData.Count - MaxDetailsPerDevice)))
            {
                this.DetailsData.Remove(detail);
            }
        }

        /// <summary>
        /// A null argument makes AddRange throw inside the lock, and nothing is added.
        /// </summary>
        public void AddDetailsRange(System.Collections.Generic.IEnumerable<Ralvorix.PassiveScanning.Domain.CaptureDetailsData> details)
        {
            lock (this._detailsSyncRoot)
            {
                // Trimming runs once after the whole range has been added, so a large batch can
                // drop clean details from that same batch.
                this.DetailsData.AddRange(details);
                this.TrimDetailsData();
            }
        }

        /// <summary>
        /// Returns the first match in list order, or null when none matches; the returned object is
        /// the stored detail itself, so changes to it affect this device.
        /// </summary>
        public Ralvorix.PassiveScanning.Domain.CaptureDetailsData GetDetailByProtocolAndMessageType(Ralvorix.PassiveScanning.Domain.CaptureProtocol protocol, int messageType)
        {
            lock (this._detailsSyncRoot)
            {
                return System.Linq.Enumerable.FirstOrDefault(this.DetailsData, d => d.Protocol == protocol && d.MessageType == messageType);
            }
        }

        public int GetDetailsCount()
        {
            lock (this._detailsSyncRoot)
            {
                return this.DetailsData.Count;
            }
        }

        public bool HasAnyDetails()
        {
            lock (this._detailsSyncRoot)
            {
                return System.Linq.Enumerable.Any(this.DetailsData);
            }
        }

        /// <summary>
        /// Tests the same condition that GetDirtyOrNewDetails filters on, without building a list.
        /// </summary>
        public bool HasAnyDirtyOrNewDetails()
        {
            lock (this._detailsSyncRoot)
            {
                return System.Linq.Enumerable.Any(this.DetailsData, d => d.IsDirty);
            }
        }

        public System.Collections.Generic.List<Ralvorix.PassiveScanning.Domain.CaptureDetailsData> GetDirtyOrNewDetails()
        {
            lock (this._detailsSyncRoot)
            {
                // The list is new, but its entries are the same objects as in DetailsData.
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(this.DetailsData, d => d.IsDirty));
            }
        }

        public System.Collections.Generic.List<Ralvorix.PassiveScanning.Domain.CaptureDetailsData> GetAllDetails()
        {
            lock (this._detailsSyncRoot)
            {
                return System.Linq.Enumerable.ToList(this.DetailsData);
            }
        }

        /// <summary>
        /// Clears the flag on every detail present at the time of the call, including any added
        /// since GetDirtyOrNewDetails was called; once clean, details become candidates for
        /// trimming.
        /// </summary>
        public void ResetDetailsDirty()
        {
            lock (this._detailsSyncRoot)
            {
                foreach (Ralvorix.PassiveScanning.Domain.CaptureDetailsData detail in this.DetailsData)
                {
                    detail.IsDirty = false;
                }
            }
        }

        #endregion CaptureDetails
    }
}
