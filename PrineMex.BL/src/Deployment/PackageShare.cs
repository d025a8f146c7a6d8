namespace PrineMex.BL.Deployment
{
    /// <summary>
    /// The package share a deployment takes its packages from: the asset's own share (DeploymentPackageFiles) or the
    /// default one (DeploymentPackagePath), as DeploymentConfig.GetShareName reads it. Password is stored encrypted
    /// with the credential encryption of EncryptionHash until the deployer decodes it.
    /// </summary>
    public class PackageShare
    {
        public string Path { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int? EncryptionHash { get; set; }
    }
}
