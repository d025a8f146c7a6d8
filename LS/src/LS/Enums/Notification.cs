namespace LS.Enums
{
    /// <summary>
    /// The headings and levels of the installation notices (dbo.LocalInstallationNotification, whose Category and
    /// Criticality columns hold these names as text). A heading shows the member's name.
    /// </summary>
    public static class Notification
    {
        // main.master.js keeps 3 and 4 for the licence and cloud platform notices of the scan servers; the other
        // headings take the free numbers.
        public enum Category
        {
            Installation = 0,
            Gated = 1,
            Config = 2,
            License = 3,
            CloudConfig = 4,
            Informative = 5,
            Security = 6
        }

        public enum Criticality
        {
            Critical = 0,
            Error = 1,
            Warning = 2,
            Normal = 3,
            Information = 4
        }
    }
}
