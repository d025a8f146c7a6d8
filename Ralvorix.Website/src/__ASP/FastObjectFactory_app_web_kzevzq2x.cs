/*
 * Creates instances of ten stylesheet page classes through private static methods, one per class.
 * Each method takes no arguments, returns a new instance typed as object and keeps no state, so
 * the methods share one signature.
 */
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace __ASP {
    internal class FastObjectFactory_app_web_kzevzq2x {
    
        /// <summary>
        /// Private, and the class has only static members, so it is never instantiated.
        /// </summary>
        private FastObjectFactory_app_web_kzevzq2x() {}
    
        /// <summary>
        /// Returns a new instance on each call; nothing is cached.
        /// </summary>
        private static object Create_ASP_css_navigation_css_aspx() {
            return new ASP.css_navigation_css_aspx();
        }
    
        private static object Create_ASP_css_style_aspx() {
            return new ASP.css_style_aspx();
        }
    
        private static object Create_ASP_css_firstrun_admincredentials_css_aspx() {
            return new ASP.css_firstrun_admincredentials_css_aspx();
        }
    
        private static object Create_ASP_css_knowledgebase_css_aspx() {
            return new ASP.css_knowledgebase_css_aspx();
        }
    
        private static object Create_ASP_css_report_css_aspx() {
            return new ASP.css_report_css_aspx();
        }
    
        private static object Create_ASP_css_client_master_css_aspx() {
            return new ASP.css_client_master_css_aspx();
        }
    
        private static object Create_ASP_css_main_master_css_aspx() {
            return new ASP.css_main_master_css_aspx();
        }
    
        private static object Create_ASP_css_ticket_css_aspx() {
            return new ASP.css_ticket_css_aspx();
        }
    
        private static object Create_ASP_css_helpdesk_master_css_aspx() {
            return new ASP.css_helpdesk_master_css_aspx();
        }
    
        private static object Create_ASP_css_newticket_css_aspx() {
            return new ASP.css_newticket_css_aspx();
        }
    }
}
