/*
 * Builds the JSON shape of system recognition results from a SystemRecognitionData source. The
 * base InputData copies make, model, OS name, OS version and market model, and folds a build
 * number into the version when both are present. InputDataOther adds a kernel release and
 * InputDataWindows adds a domain role. Each subclass constructor runs the base copy first, then
 * reads its one extra value. InputDevice decides which of the three types each cs-* slot holds.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using PrineMex.Domain.Recognition;
    using Newtonsoft.Json;
    
    
    public class InputData {
        
        private string make;
        
        private string model;
        
        private string osName;
        
        private string osVersion;
        
        private string marketModel;
        
        public InputData() {
        }
        
        /// <summary>
        /// recognitionData is read member by member without a null check, so passing null throws
        /// before any property is set.
        /// </summary>
        public InputData(SystemRecognitionData recognitionData) {
            this.Make = recognitionData.Make;
            this.Model = recognitionData.Model;
            this.OsName = recognitionData.OsName;
            this.OsVersion = recognitionData.OsVersion;
            // The build number is appended only when both it and the OS version are non-empty. A
            // build number with no version is dropped, and an empty version never becomes a string
            // that starts with appended text. Example: version 10.0 with build 19045 becomes 10.0,
            // followed by the string returned by bw.ahk(-1478908927), followed by 19045. Version
            // empty with build 19045 leaves the version empty.
            if (((string.IsNullOrEmpty(recognitionData.OsBuildNumber) == false) 
                        && (string.IsNullOrEmpty(this.OsVersion) == false))) {
                this.OsVersion = (this.OsVersion + bw.ahk(-1478908927));
                this.OsVersion = (this.OsVersion + recognitionData.OsBuildNumber);
            }
            this.MarketModel = recognitionData.MarketModel;
        }
        
        [JsonPropertyAttribute("make")]
        public string Make {
            get {
                return this.make;
            }
            set {
                this.make = value;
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
        
        [JsonPropertyAttribute("os-name")]
        public string OsName {
            get {
                return this.osName;
            }
            set {
                this.osName = value;
            }
        }
        
        [JsonPropertyAttribute("os-version")]
        public string OsVersion {
            get {
                return this.osVersion;
            }
            set {
                this.osVersion = value;
            }
        }
        
        [JsonPropertyAttribute("market-model")]
        public string MarketModel {
            get {
                return this.marketModel;
            }
            set {
                this.marketModel = value;
            }
        }
    }
    
    /// <summary>
    /// InputDevice uses this type for its cs-mac and cs-linux slots, which adds the
    /// os-kernel-release key to those objects.
    /// </summary>
    public class InputDataOther : InputData {
        
        private string osKernelRelease;
        
        public InputDataOther() {
        }
        
        /// <summary>
        /// The base constructor runs first, so the inherited fields are already set before the
        /// kernel release is copied. This includes the version extended with the build number.
        /// </summary>
        public InputDataOther(SystemRecognitionData recognitionData) : 
                base(recognitionData) {
            this.OsKernelRelease = recognitionData.OsKernelRelease;
        }
        
        [JsonPropertyAttribute("os-kernel-release")]
        public string OsKernelRelease {
            get {
                return this.osKernelRelease;
            }
            set {
                this.osKernelRelease = value;
            }
        }
    }
    
    /// <summary>
    /// In InputDevice this type backs only the cs-wmi slot, so win-domain-role appears only there.
    /// </summary>
    public class InputDataWindows : InputData {
        
        private int winDomainRole;
        
        public InputDataWindows() {
        }
        
        public InputDataWindows(SystemRecognitionData recognitionData) : 
                base(recognitionData) {
            // The source's WinDomainRole is nullable. GetValueOrDefault turns a missing role into
            // 0, so an absent role and a role of 0 produce the same output.
            this.WinDomainRole = recognitionData.WinDomainRole.GetValueOrDefault();
        }
        
        [JsonPropertyAttribute("win-domain-role")]
        public int WinDomainRole {
            get {
                return this.winDomainRole;
            }
            set {
                this.winDomainRole = value;
            }
        }
    }
}
