/*
 * After a website-access check, turns off the role-change notice in both the database and the
 * application-wide flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class WebrolesChanges : LS.NoViewStatePage
{
	protected void Page_Load(object sender, EventArgs e)
	{
		LS.User.Current().CheckUserWebsiteAccess();

		// Without a WHERE clause this updates every row of tsysconfig.
		LS.DB.ExecuteNonQuery("UPDATE tsysconfig SET showrolechanges = 0");
		Application["showrolechange"] = false;

	}
}
