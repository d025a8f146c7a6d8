namespace LS.Models
{
    /// <summary>A row of dbo.NewFeature (as the service maps it): a feature the warnings menu announces.</summary>
    public class NewFeature
    {
        public int FeatureId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public string Link { get; set; }
        public string Version { get; set; }
        public bool IsGated { get; set; }
        public string MenuLink { get; set; }
    }
}
