/*
 * Description of one client extension: its manifest bytes, availability flags, scope and store
 * identifiers. Each bool and enum field has a Specified flag, while SpecificUsers, Manifest and
 * the strings are null when absent.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ClientExtensionType {
        public string[] SpecificUsers;
        /// <summary>
        /// Manifest is kept as raw bytes; no decoding happens here.
        /// </summary>
        public byte[] Manifest;
        public bool IsAvailable;
        public bool IsAvailableSpecified;
        public bool IsMandatory;
        public bool IsMandatorySpecified;
        public bool IsEnabledByDefault;
        public bool IsEnabledByDefaultSpecified;
        public Rebex.Exchange.ClientExtensionProvidedToType ProvidedTo;
        public bool ProvidedToSpecified;
        public Rebex.Exchange.ClientExtensionTypeType Type;
        public bool TypeSpecified;
        public Rebex.Exchange.ClientExtensionScopeType Scope;
        public bool ScopeSpecified;
        public string MarketplaceAssetId;
        public string MarketplaceContentMarket;
        public string AppStatus;
        public string Etoken;
        public ClientExtensionType() {
        }
    }
}
