/*
 * Wraps one user-agent string under the camel-case JSON key userAgent, unlike the lowercase keys
 * of the sibling DTOs. InputDevice collects these objects in a list under the key hua.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using Newtonsoft.Json;
    
    
    public class HttpUserAgent {
        
        private string userAgent;
        
        public HttpUserAgent() {
        }
        
        [JsonPropertyAttribute("userAgent")]
        public string UserAgent {
            get {
                return this.userAgent;
            }
            set {
                this.userAgent = value;
            }
        }
    }
}
