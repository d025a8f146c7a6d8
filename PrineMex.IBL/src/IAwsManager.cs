using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL
{
    /// <summary>
    /// AWS EC2 scanning, credential checks and cleanup of EC2 data.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IAwsManager
    {
        /// <summary>
        /// A null vpcIds passes no VPC filter to the scan; a list limits it to those VPCs.
        /// </summary>
        Ec2ScannedData ScanAndSaveAwsEc2(string accessKey, string secretKey, string regionCode, IDbContext context, List<string> vpcIds = null);
        /// <summary>
        /// Cleanup pass: removes hosts and AMIs that no scanned instance refers to any more.
        /// </summary>
        void RemoveHostsAndAmisThatHaveNoInstances(IDbContext dbContext);
        /// <summary>
        /// Checks the key pair against one region, so a valid key can still fail for a region it
        /// may not use.
        /// </summary>
        CredentialCheckResult IsValidCredentialsAndRegion(string accessKey, string secretKey, AwsScanningRegion scanningRegion);

        /// <summary>
        /// Rescans the aws asset with the provided asset id
        /// </summary>
        /// <param name="assetId">The asset id </param>
        void Rescan(int assetId);

        /// <summary>
        /// Interrupts the running aws ec2 scan
        /// </summary>
        void Interrupt(string scanServer, IDbContextFactory dbContextFactory);

        /// <summary>
        /// Gets all the AWS scanning regions that could be scanned
        /// </summary>
        /// <param name="allRegions">The <see cref="AwsScanningRegion"/> that represents the all regions</param>
        /// <param name="context">The database <see cref="IDbContext"/> context</param>
        /// <returns>A list of all the available scanning regions</returns>
        List<AwsScanningRegion> CreateAllAwsScanningRegions(AwsScanningRegion allRegions, IDbContext context);
    }
}
