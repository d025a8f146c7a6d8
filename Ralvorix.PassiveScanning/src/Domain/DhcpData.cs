/*
 * Holds the fields parsed from one DHCP or DHCPv6 message as settable properties: addresses,
 * client identifiers, vendor data, requested options, MUD URL and message type. Its only logic is
 * IsRequest, which chooses a message-type table by DhcpVersion and reports whether the message
 * comes from the client.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.PassiveScanning.Domain
{
    public class DhcpData
    {
        /// <summary>
        /// The value 6 selects the DHCPv6 table in IsRequest; every other value, including the
        /// default 0, is read as DHCPv4.
        /// </summary>
        private int _dhcpVersion;
        public int DhcpVersion
        {
            get { return _dhcpVersion; }
            set { _dhcpVersion = value; }
        }

        private string _parameters;
        public string Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        private string _vendor;
        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }

        private string _hostName;
        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        private string _clientIpAddress;
        public string ClientIpAddress
        {
            get { return _clientIpAddress; }
            set { _clientIpAddress = value; }
        }

        private string _yourIpAddress;
        public string YourIpAddress
        {
            get { return _yourIpAddress; }
            set { _yourIpAddress = value; }
        }

        private string _clientMacAddress;
        public string ClientMacAddress
        {
            get { return _clientMacAddress; }
            set { _clientMacAddress = value; }
        }

        private string _requestedIpAddress;
        /// <summary>
        /// Requested IP Address (DHCP option 50, &lt;https://datatracker.ietf.org/doc/html/rfc2132#section-9.1&gt;).
        /// </summary>
        public string RequestedIpAddress
        {
            get { return _requestedIpAddress; }
            set { _requestedIpAddress = value; }
        }

        private byte _clientIdentifierType;
        public byte ClientIdentifierType
        {
            get { return _clientIdentifierType; }
            set { _clientIdentifierType = value; }
        }

        private string _clientIdentifier;
        public string ClientIdentifier
        {
            get { return _clientIdentifier; }
            set { _clientIdentifier = value; }
        }

        private string _clientFQDN;
        public string ClientFQDN
        {
            get { return _clientFQDN; }
            set { _clientFQDN = value; }
        }

        private string _duid;
        public string DUID
        {
            get { return _duid; }
            set { _duid = value; }
        }

        /// <summary>
        /// Nullable, so an absent enterprise number can be told apart from a value of 0.
        /// </summary>
        private int? _enterpriseNumber;
        public int? EnterpriseNumber
        {
            get { return _enterpriseNumber; }
            set { _enterpriseNumber = value; }
        }

        /// <summary>
        /// Null until assigned; no list is created by default.
        /// </summary>
        private System.Collections.Generic.List<ushort> _optionRequestList;
        /// <summary>
        /// Parameter Request List options requested by the client.
        /// </summary>
        public System.Collections.Generic.List<ushort> OptionRequestList
        {
            get { return _optionRequestList; }
            set { _optionRequestList = value; }
        }

        private string _vendorData;
        /// <summary>
        /// Vendor specific device information sent by the client.
        /// </summary>
        public string VendorData
        {
            get { return _vendorData; }
            set { _vendorData = value; }
        }

        private string _vendorOptionData;
        /// <summary>
        /// Vendor specific option data.
        /// </summary>
        public string VendorOptionData
        {
            get { return _vendorOptionData; }
            set { _vendorOptionData = value; }
        }

        /// <summary>
        /// Read by IsRequest together with DhcpVersion; the same number can mean different messages
        /// in the two versions.
        /// </summary>
        private int _messageType;
        public int MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        private string _mud;
        /// <summary>
        /// MUD URL from the DHCP or DHCPv6 MUD option.
        /// </summary>
        public string Mud
        {
            get { return _mud; }
            set { _mud = value; }
        }

        /// <summary>
        /// Direction derived from the DHCP message type. True if the message originates from the client side.
        /// </summary>
        public bool IsRequest
        {
            get
            {
                // Computed from the current values on each access. Example: MessageType 7 gives
                // true for DHCPv4 but false for DHCPv6, while 3 gives true in both.
                if (this.DhcpVersion == 6)
                {
                    // DHCPv6 (RFC 8415)
                    switch (this.MessageType)
                    {
                        case 1: return true; // SOLICIT
                        case 3: return true; // REQUEST
                        case 4: return true; // CONFIRM
                        case 5: return true; // RENEW
                        case 6: return true; // REBIND
                        case 8: return true; // RELEASE
                        case 9: return true; // DECLINE
                        case 11: return true; // INFORMATION-REQUEST
                        // Codes not listed, including 0 and the server-side messages, count as not
                        // a request.
                        default: return false;
                    }
                }

                // DHCP (RFC 2131/2132)
                switch (this.MessageType)
                {
                    case 1: return true; // DISCOVER
                    case 3: return true; // REQUEST
                    case 4: return true; // DECLINE
                    case 7: return true; // RELEASE
                    case 8: return true; // INFORM
                    // Unknown or unset message types, including 0, count as not a request.
                    default: return false;
                }
            }
        }
    }
}
