namespace LS.Models.Deployment
{
    /// <summary>A deployment package (tsysPackages) as the current packages list shows it.</summary>
    public class DeploymentPackage
    {
        public int PackageId { get; set; }
        public string PackageName { get; set; }
        public bool Enabled { get; set; }
    }
}
