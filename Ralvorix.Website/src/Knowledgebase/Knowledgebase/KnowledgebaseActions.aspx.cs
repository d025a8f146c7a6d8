using System;
using LS;

public partial class Knowledgebase_Knowledgebase_KnowledgebaseActions : LS.NoViewStatePage
{
    /// <summary>
    /// Rights are checked before any loading, so that the shared loader never runs for a user
    /// without the admin options permission.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Admin_Options);

        LS.CF.KnowledgebaseActions.Load(sender, e);
        // A posted form is answered with the JSON alone, without the form the page renders after it.
        if (IsPostBack) Response.End();
    }
}
