/*
 * Holds city, region, host name, time zone, organization, ISP, country and continent values as
 * eight strings. Each is bound to a lowercase JSON key through Newtonsoft.Json. The class only
 * stores and returns values; no lookup, validation or formatting happens here.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using Newtonsoft.Json;
    
    
    public class InternetInfo {
        
        private string city;
        
        private string regionCode;
        
        /// <summary>
        /// The key hostname is also used by InputDevice. Each object has its own key scope in JSON,
        /// so the two do not collide.
        /// </summary>
        private string hostName;
        
        private string timezone;
        
        private string organization;
        
        private string isp;
        
        /// <summary>
        /// CountryCode, ContinentCode and RegionCode take any string. Neither code length nor code
        /// format is enforced.
        /// </summary>
        private string countryCode;
        
        private string continentCode;
        
        /// <summary>
        /// The parameterless constructor leaves all eight fields null until Newtonsoft.Json or a
        /// caller assigns them.
        /// </summary>
        public InternetInfo() {
        }
        
        [JsonPropertyAttribute("city")]
        public string City {
            get {
                return this.city;
            }
            set {
                this.city = value;
            }
        }
        
        [JsonPropertyAttribute("regioncode")]
        public string RegionCode {
            get {
                return this.regionCode;
            }
            set {
                this.regionCode = value;
            }
        }
        
        [JsonPropertyAttribute("hostname")]
        public string HostName {
            get {
                return this.hostName;
            }
            set {
                this.hostName = value;
            }
        }
        
        [JsonPropertyAttribute("timezone")]
        public string Timezone {
            get {
                return this.timezone;
            }
            set {
                this.timezone = value;
            }
        }
        
        [JsonPropertyAttribute("organization")]
        public string Organization {
            get {
                return this.organization;
            }
            set {
                this.organization = value;
            }
        }
        
        [JsonPropertyAttribute("isp")]
        public string Isp {
            get {
                return this.isp;
            }
            set {
                this.isp = value;
            }
        }
        
        [JsonPropertyAttribute("countrycode")]
        public string CountryCode {
            get {
                return this.countryCode;
            }
            set {
                this.countryCode = value;
            }
        }
        
        [JsonPropertyAttribute("continentcode")]
        public string ContinentCode {
            get {
                return this.continentCode;
            }
            set {
                this.continentCode = value;
            }
        }
    }
}
