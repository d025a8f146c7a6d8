/*
 * Holds DICOM identifying values for a device as plain strings. Each property is bound to a
 * snake_case JSON key through a Newtonsoft.Json attribute, so the object can be written to or read
 * from JSON without extra mapping code. No property checks or normalizes what it stores.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using Newtonsoft.Json;
    
    
    public class DicomInput {
        
        /// <summary>
        /// Every backing field starts as null, and each property only stores and returns it. A
        /// value that was never assigned stays null rather than becoming an empty string; whether
        /// that null is written out depends on the serializer settings in use.
        /// </summary>
        private string classUid;
        
        private string versionName;
        
        private string applicationEntity;
        
        private string manufacturer;
        
        private string model;
        
        private string serialNumber;
        
        private string softwareVersion;
        
        private string name;
        
        /// <summary>
        /// The public parameterless constructor lets Newtonsoft.Json create an instance before it
        /// fills properties from the matching keys.
        /// </summary>
        public DicomInput() {
        }
        
        /// <summary>
        /// The attribute string, not the C# property name, is the JSON key. Renaming the property
        /// leaves the wire format unchanged, while changing the string breaks any reader or writer
        /// that expects class_uid.
        /// </summary>
        [JsonPropertyAttribute("class_uid")]
        public string ClassUid {
            get {
                return this.classUid;
            }
            set {
                this.classUid = value;
            }
        }
        
        [JsonPropertyAttribute("version_name")]
        public string VersionName {
            get {
                return this.versionName;
            }
            set {
                this.versionName = value;
            }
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
        
        [JsonPropertyAttribute("manufacturer")]
        public string Manufacturer {
            get {
                return this.manufacturer;
            }
            set {
                this.manufacturer = value;
            }
        }
        
        [JsonPropertyAttribute("model")]
        public string Model {
            get {
                return this.model;
            }
            set {
                this.model = value;
            }
        }
        
        /// <summary>
        /// serial_number is the same key Hl7Input uses for its own serial number, so the two
        /// objects carry this value under one name.
        /// </summary>
        [JsonPropertyAttribute("serial_number")]
        public string SerialNumber {
            get {
                return this.serialNumber;
            }
            set {
                this.serialNumber = value;
            }
        }
        
        [JsonPropertyAttribute("software_version")]
        public string SoftwareVersion {
            get {
                return this.softwareVersion;
            }
            set {
                this.softwareVersion = value;
            }
        }
        
        [JsonPropertyAttribute("name")]
        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }
    }
}
