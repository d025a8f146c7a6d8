/*
 * Requires the status permission through CheckRoleRedirect, then lets General.ExportLicense
 * produce the whole response for the licence export.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace LS
{
    public partial class ExportLicenses : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(Enums.Permission.STATUS);

            General.ExportLicense();
        }
    }
}
