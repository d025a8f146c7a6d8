/*
 * Holds a class that cannot be instantiated and has only private static factory methods. Each
 * method builds one helpdesk page type with its parameterless constructor and returns it typed as
 * object.
 */
namespace __ASP {
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Resources;
    using ASP;
    using LS;
    
    
    internal class FastObjectFactory_app_web_g2hd2hkg {
        
        /// <summary>
        /// The private constructor blocks instances, and every member is static.
        /// </summary>
        private FastObjectFactory_app_web_g2hd2hkg() {
        }
        
        /// <summary>
        /// Each call returns a new page instance. None of the factories caches or reuses a page.
        /// </summary>
        private static object Create_ASP_helpdesk_helpdeskactions2_aspx() {
            return new ASP.helpdesk_helpdeskactions2_aspx();
        }
        
        private static object Create_ASP_helpdesk_printpreview_aspx() {
            return new ASP.helpdesk_printpreview_aspx();
        }
        
        private static object Create_ASP_helpdesk_refreshcache_aspx() {
            return new ASP.helpdesk_refreshcache_aspx();
        }
        
        private static object Create_ASP_helpdesk_ticketnotes_aspx() {
            return new ASP.helpdesk_ticketnotes_aspx();
        }
        
        private static object Create_ASP_helpdesk_hdfirstrun_aspx() {
            return new ASP.helpdesk_hdfirstrun_aspx();
        }
        
        private static object Create_ASP_helpdesk_helpdeskactions_aspx() {
            return new ASP.helpdesk_helpdeskactions_aspx();
        }
    }
}
