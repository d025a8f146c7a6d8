/*
 * Holds one mobile device's sync record (model, OS, access state, first and last sync times,
 * mailbox and server) as settable properties with no logic of its own.
 */
using System;

namespace LS.Models.Exchange {
    public class ExchangeActiveSyncDevice {
        public ExchangeActiveSyncDevice() { }

        public int ActiveSyncDeviceId { get; set; }

        public int ServerId { get; set; }

        public int ServerAssetId { get; set; }

        public string DeviceFriendlyName { get; set; }

        public string DeviceModel { get; set; }

        public string DeviceOs { get; set; }

        public string ClientType { get; set; }

        public string DeviceAccessState { get; set; }

        /// <summary>
        /// Both sync times are non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime FirstSyncTime { get; set; }

        public DateTime LastSuccessSync { get; set; }

        public string Mailbox { get; set; }

        public string ExchangeServer { get; set; }

        /// <summary>
        /// Unlike the other ids, this can be null.
        /// </summary>
        public int? AssetId { get; set; }
    }
}
