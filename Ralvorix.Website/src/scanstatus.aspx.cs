/*
 * Ends anonymous requests with an empty response, checks the People permission, then fills three
 * public scan-status fields from LS.WS.Scanstatus.
 */
using System;
using System.Web.UI;

using System.Web;
using LS;
using LS.WS;

public partial class scanstatus : LS.NoViewStatePage
{

    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (LS.User.Current() == null)
        {
            Response.Clear();
            Response.End();
            return;
        }
        // Permission check for the whole page.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.People);
         
        // Inprogress is passed as out, so the handler must assign it; Placeinqueue and Serverdown
        // are passed by ref.
        LS.WS.Scanstatus.Load(sender, e, out Inprogress, ref Placeinqueue, ref Serverdown);
    }

}
