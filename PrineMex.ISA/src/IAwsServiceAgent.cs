/*
 * Contract for scanning EC2 data in one AWS region with an access key pair, and for checking keys
 * and region codes. Scan has two overloads, one narrowed to a list of VPC ids, and both take the
 * database time.
 */
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.ScanningTargets;
using System;
using System.Collections.Generic;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA
{
    public interface IAwsServiceAgent
    {
        Ec2ScannedData Scan(string accessKey, string secretKey, string region, DateTime dbDateTime);

        Ec2ScannedData Scan(string accessKey, string secretKey, string region, DateTime dbDateTime, List<string> vpcIds);

        /// <summary>
        /// The region can be passed as an object, as a code, or left out, since both parameters
        /// have defaults.
        /// </summary>
        CredentialCheckResult IsValidCredentials(string accessKey, string secretKey, AwsScanningRegion scanningRegion = null, string scanningRegionCode = "");

        bool IsValidRegion(string regionCode);

        /// <summary>
        /// Tells whether a credential limited to credentialRegionCode (none: any region) may scan the region.
        /// </summary>
        bool IsValidRegionCredential(string regionCode, string credentialRegionCode);
    }
}
