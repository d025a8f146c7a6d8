namespace ASP
{
    /// <summary>
    /// Software/report.aspx, which the software master's menu links for each software report (129's object factory
    /// creates it): the console's report page (Report/report.aspx's page on reporttest)
    /// in the software master, as Scanning/report.aspx shows it in the scanning master.
    /// </summary>
    public class software_report_aspx : report_report_aspx
    {
        public software_report_aspx()
        {
            AppRelativeVirtualPath = "~/Software/report.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "~/Software/Software.master";
        }
    }
}
