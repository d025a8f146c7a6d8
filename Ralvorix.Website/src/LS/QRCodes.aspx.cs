/*
 * Checks the scanning permission, then lets one of two General helpers produce the QR-code
 * response.
 */
using LS.Enums;
using System;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZXing.Common;

namespace LS
{
    public partial class QRCodes : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(Enums.Permission.SCANNING);

            // Any value for single, even an empty one, picks the single variant.
            if (Request["single"] != null)
            {
                General.QRCodesSingle();
            }
            else
            {
                General.QRCodes();
            }
        }
    }
}
