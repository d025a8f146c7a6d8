/*
 * Holds a static method returning a new redirecting configuration page; the private constructor
 * blocks instances.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_xpg1unwc {
        
        private FastObjectFactory_app_web_xpg1unwc() {
        }
        
        private static object Create_ASP_configuration_itassetdataplatform_default_aspx() {
            return new ASP.configuration_itassetdataplatform_default_aspx();
        }
    }
}
