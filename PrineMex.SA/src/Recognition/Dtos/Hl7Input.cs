/*
 * Carries HL7 identification values for a device as twelve strings, each bound to a snake_case
 * JSON key by a Newtonsoft.Json attribute. Three of its keys match keys that DicomInput also uses:
 * application_entity, serial_number and manufacturer. That gives the two DTOs a shared naming
 * scheme even though neither references the other. Every property is a plain pass-through to its
 * backing field, with no validation or normalization.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using Newtonsoft.Json;
    
    
    public class Hl7Input {
        
        private string applicationEntity;
        
        private string stationName;
        
        private string modality;
        
        private string deviceType;
        
        private string serialNumber;
        
        private string manufacturer;
        
        /// <summary>
        /// The sending and receiving application and facility values are four independent strings.
        /// Nothing ties a sender to a receiver, so a caller may set any subset and leave the rest
        /// null.
        /// </summary>
        private string sendingApplication;
        
        private string sendingFacility;
        
        private string receivingApplication;
        
        private string receivingFacility;
        
        private string messageType;
        
        private string messageVersion;
        
        /// <summary>
        /// Needed by Newtonsoft.Json to construct the object before it assigns properties. All
        /// twelve fields remain null until they are set.
        /// </summary>
        public Hl7Input() {
        }
        
        [JsonPropertyAttribute("application_entity")]
        public string ApplicationEntity {
            get {
                return this.applicationEntity;
            }
            set {
                this.applicationEntity = value;
            }
        }
        
        [JsonPropertyAttribute("station_name")]
        public string StationName {
            get {
                return this.stationName;
            }
            set {
                this.stationName = value;
            }
        }
        
        [JsonPropertyAttribute("modality")]
        public string Modality {
            get {
                return this.modality;
            }
            set {
                this.modality = value;
            }
        }
        
        [JsonPropertyAttribute("device_type")]
        public string DeviceType {
            get {
                return this.deviceType;
            }
            set {
                this.deviceType = value;
            }
        }
        
        [JsonPropertyAttribute("serial_number")]
        public string SerialNumber {
            get {
                return this.serialNumber;
            }
            set {
                this.serialNumber = value;
            }
        }
        
        [JsonPropertyAttribute("manufacturer")]
        public string Manufacturer {
            get {
                return this.manufacturer;
            }
            set {
                this.manufacturer = value;
            }
        }
        
        [JsonPropertyAttribute("sending_application")]
        public string SendingApplication {
            get {
                return this.sendingApplication;
            }
            set {
                this.sendingApplication = value;
            }
        }
        
        [JsonPropertyAttribute("sending_facility")]
        public string SendingFacility {
            get {
                return this.sendingFacility;
            }
            set {
                this.sendingFacility = value;
            }
        }
        
        [JsonPropertyAttribute("receiving_application")]
        public string ReceivingApplication {
            get {
                return this.receivingApplication;
            }
            set {
                this.receivingApplication = value;
            }
        }
        
        [JsonPropertyAttribute("receiving_facility")]
        public string ReceivingFacility {
            get {
                return this.receivingFacility;
            }
            set {
                this.receivingFacility = value;
            }
        }
        
        /// <summary>
        /// message_type and message_version are kept as whatever strings are assigned. They are not
        /// split into parts or checked against any list of known values here.
        /// </summary>
        [JsonPropertyAttribute("message_type")]
        public string MessageType {
            get {
                return this.messageType;
            }
            set {
                this.messageType = value;
            }
        }
        
        [JsonPropertyAttribute("message_version")]
        public string MessageVersion {
            get {
                return this.messageVersion;
            }
            set {
                this.messageVersion = value;
            }
        }
    }
}
