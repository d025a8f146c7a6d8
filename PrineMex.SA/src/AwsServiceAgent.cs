using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Amazon;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.Runtime;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.URI;
using PlatformValues = Amazon.EC2.PlatformValues;
using Tag = Amazon.EC2.Model.Tag;
using Instance = Amazon.EC2.Model.Instance;
using SecurityGroup = Amazon.EC2.Model.SecurityGroup;
using Volume = Amazon.EC2.Model.Volume;
using ProductCode = Amazon.EC2.Model.ProductCode;
using IpPermission = Amazon.EC2.Model.IpPermission;
using IpRange = Amazon.EC2.Model.IpRange;
using Image = Amazon.EC2.Model.Image;
using AwsTag = PrineMex.Domain.AWS.EC2.Tag;
using AwsAmi = PrineMex.Domain.AWS.EC2.Ami;
using AwsProductCode = PrineMex.Domain.AWS.EC2.ProductCode;
using AwsInstance = PrineMex.Domain.AWS.EC2.Instance;
using AwsVpc = PrineMex.Domain.AWS.EC2.Container;
using AwsSubnet = PrineMex.Domain.AWS.EC2.AwsSubnet;
using AwsHost = PrineMex.Domain.AWS.EC2.Host;
using AwsVolume = PrineMex.Domain.AWS.EC2.Volume;
using AwsSecurityGroup = PrineMex.Domain.AWS.EC2.SecurityGroup;
using AwsSecurityGroupPermission = PrineMex.Domain.AWS.EC2.SecurityGroupPermission;
using AwsSecurityGroupPermissionIpRange = PrineMex.Domain.AWS.EC2.SecurityGroupPermissionIpRange;
using IpAddress = PrineMex.Domain.AWS.EC2.IpAddress;
using ElasticGpu = PrineMex.Domain.AWS.EC2.ElasticGpu;
using AwsScanningRegion = PrineMex.Domain.ScanningTargets.AwsScanningRegion;

namespace PrineMex.SA
{
    /// <summary>
    /// Provides an AWS service agent that can be used to get AWS (EC2) resources of a specified AWS account.
    /// </summary>
    public class AwsServiceAgent : IAwsServiceAgent
    {
        /// <summary>
        /// Client for the region of the current scan, built by Scan and read by every Get helper;
        /// the helpers call it with ?. so a null client yields null responses instead of requests.
        /// </summary>
        private AmazonEC2Client _amazonEc2Client;
        /// <summary>
        /// Copied from dbDateTime at the start of Scan and written onto every mapped domain object,
        /// so all objects produced by one scan carry the same LastChanged value.
        /// </summary>
        private DateTime LastChanged { get; set; }
        /// <summary>
        /// Region passed to the latest Scan; it is read only by the AmazonEC2Exception handler to
        /// name the region in its log message.
        /// </summary>
        private string _region = string.Empty;
        /// <summary>
        /// Queried each time a client is built, so the proxy settings in effect at the start of
        /// each Scan or credential check are the ones used.
        /// </summary>
        private readonly Utilities.HttpClient.IClientProxySettingsProvider _clientProxySettingsProvider;

        /// <summary>
        /// Sets up an AWS service agent with EC2 client proxy support
        /// </summary>
        /// <param name="clientProxySettingsProvider">
        ///     The provider that can give back the client proxy settings to use when
        ///     communicating with AWS
        /// </param>
        public AwsServiceAgent(Utilities.HttpClient.IClientProxySettingsProvider clientProxySettingsProvider)
        {
            // Fails at construction because GetAmazonEc2Client later calls this provider without a
            // null check.
            _clientProxySettingsProvider = clientProxySettingsProvider
                                        ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
        }

        /// <summary>
        /// Checks whether the provided string is null, empty or whitespace.
        /// Logs an error and throws an <see cref="ArgumentException"/> when this is the case.
        /// Otherwise, does nothing.
        /// </summary>
        /// <param name="argument">The string to check.</param>
        /// <param name="loggingMessage">The string that will be added to the message that is logged when an exception is thrown.</param>
        private static void LogArgumentException(string argument, string loggingMessage)
        {
            // Null, empty and whitespace-only values fail; any other string passes, however short.
            if (!string.IsNullOrWhiteSpace(argument))
                return;

            // Written at Debug level before the throw; loggingMessage carries the parameter name,
            // e.g. "accessKey", so the log shows which key was blank.
            LogSection($"Cannot initialize the AmazonEC2Client without the proper {loggingMessage}. " +
                       $"An error will be thrown to the server.", null, LogLevel.Debug);
            // Throwing here stops GetAwsCredential, so no client is ever built from blank keys;
            // Scan's generic handler logs and rethrows it, while IsValidCredentials converts it
            // into UnsupportedRegion.
            throw new ArgumentException($"Argument {nameof(argument)} cannot be null, empty or consist " +
                                                $"of only whitespace characters");
        }


        /// <summary>
        /// Scan the AWS EC2 instances that are associated with the specified credentials and will retrieve their resources.
        ///     This method expects at least 1 valid AWS region.
        /// </summary>
        /// <param name="accessKey">Credential To identify AWS account </param>
        /// <param name="secretKey">Credential To identify AWS account </param>
        /// <param name="region">To identify service region or availability zone </param>
        /// <param name="dbDateTime">
        ///     The database DateTime, which all objects if the same group will have as a LastChanged DateTime value.
        /// </param>
        public Ec2ScannedData Scan(string accessKey, string secretKey, string region, DateTime dbDateTime)
        {
            // A null vpcIds list makes GetVpcs send an unfiltered DescribeVpcs, so every VPC in
            // the region is considered.
            return Scan(accessKey, secretKey, region, dbDateTime, null);
        }

        /// <summary>
        /// Scan the AWS EC2 instances of the specified VPCs that are associated with the specified credentials
        /// and will retrieve their resources.
        /// </summary>
        /// <param name="accessKey">Credential To identify AWS account </param>
        /// <param name="secretKey">Credential To identify AWS account </param>
        /// <param name="region">To identify service region or availability zone </param>
        /// <param name="dbDateTime">
        ///     The database DateTime, which all objects if the same group will have as a LastChanged DateTime value.
        /// </param>
        /// <param name="vpcIds">The VPCs to scan. All VPCs are scanned when null or empty.</param>
        public Ec2ScannedData Scan(string accessKey, string secretKey, string region, DateTime dbDateTime, List<string> vpcIds)
        {
            // List to capture the retrieved EC2 resources
            var vpcs = new List<AwsVpc>();
            // Each result list starts empty and stays empty when its step finds nothing, so a
            // successful Scan never hands back null collections.
            var amis = new List<AwsAmi>();
            var hosts = new List<AwsHost>();
            var scannedResult = new Ec2ScannedData();

            // Both handlers only log and rethrow with a bare throw, so the caller receives the
            // original exception with its stack trace.
            try
            {
                // Get credential to access the EC2 instances from the specified AccessKey and SecretKey.
                var awsCredentialForEc2 = GetAwsCredential(accessKey, secretKey);
                // Must be set before any Get helper runs, because the helpers read LastChanged and
                // the client from instance state rather than from parameters.
                LastChanged = dbDateTime;
                _region = region;

                // Null when the region code matches no SDK region; the helpers then skip every
                // request through their ?. calls, GetInternalAwsVpcs returns no VPCs, and the scan
                // ends with empty lists instead of an exception.
                _amazonEc2Client = GetAmazonEc2Client(awsCredentialForEc2, region);


                // Security protocols initialization
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;


                // Retrieve VPCs 
                vpcs.AddRange(GetAwsVpcs(vpcIds));


                // Image id of every instance in every returned VPC; duplicates are kept, so ten
                // instances launched from one AMI put the same id in the list ten times.
                var instancesInVpCs = vpcs.SelectMany(v => v.Instances).Select(i => i.ImageId).ToList();
                // GetInternalAwsVpcs only keeps VPCs with at least one instance, so this list is
                // empty exactly when no VPC was returned, and then no image request is made.
                if (instancesInVpCs.Count > 0)
                {
                    // GetImages catches any request error and returns an empty list, so a failing
                    // image lookup leaves Amis empty without aborting the scan.
                    amis.AddRange(GetAwsImages(instancesInVpCs));
                }

                // Retrieve Hosts
                if (vpcs.Count > 0)
                {
                    // Hosts are requested for the whole region, not per VPC, and only when at
                    // least one VPC with instances was found; a failing host request is logged and
                    // gives an empty list.
                    hosts.AddRange(GetAwsHosts());
                }

                // Create a a scannedData object holding vcps and hosts
                scannedResult.Containers = vpcs;
                scannedResult.Amis = amis;
                scannedResult.Hosts = hosts;
                return scannedResult;
            }
            catch (AmazonEC2Exception ex)
            {
                // Caught before the generic handler so EC2 service errors are logged together with
                // the region of the scan.
                LogSection("Error in Scanning the EC2 instances from Region : " + _region, ex, LogLevel.Error);
                throw;
            }
            catch (Exception ex)
            {
                // Covers the ArgumentException raised for blank keys and every other non-EC2
                // failure; it is logged at Error level and rethrown unchanged.
                LogSection("An error has occurred in scanning the EC2 instances from AWS", ex, LogLevel.Error);
                throw;
            }
        }


        /// <summary>
        ///     Gets AWS hosts
        /// </summary>
        /// <returns></returns>
        private List<AwsHost> GetAwsHosts()
        {
            // Fetch then map: GetHosts returns raw SDK hosts (empty on error) and the overload
            // below turns them into domain hosts stamped with LastChanged.
            var hostsResult = GetHosts();
            return GetAwsHosts(hostsResult);
        }

        /// <summary>
        ///     Gets AWS images
        /// </summary>
        /// <param name="imageIds"></param>
        /// <returns></returns>
        private List<AwsAmi> GetAwsImages(List<string> imageIds)
        {
            // GetImages never returns null, so the mapping overload always receives a list it can
            // iterate.
            var imagesResult = GetImages(imageIds);
            return GetAwsImages(imagesResult);
        }

        /// <summary>
        ///     Check the validity of access and secret keys in aws
        /// </summary>
        /// <param name="accessKey">Credential To identify AWS account</param>
        /// <param name="secretKey">Credential To identify AWS account</param>
        /// <param name="scanningRegion">
        ///     If provided, the error text will be set on the scanning region if a credential issue occurs,
        ///     to better convey what is wrong
        /// </param>
        /// <param name="scanningRegionCode">
        ///     The region in code format
        /// </param>
        /// <returns></returns>
        public CredentialCheckResult IsValidCredentials(string accessKey, string secretKey, AwsScanningRegion scanningRegion = null, string scanningRegionCode = "")
        {
            // The region's display name is preferred for log and error text, falling back to the
            // raw code when no scanning region or region name is given.
            var region = scanningRegion?.Region?.Name ?? scanningRegionCode;
            try
            {
                // Get credential to access the EC2 instances from the specified AccessKey and SecretKey.
                var awsCredentialForEc2 = GetAwsCredential(accessKey, secretKey);

                // The code, not the display name, is what GetAmazonEc2Client compares with
                // RegionEndpoint.SystemName, e.g. "eu-west-1".
                var scanningRegionCodeToUse = scanningRegion?.Region?.Code ?? scanningRegionCode;

                // Authenticate
                var client = GetAmazonEc2Client(awsCredentialForEc2, scanningRegionCodeToUse);
                // A null client means the code matched no SDK region; this is reported without
                // contacting AWS.
                if (client == null)
                {
                    return CredentialCheckResult.UnsupportedRegion;
                }

                // An authenticated request whose result is discarded: only whether it throws
                // matters. Blocking on the task keeps the method synchronous.
                client.DescribeVpcsAsync(new DescribeVpcsRequest()).GetAwaiter().GetResult();
                return CredentialCheckResult.ValidCredentials;
            }
            catch (AmazonServiceException ex)
            {
                // EC2 reports wrong or unknown keys with the error code AuthFailure, compared
                // case-insensitively; that case is kept apart from every other service error.
                if (ex.ErrorCode.CaseInsensitiveEquals("AuthFailure"))
                {
                    if (scanningRegion != null)
                    {
                        // Written onto the caller's object so the caller can see why this region
                        // failed.
                        scanningRegion.ErrorText = $"Invalid credentials for this region.";
                    }

                    // Only the access key and region appear in the message; the secret key is
                    // printed as asterisks.
                    LogSection($"Credentials could not be validated, please double check your keys: " +
                               $"{accessKey}/{region}/****", null, LogLevel.Error);


                    return CredentialCheckResult.InvalidKeys;
                }

                LogSection("Credentials could not be validated using accessKey " + accessKey + ", the AWS service returned an error.",
                    null, LogLevel.Error);
                // Every other service error counts as invalid credentials; unlike the AuthFailure
                // branch, ErrorText on the scanning region is left unchanged here.
                return CredentialCheckResult.InvalidCredentials;
            }
            catch (Exception ex)
            {
                // Any non-service failure, including the ArgumentException for blank keys, ends
                // here; the exception message becomes the region's ErrorText and the result is
                // UnsupportedRegion.
                if (scanningRegion != null)
                {
                    scanningRegion.ErrorText = ex.Message;
                }

                // The log line starts with the innermost exception message and names the region
                // and access key.
                LogSection($"{ex.GetInnermostExceptionMessage(string.Empty)}: Credentials could not be validated for region {region} using accessKey {accessKey}", null, LogLevel.Error);
                return CredentialCheckResult.UnsupportedRegion;
            }
        }

        /// <summary>
        ///     Checks if the provided region code is a valid region
        /// </summary>
        /// <param name="regionCode"></param>
        /// <returns></returns>
        public bool IsValidRegion(string regionCode)
        {
            // Check if the region exists in the defined region endpoints in AWS
            if (RegionEndpoint.EnumerableAllRegions.FirstOrDefault(r => r.SystemName == regionCode) == null)
            {
                // Matching is exact and case-sensitive against SystemName, so "eu-west-1" passes
                // while "EU-WEST-1" fails.
                LogSection("Region Code Does not Exist in AWS Regions: " + regionCode, null, LogLevel.Debug);
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Checks if a credential limited to a region (or to none) may scan the provided region
        /// </summary>
        public bool IsValidRegionCredential(string regionCode, string credentialRegionCode)
        {
            // A credential with no region code may scan any valid region; otherwise the two codes
            // must match ignoring case. Example: region "us-east-1" passes with credential region
            // "US-EAST-1" or "", fails with "eu-west-1", and a region unknown to the SDK fails
            // whatever the credential region.
            return IsValidRegion(regionCode)
                   && (string.IsNullOrEmpty(credentialRegionCode) || string.Equals(regionCode, credentialRegionCode, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        ///     Gets the AWS credentials from access & secret keys
        /// </summary>
        /// <param name="accessKey">Credential To identify AWS account </param>
        /// <param name="secretKey">Credential To identify AWS account </param>
        /// <returns></returns>
        private static BasicAWSCredentials GetAwsCredential(string accessKey, string secretKey)
        {

            // Both keys are checked before logging or building credentials; a blank access key
            // throws before the secret key is looked at.
            LogArgumentException(accessKey, nameof(accessKey));
            LogArgumentException(secretKey, nameof(secretKey));
            
            LogSection($"Getting Credentials for AWS Region", null, LogLevel.Debug);
            // The keys are only wrapped here; nothing is verified until the first request is sent
            // with them.
            var credentials = new BasicAWSCredentials(accessKey, secretKey);
            return credentials;
        }

        /// <summary>
        ///     Returns an Amazon EC2 client using the provided credentials
        /// </summary>
        private AmazonEC2Client GetAmazonEc2Client(BasicAWSCredentials credentials, string region)
        {
            // Get RegionEndpoint
            var regionEndpoint = RegionEndpoint.EnumerableAllRegions.FirstOrDefault(r => r.SystemName == region);

            // Logged before the null check, so an unknown region first produces a line with empty
            // name and display name, then the rejection message below.
            LogSection(message: $"Got region endpoint {regionEndpoint?.SystemName} ({regionEndpoint?.DisplayName})", null, LogLevel.Debug);

            // Returning null instead of throwing lets IsValidCredentials report UnsupportedRegion
            // and lets Scan finish with empty results.
            if (regionEndpoint == null)
            {
                LogSection("Region Code Does not Exist in AWS Regions: " + region, null, LogLevel.Debug);
                return null;
            }

            // Null settings mean the client connects without a proxy.
            var clientProxySettings = _clientProxySettingsProvider.GetClientProxySettings();
            AmazonEC2Client ec2Client;

            // Check if proxy settings were given
            if (clientProxySettings != null)
            {
                LogSection("Create client with proxy settings", null, LogLevel.Debug);
                // The Url is normalized through UriHelper before the proxy address is built, and
                // the normalized value is written back onto the settings object.
                clientProxySettings.Url = UriHelper.SetValidProtocolToUrl(clientProxySettings.Url, true);
                var proxy = new WebProxy
                {
                    Address = new Uri($"{clientProxySettings.Url}:{clientProxySettings.Port}"),
                    BypassProxyOnLocal = false,
                    UseDefaultCredentials = false,
                    Credentials = clientProxySettings.Credential
                };

                // The region must be set on the config here, because the (credentials, config)
                // constructor takes no separate region argument.
                var config = new AmazonEC2Config();
                config.SetWebProxy(proxy);
                config.RegionEndpoint = regionEndpoint;
                // Validate checks the assembled config before the client is created from it.
                config.Validate();

                ec2Client = new AmazonEC2Client(credentials, config);
            }
            else
            {
                // Without proxy settings the client is built directly from the credentials and
                // region endpoint.
                ec2Client = new AmazonEC2Client(credentials, regionEndpoint);
            }

            LogSection("\"Create new client\" ended", null, LogLevel.Debug);
            return ec2Client;
        }


        /// <summary>
        ///     Get AWS instances
        /// </summary>
        private List<Instance> GetInstances(List<string> vpcsIds)
        {
            LogSection("\"Get AWS instances\" started", null, LogLevel.Debug);
            // Restricts DescribeInstances to instances whose VPC id is in vpcsIds;
            // GetInternalAwsVpcs passes the ids of the VPCs it just retrieved.
            var instancesFilter = new List<Filter>
            {
                new()
                {
                    Name = "vpc-id",
                    Values = vpcsIds
                }
            };

            // Blocks on the async call to stay synchronous; with no client the response is null
            // and the method returns null.
            var instancesResult = _amazonEc2Client?.DescribeInstancesAsync(new DescribeInstancesRequest
            {
                Filters = instancesFilter
            }).GetAwaiter().GetResult();

            LogSection($"Instances retrieved with HttpStatusCode=={(instancesResult?.HttpStatusCode)}", null, LogLevel.Debug);

            if (instancesResult == null) return null;

            List<Reservation> reservations = instancesResult.Reservations;

            // DescribeInstances groups instances by reservation, so the instances of all
            // reservations are flattened into one list.
            return reservations?.SelectMany(r => r.Instances).ToList() ?? null;
        }

        /// <summary>
        ///     Maps AWS instances
        /// </summary>
        private List<AwsInstance> GetAwsInstances(List<Instance> instances, List<AwsSecurityGroup> awsSecurityGroups)
        {
            AwsInstance awsInstance;
            var awsInstances = new List<AwsInstance>();

            // A null instance list gives an empty result, which makes GetInternalAwsVpcs leave the
            // VPC out.
            if (instances == null)
                return awsInstances;

            // Map instances credit specifications
            var instancesCreditSpecifications = GetInstancesCreditSpecifications();
            // A lookup yields an empty sequence for an unknown key, so an instance without credit
            // data gets null from FirstOrDefault; with no client the whole lookup is null.
            ILookup<string, string> creditLookup = instancesCreditSpecifications?.ToLookup(x => x.InstanceId, x => x.CpuCredits);

            // Map volumes
            var volumes = GetVolumes();
            // Each volume is keyed by the instance of its first attachment; unattached volumes
            // fall under a null key, which a lookup accepts, and the ! only silences the nullable
            // warning.
            ILookup<string, AwsVolume> volumeLookup = volumes?.ToLookup(x => x.InstanceId!);
            // Map elastic gpus
            var elasticGpus = GetElasticGpus();
            // GetElasticGpus returns a list even when the request fails, so this lookup exists and
            // affected instances just get empty GPU lists.
            ILookup<string, ElasticGpu> gpusLookup = elasticGpus?.ToLookup(x => x.InstanceId);

            // Taken from the client config so every instance of this call carries the scan's
            // region name and code.
            RegionEndpoint? region = _amazonEc2Client?.Config.RegionEndpoint;

            foreach (var instance in instances)
            {
                LogSection("\"Map AWS instance loop\" started with ID: " + instance.InstanceId, null, LogLevel.Debug);
                // A null Platform is replaced by "Linux/UNIX", so Platform is always filled; every
                // other field is copied from the SDK instance as it comes.
                awsInstance = new AwsInstance
                {
                    Region = region?.DisplayName,
                    RegionCode = region?.SystemName,
                    AvailabilityZone = instance.Placement.AvailabilityZone,
                    GroupName = instance.Placement.GroupName,
                    InstanceId = instance.InstanceId,
                    Architecture = instance.Architecture,
                    Hypervisor = instance.Hypervisor,
                    Kernel = instance.KernelId,
                    Platform = instance.Platform ?? (PlatformValues)"Linux/UNIX",
                    KeyPairName = instance.KeyName,
                    State = instance.State.Name,
                    RootDeviceName = instance.RootDeviceName,
                    RootDeviceType = instance.RootDeviceType,
                    PublicIpAddress = instance.PublicIpAddress,
                    PublicDnsName = instance.PublicDnsName,
                    VirtualizationType = instance.VirtualizationType,
                    InstanceProfileArn = instance.IamInstanceProfile?.Arn,
                    InstanceProfileId = instance.IamInstanceProfile?.Id,
                    CoreCount = instance.CpuOptions.CoreCount,
                    ThreadsPerCore = instance.CpuOptions.ThreadsPerCore,
                    InstanceType = instance.InstanceType.Value,
                    VpcId = instance.VpcId,
                    ImageId = instance.ImageId,
                    SubnetId = instance.SubnetId,
                    StateReason = instance.StateReason?.Message,
                    StateTransitionReason = instance.StateTransitionReason,
                    EnaSupport = instance.EnaSupport,
                    LaunchTime = instance.LaunchTime,
                    PrivateDnsName = instance.PrivateDnsName,
                    PrivateIpAddress = instance.PrivateIpAddress,
                    RamdiskId = instance.RamdiskId,
                    SourceDestCheck = instance.SourceDestCheck,
                    SriovNetSupport = instance.SriovNetSupport,
                    LastChanged = LastChanged
                };

                // Map securityGroups
                var securityGroupsIds = instance.SecurityGroups?.Select(s => s.GroupId).ToList() ?? new List<string>();

                LogSection("Credit Specifications LOOP started for instance ID: " + awsInstance.InstanceId, null, LogLevel.Debug);
                // Indexing a lookup never throws for unknown ids; CpuCredits is null both when no
                // credit data was loaded and when this instance had none.
                awsInstance.CpuCredits = creditLookup is not null
                    ? creditLookup[instance.InstanceId].FirstOrDefault()
                    : null;

                LogSection("Volume LOOP started for instance ID: " + awsInstance.InstanceId, null, LogLevel.Debug);
                // An instance that is no volume's first attachment gets an empty list here.
                awsInstance.Volumes = volumeLookup is not null
                    ? volumeLookup[instance.InstanceId].ToList()
                    : null;

                LogSection("Elastic Gpu LOOP started for instance ID: " + awsInstance.InstanceId, null, LogLevel.Debug);
                // Instances without elastic GPUs get an empty list, as do all instances when the
                // GPU request failed.
                awsInstance.ElasticGpus = gpusLookup is not null
                    ? gpusLookup[instance.InstanceId].ToList()
                    : null;


                LogSection("NetworkInterface LOOP started for instance ID: " + awsInstance.InstanceId, null, LogLevel.Debug);
                // GetAwsNetworkInterfaces issues its own region-wide DescribeNetworkInterfaces
                // request, so that request is sent once per instance.
                awsInstance.NetworkInterfaces = GetAwsNetworkInterfaces(instance.NetworkInterfaces);
                LogSection("Network Interface LOOP ended for instance ID: " + awsInstance.InstanceId + ".", null, LogLevel.Debug);

                LogSection("Security Group LOOP started for instance ID: " + awsInstance.InstanceId, null, LogLevel.Debug);
                // When groups for this VPC were passed in, the instance gets the fully mapped
                // groups whose GroupId it references, and an empty match stays empty; only when
                // that list is null are minimal groups with id and name built from the instance's
                // own group identifiers.
                List<AwsSecurityGroup> securityGroups = awsSecurityGroups?.Where(sg => securityGroupsIds.Any(sgid => sgid.Equals(sg.GroupId)))
                        .ToList()
                                  ?? GetAwsSecurityGroups(instance.SecurityGroups);
                awsInstance.SecurityGroups = securityGroups;
                LogSection("Security Group LOOP ended", null, LogLevel.Debug);

                LogSection("ProductCodes LOOP started for instance ID: " + awsInstance.InstanceId, null, LogLevel.Debug);
                awsInstance.ProductCodes = GetAwsProductCodes(instance.ProductCodes);
                LogSection("ProductCodes LOOP ended", null, LogLevel.Debug);

                // Tag keys are compared case-insensitively, so a "name" or "NAME" tag also fills
                // Name; the first matching tag wins, and instances without such a tag get null.
                // Environment works the same way.
                awsInstance.Name = instance.Tags?.Where(t => t.Key.CaseInsensitiveEquals("Name")).Select(t => t.Value).FirstOrDefault();
                awsInstance.Environment = instance.Tags?.Where(t => t.Key.CaseInsensitiveEquals("Environment")).Select(t => t.Value).FirstOrDefault();

                LogSection("Tags LOOP started for instance ID: " + awsInstance.InstanceId, null, LogLevel.Debug);
                // All tags, including Name and Environment, are also kept in full in Tags.
                awsInstance.Tags = GetAwsTags(instance.Tags);
                LogSection("Tags LOOP ended", null, LogLevel.Debug);

                LogSection("\"Map AWS instance loop\" ended", null, LogLevel.Debug);

                awsInstances.Add(awsInstance);
            }

            return awsInstances;
        }

        /// <summary>
        ///     Maps AWS tags
        /// </summary>
        /// <param name="tags"></param>
        /// <returns></returns>
        private List<AwsTag> GetAwsTags(IEnumerable<Tag>? tags)
        {
            // Null tags give an empty list, so Tags on a mapped object is never null.
            return tags == null ? new() : tags.Select(MapToAwsTag).ToList();
        }

        /// <summary>
        ///     Maps AWS product codes
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        private List<AwsProductCode> GetAwsProductCodes(IEnumerable<ProductCode>? product)
        {
            // Null product codes likewise give an empty list.
            return product == null ? new() : product.Select(MapToAwsProductCodeTag).ToList();
        }

        /// <summary>
        ///     Maps EC2 group identifier securityGroup
        /// </summary>
        /// <param name="securityGroups"></param>
        /// <returns></returns>
        private List<AwsSecurityGroup> GetAwsSecurityGroups(IEnumerable<GroupIdentifier> securityGroups)
        {
            // Used only as the fallback in GetAwsInstances; the groups it builds carry id, name
            // and LastChanged but no VpcId, description or permissions.
            return securityGroups.Select(MapToAwsSecurityGroup).ToList();
        }

        /// <summary>
        /// Maps full SDK security groups, with inbound and outbound rules, to domain groups;
        /// GetInternalAwsVpcs then splits the result by VpcId.
        /// </summary>
        private List<AwsSecurityGroup> GetAwsSecurityGroups(IReadOnlyList<SecurityGroup>? securityGroups)
        {
            // The log line names only the VPC of the first group in the list.
            LogSection("AWS security group for " + (securityGroups != null ? securityGroups[0]?.VpcId : null), null, LogLevel.Debug);

            var result = new List<AwsSecurityGroup>();

            // A null list, as when there is no client, maps to an empty result.
            if (securityGroups == null) return result;


            foreach (var group in securityGroups)
            {
                // Missing rule lists are swapped for empty ones so GetAwsSecurityGroupPermissions
                // can iterate without null checks.
                var mapGroup = new AwsSecurityGroup
                {
                    GroupId = group.GroupId,
                    Name = group.GroupName,
                    VpcId = group.VpcId,
                    OwnerId = group.OwnerId,
                    Description = group.Description,
                    LastChanged = LastChanged,
                    SecurityGroupPermissions = GetAwsSecurityGroupPermissions(
                        group.IpPermissions ?? new List<IpPermission>(),
                        group.IpPermissionsEgress ?? new List<IpPermission>())
                };

                result.Add(mapGroup);
            }

            LogSection("Security Group LOOP ended", null, LogLevel.Debug);
            return result;
        }

        /// <summary>
        /// Flattens both rule directions into one list, inbound rules first, told apart only by
        /// IsInbound.
        /// </summary>
        private List<AwsSecurityGroupPermission> GetAwsSecurityGroupPermissions(
            IEnumerable<IpPermission> permissions,
            IEnumerable<IpPermission> permissionsEgress)
        {
            var awsPermissions = new List<AwsSecurityGroupPermission>();
            //IpPermission
            foreach (var temp in permissions)
            {
                // Null ports become 0 through GetValueOrDefault; missing IPv4 or IPv6 range lists
                // are replaced by empty ones.
                var res = new AwsSecurityGroupPermission
                {
                    FromPort = temp.FromPort.GetValueOrDefault(),
                    ToPort = temp.ToPort.GetValueOrDefault(),
                    IpProtocol = temp.IpProtocol,
                    IsInbound = true,
                    LastChanged = LastChanged,
                    SecurityGroupPermissionIpRanges = GetAwsSecurityGroupRanges(
                        temp.Ipv4Ranges ?? new List<IpRange>(),
                        temp.Ipv6Ranges ?? new List<Ipv6Range>())
                };

                awsPermissions.Add(res);
            }

            foreach (var permission in permissionsEgress)
            {
                // Egress rules are mapped exactly like the inbound ones, with IsInbound set to
                // false.
                var res = new AwsSecurityGroupPermission
                {
                    FromPort = permission.FromPort.GetValueOrDefault(),
                    ToPort = permission.ToPort.GetValueOrDefault(),
                    IpProtocol = permission.IpProtocol,
                    IsInbound = false,
                    LastChanged = LastChanged,
                    SecurityGroupPermissionIpRanges = GetAwsSecurityGroupRanges(
                        permission.Ipv4Ranges ?? new List<IpRange>(),
                        permission.Ipv6Ranges ?? new List<Ipv6Range>())
                };

                awsPermissions.Add(res);
            }
            return awsPermissions;
        }

        /// <summary>
        /// IPv4 and IPv6 ranges end up in one list, IPv4 entries first, both storing their CIDR in
        /// CidrIp.
        /// </summary>
        private List<AwsSecurityGroupPermissionIpRange> GetAwsSecurityGroupRanges(
            IEnumerable<IpRange> iPv4Ranges,
            IEnumerable<Ipv6Range> iPv6Ranges)
        {
            var ipRanges = new List<AwsSecurityGroupPermissionIpRange>();
            //IpRange
            foreach (var position in iPv4Ranges)
            {
                var res = new AwsSecurityGroupPermissionIpRange
                {
                    CidrIp = position.CidrIp,
                    Description = position.Description,
                    LastChanged = LastChanged
                };
                ipRanges.Add(res);
            }

            //Ipv6Range
            foreach (var range in iPv6Ranges)
            {
                var res = new AwsSecurityGroupPermissionIpRange
                {
                    CidrIp = range.CidrIpv6,
                    Description = range.Description,
                    LastChanged = LastChanged
                };
                ipRanges.Add(res);
            }

            return ipRanges;
        }

        #region Scan Related Aws Network Interfaces

        /// <summary>
        /// Maps one instance's network interfaces and enriches each with type, requester and
        /// availability zone taken from the region-wide interface list, matched by interface id.
        /// </summary>
        private List<AwsNetworkInterface> GetAwsNetworkInterfaces(IEnumerable<InstanceNetworkInterface>? interfaces)
        {
            // First get all the AWS Network interfaces
            var result = new List<AwsNetworkInterface>();
            // Requested afresh on every call; GetNetworkInterfaces returns an empty list rather
            // than null, so the lookup below always exists.
            var awsNetworkInterfaces = GetNetworkInterfaces();
            // A lookup tolerates ids that are absent from the region-wide list instead of
            // throwing.
            ILookup<string, NetworkInterface> awsNetworkInterfacesDictionary =
                awsNetworkInterfaces.ToLookup(i => i.NetworkInterfaceId);

            // Loop interfaces.
            foreach (InstanceNetworkInterface networkInterface in interfaces)
            {
                LogSection("Network Interface Loop " + networkInterface.NetworkInterfaceId, null, LogLevel.Debug);

                // Attachment is read without a null check, so every interface listed on an
                // instance is expected to carry attachment data.
                AwsNetworkInterface awsNetworkInterface = new()
                {
                    NetworkInterfaceId = networkInterface.NetworkInterfaceId,
                    PrivateIpAddress = networkInterface.PrivateIpAddress,
                    PrivateDnsName = networkInterface.PrivateDnsName,
                    MacAddress = networkInterface.MacAddress,
                    AttachTime = networkInterface.Attachment.AttachTime,
                    IsDeleteOnTermination = networkInterface.Attachment.DeleteOnTermination,
                    Description = networkInterface.Description,
                    LastChanged = LastChanged
                };

                // Get the correct network interface from the list.
                NetworkInterface matchingNetworkInterface =
                    awsNetworkInterfacesDictionary[awsNetworkInterface.NetworkInterfaceId].FirstOrDefault();
                // With ?. these four fields stay null when the interface did not appear in the
                // region-wide list.
                awsNetworkInterface.InterfaceType = matchingNetworkInterface?.InterfaceType;
                awsNetworkInterface.RequesterId = matchingNetworkInterface?.RequesterId;
                awsNetworkInterface.IsRequesterManaged = matchingNetworkInterface?.RequesterManaged;
                awsNetworkInterface.AvailabilityZone = matchingNetworkInterface?.AvailabilityZone;

                LogSection("IP Address Loop started", null, LogLevel.Debug);
                // IPv6 addresses are listed first, then private IPv4 addresses; missing lists
                // count as empty.
                awsNetworkInterface.IpAddresses = GetAwsIpAddresses(
                    networkInterface.Ipv6Addresses ?? new List<InstanceIpv6Address>(),
                    networkInterface.PrivateIpAddresses ?? new List<InstancePrivateIpAddress>());
                LogSection("IP Address Loop ended", null, LogLevel.Debug);

                result.Add(awsNetworkInterface);
            }
            return result;
        }

        /// <summary>
        /// Unfiltered request: it returns the interfaces of every VPC in the region, not only those
        /// of the instance being mapped.
        /// </summary>
        private List<NetworkInterface> GetNetworkInterfaces()
        {
            // Create the network interfaces request.
            DescribeNetworkInterfacesRequest awsNetworkInterfaceRequest = new();

            // Get the interfaces from AWS.
            DescribeNetworkInterfacesResponse awsNetworkInterfacesResponse =
                _amazonEc2Client?.DescribeNetworkInterfacesAsync(awsNetworkInterfaceRequest)
                    .GetAwaiter()
                    .GetResult();

            // Empty list when there is no client or the response has no interface list.
            return awsNetworkInterfacesResponse?.NetworkInterfaces ?? new();
        }

        private List<IpAddress> GetAwsIpAddresses(
            IEnumerable<InstanceIpv6Address> ipv6Addresses,
            IEnumerable<InstancePrivateIpAddress> privateIpAddresses)
        {
            // Overload resolution picks the MapToAwsIpAddress variant by element type, tagging
            // each address IpV6 or IpV4.
            List<IpAddress> result = ipv6Addresses.Select(MapToAwsIpAddress)
                .Concat(privateIpAddresses.Select(MapToAwsIpAddress))
                .ToList();

            LogSection("IP Address Loop End ", null, LogLevel.Debug);
            return result;
        }

        #endregion

        /// <summary>
        ///     Gets AWS instance volumes details.
        /// </summary>
        private List<AwsVolume> GetVolumes()
        {
            LogSection("AWS volumes started", null, LogLevel.Debug);

            IEnumerable<AwsVolume>? result = Enumerable.Empty<AwsVolume>();

            DescribeVolumesRequest volumeRequest = new DescribeVolumesRequest();
            // Unfiltered request covering every volume in the region; GetAwsInstances indexes the
            // result by instance id.
            DescribeVolumesResponse? volumeResult = _amazonEc2Client?.DescribeVolumesAsync(volumeRequest).GetAwaiter().GetResult();

            LogSection($"AWS volumes retrieved with HttpStatusCode=={volumeResult?.HttpStatusCode}", null, LogLevel.Debug);
            LogSection("Map AWS volumes started", null, LogLevel.Debug);

            // Each null level falls back to an empty sequence, so the method always returns a
            // list, possibly empty.
            result = volumeResult?.Volumes?.Select(MapToAwsVolume) ?? Enumerable.Empty<AwsVolume>();

            LogSection("AWS volumes ended", null, LogLevel.Debug);
            return result.ToList();
        }

        
        /// <summary>
        ///     Gets credit information for all instances in the scan
        /// </summary>
        /// <returns>
        ///     List of instance credit specifications
        ///     Includes instance ID and CreditOption
        /// </returns>
        private List<InstanceCreditSpecification>? GetInstancesCreditSpecifications()
        {
            // Errors in this call are logged at Debug level and give an empty list, so they do not
            // abort the scan; with no client the method returns null instead.
            try
            {
                LogSection("\"Get AWS InstancesCredit started\"", null, LogLevel.Debug);
                var creditRequest = new DescribeInstanceCreditSpecificationsRequest();
                var creditResult = _amazonEc2Client?.DescribeInstanceCreditSpecificationsAsync(creditRequest)
                    .GetAwaiter().GetResult();

                LogSection($"AWS InstancesCredit retrieved with HttpStatusCode=={creditResult?.HttpStatusCode}", null, LogLevel.Debug);

                // The credit information will not be present for non-burstable instances.
                return creditResult?.InstanceCreditSpecifications;
            }
            catch (Exception ex)
            {
                LogSection($"Error getting InstanceCreditSpecifications from aws {ex.Message}", null, LogLevel.Debug);
                return new List<InstanceCreditSpecification>();
            }
        }

        /// <summary>
        ///     Gets AWS instance elastic gpu details
        /// </summary>
        /// <returns></returns>
        private List<ElasticGpu> GetElasticGpus()
        {
            // As with credit specifications, any error is logged at Debug level and gives an empty
            // list so the scan continues.
            try
            {
                LogSection("\"Get AWS Elastic GPUs started\"", null, LogLevel.Debug);
                var elasticGpuRequest = new DescribeElasticGpusRequest();
                var elasticGpuResult =
                    _amazonEc2Client?.DescribeElasticGpusAsync(elasticGpuRequest).GetAwaiter().GetResult();

                LogSection($"AWS Elastic GPUs retrieved with HttpStatusCode == {elasticGpuResult?.HttpStatusCode}", 
                    null, LogLevel.Debug);
                LogSection("Map AWS Elastic GPUs Started ", null, LogLevel.Debug);

                var elasticGpus =
                    elasticGpuResult?.ElasticGpuSet?.Select(MapToAwsElasticGpu)?.ToList()
                    ?? new List<ElasticGpu>();
                LogSection("Map AWS Elastic GPUs Ended ", null, LogLevel.Debug);

                return elasticGpus;
            }
            catch (Exception ex)
            {
                LogSection($"Error getting ElasticGpu from aws {ex.Message}", null, LogLevel.Debug);
                return new List<ElasticGpu>();
            }
        }

        /// <summary>
        /// Fetches the subnets of the given VPCs and maps them, including their IPv6 CIDR
        /// associations.
        /// </summary>
        private List<AwsSubnet> GetAwsVpcSubnets(List<string>? vpcIds)
        {
            LogSection("AWS Subnets for vpc started", null, LogLevel.Debug);
            var result = GetSubnets(vpcIds);
            return GetAwsSubnets(result);
        }

        /// <summary>
        /// Gets the available subnets within the provided VPC
        /// </summary>
        /// <param name="vpcIds"></param>
        /// <returns></returns>
        private List<Subnet> GetSubnets(List<string>? vpcIds)
        {
            // The vpc-id filter limits the subnets to the listed VPCs.
            var subnetFilter = new List<Filter>
            {
                new()
                {
                    Name = "vpc-id",
                    Values = vpcIds
                }
            };

            var subnetRequest = new DescribeSubnetsRequest
            {
                Filters = subnetFilter
            };
            var subnetResult = _amazonEc2Client?.DescribeSubnetsAsync(subnetRequest).GetAwaiter().GetResult();

            LogSection($"AWS Subnets for vpc retrieved with HttpStatusCode=={subnetResult?.HttpStatusCode}",
                null, LogLevel.Debug);

            // Null when there is no client; GetAwsSubnets turns that into an empty list.
            return subnetResult?.Subnets;
        }

        private List<AwsSubnet> GetAwsSubnets(IEnumerable<Subnet> subnets)
        {
            LogSection("Get AWS Subnets Started ", null, LogLevel.Debug);
            var result = new List<AwsSubnet>();

            if (subnets == null) return result;


            // firstOne limits the IPv6 start and end log lines to the first subnet, so they are
            // not repeated for every subnet.
            var firstOne = true;
            foreach (var subnet in subnets)
            {
                var res = new AwsSubnet
                {
                    SubnetId = subnet.SubnetId,
                    AvailabilityZone = subnet.AvailabilityZone,
                    AvailableIpAddressCount = subnet.AvailableIpAddressCount,
                    CidrBlock = subnet.CidrBlock,
                    IsDefaultForAz = subnet.DefaultForAz,
                    IsMapPublicIpOnLaunch = subnet.MapPublicIpOnLaunch,
                    State = subnet.State.Value,
                    VpcId = subnet.VpcId,
                    LastChanged = LastChanged
                };

                if (firstOne)
                {
                    LogSection("Get AWS Subnets Ipv6 CidrAssociation Started ",
                        null, LogLevel.Debug);
                }

                // A null association set gives the subnet an empty SubnetIpv6Cidrs list.
                res.SubnetIpv6Cidrs =
                    GetAwsSubnetIpv6Cidrs(subnet.Ipv6CidrBlockAssociationSet ??
                                          new List<SubnetIpv6CidrBlockAssociation>());

                if (firstOne)
                {
                    LogSection("Get AWS Subnets Ipv6 CidrAssociation Ended ",
                        null, LogLevel.Debug);
                    firstOne = false;
                }

                result.Add(res);
            }

            LogSection("Ending GetSubnets ", null, LogLevel.Debug);
            return result;
        }

        /// <summary>
        /// Maps each IPv6 CIDR association of a subnet to its block, association state and
        /// LastChanged.
        /// </summary>
        private List<SubnetIpv6Cidr> GetAwsSubnetIpv6Cidrs
            (IEnumerable<SubnetIpv6CidrBlockAssociation> subnetIpv6CidrBlockAssociationSet)
        {
            var result = new List<SubnetIpv6Cidr>();

            foreach (var subnet in subnetIpv6CidrBlockAssociationSet)
            {
                // State is read from the association's nested Ipv6CidrBlockState object.
                var res = new SubnetIpv6Cidr
                {
                    Ipv6CidrBlock = subnet.Ipv6CidrBlock,
                    State = subnet.Ipv6CidrBlockState.State,
                    LastChanged = LastChanged
                };


                result.Add(res);
            }


            return result;
        }

        /// <summary>
        /// Copies the containers built by GetInternalAwsVpcs into a new list.
        /// </summary>
        private List<AwsVpc> GetAwsVpcs(List<string>? vpcIds)
        {
            var result = new List<AwsVpc>();
            var vpcsResult = GetInternalAwsVpcs(vpcIds);
            result.AddRange(vpcsResult);
            return result;
        }

        /// <summary>
        /// Returns the security groups of the listed VPCs, or null when there is no client.
        /// </summary>
        private List<SecurityGroup>? GetSecurityGroups(List<string>? vpcIds)
        {
            LogSection("AWS security groups started", null, LogLevel.Debug);
            var securityGroupFilter = new List<Filter>
            {
                new()
                {
                    Name = "vpc-id",
                    Values = vpcIds
                }
            };

            var securityGroupRequest = new DescribeSecurityGroupsRequest
            {
                Filters = securityGroupFilter
            };
            var securityGroupResult =
                _amazonEc2Client?.DescribeSecurityGroupsAsync(securityGroupRequest).GetAwaiter().GetResult();

            LogSection($"Aws security groups retrieved with HttpStatusCode=={securityGroupResult?.HttpStatusCode}", 
                null, LogLevel.Debug);
            return securityGroupResult?.SecurityGroups;
        }

        /// <summary>
        /// Fetches the listed VPCs by id, or every VPC in the region when the list is null or
        /// empty.
        /// </summary>
        private List<Vpc>? GetVpcs(List<string>? vpcIds)
        {
            LogSection("AWS VPCS started", null, LogLevel.Debug);
            DescribeVpcsResponse vpcsResult;
            // An empty id list is treated like null, so all VPCs in the region are requested.
            if (vpcIds.IsNullOrEmpty())
            {
                vpcsResult = _amazonEc2Client?.DescribeVpcsAsync(new DescribeVpcsRequest()).GetAwaiter().GetResult();
            }
            else
            {
                vpcsResult = _amazonEc2Client?.DescribeVpcsAsync(new DescribeVpcsRequest {
                    VpcIds = vpcIds
                }).GetAwaiter().GetResult();
            }

            LogSection($"AWS VPCS retrieved with HttpStatusCode=={vpcsResult?.HttpStatusCode}",
                null, LogLevel.Debug);

            return vpcsResult?.Vpcs;
        }

        /// <summary>
        /// Builds one domain container per VPC that has at least one instance, combining the VPC
        /// with its instances, security groups and subnets.
        /// </summary>
        private List<AwsVpc> GetInternalAwsVpcs(List<string>? vpcIds)
        {
            LogSection("Get AWS VPCS started", null, LogLevel.Debug);
            var result = new List<AwsVpc>();
            var vpcs = GetVpcs(vpcIds);

            // Check if we actually got any vpcs
            if (vpcs == null)
            {
                // No client means no VPC list, so no further requests are made.
                return result;
            }

            // Get the instances for the retrieved vpcs
            ILookup<string, Instance> instancesLookup = null;
            // These VPC ids drive the vpc-id filters of the instance, security group and subnet
            // requests that follow.
            var vpcSubnetIds = vpcs?.Select(s => s.VpcId).ToList();
            if (vpcs != null)
            {
                // Instances of all retrieved VPCs come from one request and are grouped by VpcId.
                var instances = GetInstances(vpcSubnetIds);
                instancesLookup = instances?.ToLookup(i => i.VpcId);
            }

            // Check if the VPCs we found actually has any instances.
            if (instancesLookup?.Count == 0)
            {
                // Returns early when the instance request found nothing, skipping the security
                // group and subnet requests; a null lookup does not satisfy Count == 0 and
                // continues.
                LogSection("No instances found for the retrieved VPCs.", null, LogLevel.Debug);
                return result;
            }

            // Security groups and subnets are fetched once for all VPCs and split by VpcId inside
            // the loop.
            var securityGroups = GetSecurityGroups(vpcSubnetIds);
            ILookup<string, AwsSecurityGroup> securityGroupLookup =
                GetAwsSecurityGroups(securityGroups)?.ToLookup(s => s.VpcId);
            ILookup<string, AwsSubnet> subnetLookup = GetAwsVpcSubnets(vpcSubnetIds)?.ToLookup(s => s.VpcId);

            // Loop the VPCs.
            foreach (var vpc in vpcs!)
            {
                // Indexing a lookup never returns null, so this is an empty list for a VPC without
                // groups; being non-null, it makes GetAwsInstances choose from these groups
                // instead of the identifier fallback.
                List<AwsSecurityGroup> filteredSecurityGroup = securityGroupLookup[vpc.VpcId]?.ToList();
                List<Instance> vpcInstances = instancesLookup != null ? instancesLookup[vpc.VpcId].ToList() : null;

                List<AwsInstance> instances = GetAwsInstances(vpcInstances, filteredSecurityGroup);

                // VPCs without mapped instances are left out entirely, so every returned container
                // holds at least one instance.
                if (instances.Count > 0)
                {
                    LogSection("Generate VPC " + vpc.VpcId, null, LogLevel.Debug);
                    // Type stores the enum member's name as a string.
                    var awsVpc = new AwsVpc
                    {
                        Type = AwsContainerType.Vpc.ToString(),
                        IsDefault = vpc.IsDefault,
                        State = vpc.State.Value,
                        VpcId = vpc.VpcId,
                        LastChanged = LastChanged,
                        SecurityGroups = filteredSecurityGroup,
                        InstanceTenancy = vpc.InstanceTenancy.Value,
                        Instances = instances
                    };

                    // Subnets come from the lookup for this VPC; each then receives the instances
                    // whose SubnetId matches, so an instance appears both under its VPC and under
                    // its subnet.
                    awsVpc.Subnets = subnetLookup[awsVpc.VpcId].ToList();

                    // Name comes from a case-insensitive Name tag; VPCs without one get null.
                    awsVpc.Name = vpc.Tags?.Where(t => t.Key.CaseInsensitiveEquals("Name")).Select(t => t.Value)
                        .FirstOrDefault();

                    foreach (var subnet in awsVpc.Subnets)
                    {
                        subnet.Instances = instances.Where(instance => instance.SubnetId == subnet.SubnetId).ToList();
                    }

                    // Region fields come from the client config, matching the values stamped on
                    // each instance.
                    awsVpc.Region = _amazonEc2Client?.Config.RegionEndpoint.DisplayName;
                    awsVpc.RegionCode = _amazonEc2Client?.Config.RegionEndpoint.SystemName;

                    LogSection("Generate VPC End", null, LogLevel.Debug);
                    result.Add(awsVpc);
                }
            }

            return result;
        }


        /// <summary>
        /// Gets the available hosts
        /// </summary>
        /// <returns>
        /// List of hosts
        /// </returns>
        private List<Amazon.EC2.Model.Host> GetHosts()
        {
            try
            {
                LogSection("\"Get AWS host started\"", null, LogLevel.Debug);
                // Unfiltered DescribeHosts returns the dedicated hosts of the whole region; any
                // error is logged at Debug level and gives an empty list.
                DescribeHostsResponse hostResult =
                    _amazonEc2Client?.DescribeHostsAsync(new DescribeHostsRequest()).GetAwaiter().GetResult();

                LogSection("Hosts retrieved from aws", null, LogLevel.Debug);
                return hostResult?.Hosts ?? new List<Amazon.EC2.Model.Host>();
            }
            catch (Exception ex)
            {
                LogSection($"Error getting hosts from aws {ex.Message}", null, LogLevel.Debug);
                return new List<Amazon.EC2.Model.Host>();
            }
        }

        /// <summary>
        /// Maps hosts
        /// </summary>
        /// <param name="hosts"></param>
        /// <returns></returns>
        private List<AwsHost> GetAwsHosts(IEnumerable<Amazon.EC2.Model.Host> hosts)
        {
            LogSection("Map hosts started", null, LogLevel.Debug);
            var result = new List<AwsHost>();

            foreach (Amazon.EC2.Model.Host host in hosts)
            {
                // AutoPlacement is true only for the exact lowercase value "on"; a ReleaseTime
                // equal to DateTime.MinValue is stored as null, and both capacity values come from
                // the first AvailableInstanceCapacity entry.
                AwsHost temp = new AwsHost()
                {
                    HostId = host.HostId,
                    AutoPlacement = host.AutoPlacement.Value.Equals("on"),
                    AvailabilityZone = host.AvailabilityZone,
                    AvailableVCpus = host.AvailableCapacity?.AvailableVCpus,
                    Cores = host.HostProperties?.Cores,
                    TotalVCpus = host.HostProperties?.TotalVCpus,
                    Sockets = host.HostProperties?.Sockets,
                    InstanceType = host.HostProperties?.InstanceType,
                    ReleaseTime = host.ReleaseTime == DateTime.MinValue ? null : host.ReleaseTime,
                    AvailableCapacity =
                        host.AvailableCapacity?.AvailableInstanceCapacity?.First()?.AvailableCapacity,
                    TotalCapacity = host.AvailableCapacity?.AvailableInstanceCapacity?.First()?.TotalCapacity,
                    State = host.State.Value,
                    InstanceIds = host.Instances?.Select(r => r.InstanceId).ToList() ?? new List<string>(),
                    LastChanged = LastChanged
                };

                result.Add(temp);
            }

            LogSection("Map host Ended", null, LogLevel.Debug);
            return result;
        }

        /// <summary>
        /// Maps AWS images
        /// </summary>
        /// <param name="imagesResult"></param>
        /// <returns></returns>
        private List<PrineMex.Domain.AWS.EC2.Ami> GetAwsImages(IEnumerable<Image> imagesResult)
        {
            var amis = new List<PrineMex.Domain.AWS.EC2.Ami>();

            LogSection("Get AWS images started", null, LogLevel.Debug);

            foreach (Image imageResult in imagesResult)
            {
                // CreationDate arrives as a string and is converted with DateTime.Parse under the
                // current culture; a missing Platform becomes "Linux/UNIX", as for instances.
                var ami = new PrineMex.Domain.AWS.EC2.Ami
                {
                    ImageId = imageResult.ImageId,
                    Architecture = imageResult.Architecture,
                    CreationDate = DateTime.Parse(imageResult.CreationDate),
                    Description = imageResult.Description,
                    EnaSupport = imageResult.EnaSupport,
                    ImageLocation = imageResult.ImageLocation,
                    ImageOwnerAlias = imageResult.ImageOwnerAlias,
                    ImageType = imageResult.ImageType,
                    Name = imageResult.Name,
                    OwnerId = imageResult.OwnerId,
                    Public = imageResult.Public,
                    State = imageResult.State,
                    StateReason = imageResult.StateReason?.Message,
                    RootDeviceName = imageResult.RootDeviceName,
                    RootDeviceType = imageResult.RootDeviceType,
                    SriovNetSupport = imageResult.SriovNetSupport,
                    VirtualizationType = imageResult.VirtualizationType,
                    Hypervisor = imageResult.Hypervisor,
                    Platform = imageResult.Platform ?? (PlatformValues)"Linux/UNIX",
                    LastChanged = LastChanged
                };

                amis.Add(ami);
            }

            LogSection("Ending get AWS images ", null, LogLevel.Debug);
            return amis;
        }

        /// <summary>
        /// Gets AWS images using a filter.
        /// </summary>
        /// <param name="imageIds"> The List of image Ids to use for the filter.</param>
        /// <returns></returns>
        private List<Image> GetImages(List<string> imageIds)
        {
            // Requests exactly the image ids collected from the scanned instances; any error is
            // logged and yields an empty list, so one failing request leaves Amis empty.
            try
            {
                LogSection("\"Get images from Ids started\"", null, LogLevel.Debug);
                DescribeImagesResponse imagesResult = _amazonEc2Client?.DescribeImagesAsync(new DescribeImagesRequest
                {
                    ImageIds = imageIds
                }).GetAwaiter().GetResult();

                LogSection("Images retrieved from aws", null, LogLevel.Debug);
                return imagesResult?.Images ?? new List<Image>();
            }
            catch (Exception ex)
            {
                LogSection($"Error getting images from aws {ex.Message}", null, LogLevel.Debug);
                return new List<Image>();
            }
        }

        /// <summary>
        /// Logs text to the scanning log
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="exception">The exception if there is one</param>
        /// <param name="exceptionLogLevel">The importance of the message. Provided in the <see cref="LogLevel"/> enum</param>
        private static void LogSection(string message, Exception exception, LogLevel exceptionLogLevel)
        {
            // Every message goes to the AwsScanning section with the Scanning logging type;
            // exception may be null.
            Logger.LogSection(Logging.LogSection.AwsScanning, exceptionLogLevel, exception, message, LoggingType.Scanning);
        }

        /// <summary>
        /// Copies key and value and stamps the scan's LastChanged, like the other single-item
        /// mappers below.
        /// </summary>
        private AwsTag MapToAwsTag(Tag tag)
        {
            return new AwsTag()
            {
                Key = tag.Key,
                Value = tag.Value,
                LastChanged = LastChanged
            };
        }

        private AwsProductCode MapToAwsProductCodeTag(ProductCode product)
        {
            return new AwsProductCode()
            {
                ProductCodeId = product.ProductCodeId,
                ProductCodeType = product.ProductCodeType,
                LastChanged = LastChanged
            };
        }

        private AwsSecurityGroup MapToAwsSecurityGroup(GroupIdentifier group)
        {
            return new AwsSecurityGroup
            {
                GroupId = group.GroupId,
                Name = group.GroupName,
                LastChanged = LastChanged
            };
        }

        /// <summary>
        /// Marks an IPv6 address as IpV6; the overload below marks private addresses as IpV4.
        /// </summary>
        private IpAddress MapToAwsIpAddress(InstanceIpv6Address ipAddress) =>
            new IpAddress(ipAddress.Ipv6Address, AwsIpAddressType.IpV6, LastChanged);

        private IpAddress MapToAwsIpAddress(InstancePrivateIpAddress ipAddress) =>
            new IpAddress(ipAddress.PrivateIpAddress, AwsIpAddressType.IpV4, LastChanged);

        /// <summary>
        /// A volume is tied only to its first attachment: InstanceId, IsDeleteOnTermation,
        /// AttachTime, Device and AttachmentState all read that attachment and stay null for an
        /// unattached volume.
        /// </summary>
        private AwsVolume MapToAwsVolume(Volume volume)
        {
            AwsVolume result = new AwsVolume();

            result.CreationDate = volume.CreateTime;
            result.Size = volume.Size;
            result.State = volume.State;
            result.VolumeType = volume.VolumeType;
            result.IsEncrypted = volume.Encrypted;
            result.VolumeId = volume.VolumeId;
            result.InstanceId = volume.Attachments?.Select(attachment => attachment.InstanceId)?.FirstOrDefault();
            result.SnapShotId = volume.SnapshotId;
            result.IsDeleteOnTermation = volume.Attachments?.FirstOrDefault()?.DeleteOnTermination;
            result.AvailabilityZone = volume.AvailabilityZone;
            result.KmsKeyId = volume.KmsKeyId;
            result.AttachTime = volume.Attachments?.FirstOrDefault()?.AttachTime;
            result.Device = volume.Attachments?.FirstOrDefault()?.Device;
            result.AttachmentState = volume.Attachments?.FirstOrDefault()?.State;
            result.LastChanged = LastChanged;

            return result;
        }

        /// <summary>
        /// Health is read from the status of the nested ElasticGpuHealth object.
        /// </summary>
        private ElasticGpu MapToAwsElasticGpu(ElasticGpus gpu)
        {
            return new ElasticGpu
            {
                ElasticGpuId = gpu.ElasticGpuId,
                Health = gpu.ElasticGpuHealth.Status,
                State = gpu.ElasticGpuState,
                Type = gpu.ElasticGpuType,
                AvailabilityZone = gpu.AvailabilityZone,
                InstanceId = gpu.InstanceId,
                LastChanged = LastChanged
            };
        }
    }

   
}
