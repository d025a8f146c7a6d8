/*
 * Loads the asset actions page uncached with a ten-minute script limit, then passes fileup,
 * txtdocname and the comment and custom-field fields to a shared loader.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class AssetActions : LS.NoViewStatePage
{
	public string comment;
	/// <summary>
	/// Starts as an empty table, so it is not null when passed into the loader.
	/// </summary>
	public DataTable CustomFieldValues = new DataTable();

	protected void Page_Load(object sender, EventArgs e)
	{
		// Together these stop the response being reused from a cache; Expires of -1 marks it
		// already expired.
		Response.CacheControl = "no-cache";
		Response.AddHeader("Pragma", "no-cache");
		Response.Expires = -1;

		Server.ScriptTimeout = 600; //10 min

		LS.WS.AssetActions.Load(sender, e, fileup, txtdocname, ref comment, ref CustomFieldValues);
	}
}
