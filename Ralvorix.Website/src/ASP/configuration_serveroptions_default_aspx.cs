namespace ASP
{
    /// <summary>
    /// The server options page (configuration/ServerOptions/Default.aspx) as the site serves it: 006's half of
    /// Configuration_Serveroptions_Default builds and renders the page (the markup,
    /// Default.aspx, would build the same controls a second time, so it is not laid out).
    /// </summary>
    public class configuration_serveroptions_default_aspx : global::Configuration_Serveroptions_Default, System.Web.SessionState.IRequiresSessionState
    {
        public configuration_serveroptions_default_aspx()
        {
            AppRelativeVirtualPath = "~/configuration/ServerOptions/Default.aspx";
        }
    }
}
