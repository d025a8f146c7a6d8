namespace LS.Models.Citrix {
    /// <summary>
    /// A static IP address that has manually been added to the VIF
    /// </summary>
    public class CitrixVirtualInterfaceAddress {

        /// <summary>
        /// InterfaceId links this address back to CitrixVirtualInterface.InterfaceId.
        /// </summary>
        public CitrixVirtualInterfaceAddress() {

        }

        public int AddressId { get; set; }
        public int InterfaceId { get; set; }
        public string Ip { get; set; }

    }
}
