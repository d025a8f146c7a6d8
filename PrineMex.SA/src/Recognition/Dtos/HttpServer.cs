/*
 * Describes one HTTP service seen on a device. It records the port, whether SSL is used, the
 * server header and page title, certificate issuer and subject lists, a favicon hash,
 * authentication headers and cookies. InputDevice holds these objects in a list under its own
 * httpserver key. Newtonsoft.Json maps each property here to a compact lowercase key, so the C#
 * names do not appear in the JSON.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using System.Collections.Generic;
    using Newtonsoft.Json;
    
    
    public class HttpServer {
        
        /// <summary>
        /// port and ssl are value types. An instance with nothing assigned therefore reports port 0
        /// and ssl false, and a reader cannot tell those defaults apart from values that were
        /// actually assigned.
        /// </summary>
        private int port;
        
        private bool ssl;
        
        private string server;
        
        private string title;
        
        /// <summary>
        /// The four list fields start as null, not empty. Code that adds to HttpsX509Issuers,
        /// HttpsX509Subjects, wwwAuth or Cookies must assign a list first, or the add fails.
        /// </summary>
        private System.Collections.Generic.List<string> httpsX509Issuers;
        
        private System.Collections.Generic.List<string> httpsX509Subjects;
        
        private string faviconMD5;
        
        private System.Collections.Generic.List<string> wwwAuthHeaders;
        
        private System.Collections.Generic.List<string> cookies;
        
        public HttpServer() {
        }
        
        [JsonPropertyAttribute("port")]
        public int Port {
            get {
                return this.port;
            }
            set {
                this.port = value;
            }
        }
        
        [JsonPropertyAttribute("ssl")]
        public bool Ssl {
            get {
                return this.ssl;
            }
            set {
                this.ssl = value;
            }
        }
        
        /// <summary>
        /// Here the key httpserver names the server string inside one entry. On InputDevice the
        /// same key names the whole list of entries, so its meaning depends on nesting level.
        /// </summary>
        [JsonPropertyAttribute("httpserver")]
        public string Server {
            get {
                return this.server;
            }
            set {
                this.server = value;
            }
        }
        
        [JsonPropertyAttribute("htmltitle")]
        public string Title {
            get {
                return this.title;
            }
            set {
                this.title = value;
            }
        }
        
        [JsonPropertyAttribute("httpsx509issuer")]
        public System.Collections.Generic.List<string> HttpsX509Issuers {
            get {
                return this.httpsX509Issuers;
            }
            set {
                this.httpsX509Issuers = value;
            }
        }
        
        [JsonPropertyAttribute("httpsx509subject")]
        public System.Collections.Generic.List<string> HttpsX509Subjects {
            get {
                return this.httpsX509Subjects;
            }
            set {
                this.httpsX509Subjects = value;
            }
        }
        
        [JsonPropertyAttribute("htmlfaviconmd5")]
        public string FaviconMD5 {
            get {
                return this.faviconMD5;
            }
            set {
                this.faviconMD5 = value;
            }
        }
        
        /// <summary>
        /// The property is spelled wwwAuth while its backing field is wwwAuthHeaders. Only the key
        /// httpwwwauth is visible in serialized output.
        /// </summary>
        [JsonPropertyAttribute("httpwwwauth")]
        public System.Collections.Generic.List<string> wwwAuth {
            get {
                return this.wwwAuthHeaders;
            }
            set {
                this.wwwAuthHeaders = value;
            }
        }
        
        [JsonPropertyAttribute("httpcookie")]
        public System.Collections.Generic.List<string> Cookies {
            get {
                return this.cookies;
            }
            set {
                this.cookies = value;
            }
        }
    }
}
