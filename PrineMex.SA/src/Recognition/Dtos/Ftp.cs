/*
 * Wraps a single FTP banner string under the JSON key banner, so the value serializes as a nested
 * object with one field rather than as a bare string.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using Newtonsoft.Json;
    
    
    public class Ftp {
        
        private string banner;
        
        public Ftp() {
        }
        
        [JsonPropertyAttribute("banner")]
        public string Banner {
            get {
                return this.banner;
            }
            set {
                this.banner = value;
            }
        }
    }
}
