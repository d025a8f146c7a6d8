/*
 * Holds one private static creator per credentials page type, each returning a new instance typed
 * as object. The private constructor keeps the holder itself from being instantiated.
 */
using System.Collections.Concurrent;
using System.Security.Permissions;

namespace __ASP {
    internal class FastObjectFactory_app_web_wopykm1t {
        private FastObjectFactory_app_web_wopykm1t() {}
        
        private static object Create_ASP_scanning_credentials_credentialsactions_aspx() {
            return new ASP.scanning_credentials_credentialsactions_aspx();
        }

        private static object Create_ASP_scanning_credentials_default_aspx() {
            return new ASP.scanning_credentials_default_aspx();
        }

        private static object Create_ASP_scanning_credentials_credentialsmappings_aspx() {
            // Creates the mappings page. Its constructor performs the one-time static setup if it
            // has not completed yet.
            return new ASP.scanning_credentials_credentialsmappings_aspx();
        }

        private static object Create_ASP_scanning_credentials_selectcredential_aspx() {
            return new ASP.scanning_credentials_selectcredential_aspx();
        }

        private static object Create_ASP_scanning_credentials_currentcredentials_aspx() {
            return new ASP.scanning_credentials_currentcredentials_aspx();
        }
    }
}
