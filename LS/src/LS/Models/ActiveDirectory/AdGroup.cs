namespace LS.Models.ActiveDirectory
{
    /// <summary>An Active Directory group the asset's computer object is a member of (tblADGroups through tblADMembership).</summary>
    public class AdGroup
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
