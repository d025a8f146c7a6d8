/*
 * Builds AWS inventory objects for display. A container is read from AwsRepository, then its
 * subnets, instances and security groups are attached, and each instance in turn gets its security
 * groups, elastic GPUs, product codes, volumes, network interfaces, host and AMI. The show flags
 * pass unchanged from the public getters through GetAwsSubnetsByContainerId and the instance
 * helpers down to GetAwsInstanceExtras. There each flag decides whether a repository call is made
 * or an empty list or object is set. Most of the other public methods return repository results,
 * often DataTables, as they come. The repository given to the constructor is the only state the
 * controller keeps.
 */
using LS.DAL;
using LS.Enums;
using LS.Models.AWS;
using System;
using System.Collections.Generic;
using System.Data;

namespace LS.Controllers.Aws
{
    public class AwsController
    {
        /// <summary>
        /// Set once in the constructor and not reassigned, so no method checks it for null.
        /// </summary>
        private readonly AwsRepository _awsRepository;

        public AwsController(AwsRepository awsRepository)
        {
            // A null repository throws an ArgumentException carrying the parameter name, so a
            // controller cannot be built without one.
            _awsRepository = (awsRepository ?? throw new ArgumentException("awsRepository"));
        }

        /// <summary>
        /// Loads the container linked to an asset and, if there is one, attaches its subnets,
        /// container-level instances and security groups. With every flag left at its default of
        /// true, all nested data is loaded too. Unlike the list built by GetAwsContainers,
        /// AwsRegion is not filled in here. A null container from the repository is returned as
        /// null with no further calls.
        /// </summary>
        public AwsContainer GetAwsContainerByAssetId(int assetId, bool showAwsSubnets = true,
                                                            bool showAwsInstances = true,
                                                            bool showAwsSecurityGroups = true,
                                                            bool showAwsElasticGpus = true,
                                                            bool showAwsVolumes = true,
                                                            bool showAwsNetworkInterfaces = true,
                                                            bool showAwsProductCodes = true,
                                                            bool showAwsIpAddresses = true,
                                                            bool showAwsHost = true,
                                                            bool showAwsAmi = true,
                                                            bool full = true)
        {
            var awsContainer = _awsRepository.GetAwsContainerByAssetId(assetId);

            if (awsContainer != null)
            {
                // Each subnet carries its own instance list, loaded by subnet id. The container's
                // AwsInstances on the next line are read by container id instead, so the two lists
                // come from separate queries.
                awsContainer.AwsSubnets = showAwsSubnets ? GetAwsSubnetsByContainerId(awsContainer.AwsContainerId, showAwsSubnets, showAwsInstances, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsSubnet>();
                awsContainer.AwsInstances = showAwsInstances ? GetAwsInstancesAndExtrasByAwsContainerId(awsContainer.AwsContainerId, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsInstance>();
                // Container security groups come straight from the repository with no per-group
                // extras. With the flag off they become an empty list, not null, so callers can
                // iterate without a check.
                awsContainer.AwsSecurityGroups = showAwsSecurityGroups ? _awsRepository.GetAwsSecurityGroupsByAwsContainerId(awsContainer.AwsContainerId) : new List<AwsSecurityGroup>();
            }
            return awsContainer;
        }

        /// <summary>
        /// Same loading as GetAwsContainerByAssetId, but the container is found by its own id
        /// instead of an asset id.
        /// </summary>
        public AwsContainer GetAwsContainerByAwsContainerId(int awsContainerId, bool showAwsSubnets = true,
                                                           bool showAwsInstances = true,
                                                           bool showAwsSecurityGroups = true,
                                                           bool showAwsElasticGpus = true,
                                                           bool showAwsVolumes = true,
                                                           bool showAwsNetworkInterfaces = true,
                                                           bool showAwsProductCodes = true,
                                                           bool showAwsIpAddresses = true,
                                                           bool showAwsHost = true,
                                                           bool showAwsAmi = true,
                                                           bool full = true)
        {
            var awsContainer = _awsRepository.GetAwsContainerByAwsContainerId(awsContainerId);

            if (awsContainer != null)
            {
                awsContainer.AwsSubnets = showAwsSubnets ? GetAwsSubnetsByContainerId(awsContainer.AwsContainerId, showAwsSubnets, showAwsInstances, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsSubnet>();
                awsContainer.AwsInstances = showAwsInstances ? GetAwsInstancesAndExtrasByAwsContainerId(awsContainer.AwsContainerId, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsInstance>();
                awsContainer.AwsSecurityGroups = showAwsSecurityGroups ? _awsRepository.GetAwsSecurityGroupsByAwsContainerId(awsContainer.AwsContainerId) : new List<AwsSecurityGroup>();
            }
            return awsContainer;
        }

        /// <summary>
        /// Public entry for the widget. All flags are required here, unlike the single-container
        /// getters, where each defaults to true.
        /// </summary>
        public List<AwsContainer> GetAwsContainersForWidget(bool showAwsSubnets, bool showAwsInstances, bool showAwsSecurityGroups, bool showAwsElasticGpus, bool showAwsVolumes, bool showAwsNetworkInterfaces, bool showAwsProductCodes, bool showAwsIpAddresses, bool showAwsHost, bool showAwsAmi, bool full)
        {
            return GetAwsContainers(showAwsSubnets, showAwsInstances, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full);
        }

        private List<AwsContainer> GetAwsContainers(bool showAwsSubnets, bool showAwsInstances, bool showAwsSecurityGroups, bool showAwsElasticGpus, bool showAwsVolumes, bool showAwsNetworkInterfaces, bool showAwsProductCodes, bool showAwsIpAddresses, bool showAwsHost, bool showAwsAmi, bool full)
        {
            // full is passed on to the nested loads, but product codes are read with true whatever
            // full is (see GetAwsInstanceExtras).
            var awsContainers = _awsRepository.GetAwsContainers(full);

            foreach (var awsContainer in awsContainers)
            {
                // Only this list path sets AwsRegion, which is looked up from each container's
                // RegionCode.
                awsContainer.AwsRegion = _awsRepository.GetAwsRegionByRegionCode(awsContainer.RegionCode, full);
                // When showAwsSubnets is false this is an empty list, so the fallback below reads
                // instances by container id.
                awsContainer.AwsSubnets = showAwsSubnets ? GetAwsSubnetsByContainerId(awsContainer.AwsContainerId, showAwsSubnets, showAwsInstances, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsSubnet>();

                // Each pass appends the instances of one subnet, so the container ends up holding
                // the instances of all its subnets. With three subnets holding 2, 5 and 1
                // instances, the list has 8 entries.
                var subnetInstances = new List<AwsInstance>();
                foreach (var awsSubnet in awsContainer.AwsSubnets)
                {
                    // Instances are queried here by subnet id again, apart from the lists
                    // GetAwsSubnetsByContainerId already put on each subnet. With showAwsInstances
                    // false, each pass adds nothing.
                    subnetInstances.AddRange(showAwsInstances ? GetAwsInstancesAndExtrasByAwsSubnetId(awsSubnet.AwsSubnetId, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsInstance>());
                }
                awsContainer.AwsInstances = subnetInstances;

                // A container with no subnets, which includes every container when showAwsSubnets
                // is false, gets instances read by container id instead of the empty merged list.
                // Example: subnets off and instances on gives the container-level instances, while
                // both off gives an empty list.
                if (awsContainer.AwsSubnets.Count == 0)
                {
                    awsContainer.AwsInstances = showAwsInstances ? GetAwsInstancesAndExtrasByAwsContainerId(awsContainer.AwsContainerId, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsInstance>();
                }
            }
            return awsContainers;
        }

        /// <summary>
        /// Reads one instance by asset id and attaches its related data according to the flags. A
        /// null instance comes back as null without further calls.
        /// </summary>
        public AwsInstance GetAwsInstanceAndExtrasByAwsAssetId(int assetId,
                                                    bool showAwsSecurityGroups = true,
                                                    bool showAwsElasticGpus = true,
                                                    bool showAwsVolumes = true,
                                                    bool showAwsNetworkInterfaces = true,
                                                    bool showAwsProductCodes = true,
                                                    bool showAwsIpAddresses = true,
                                                    bool showAwsHost = true,
                                                    bool showAwsAmi = true,
                                                    bool full = true)
        {
            var awsInstance = _awsRepository.GetAwsInstanceByAwsAssetId(assetId);

            return GetAwsInstanceExtras(awsInstance, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full);
        }

        /// <summary>
        /// Returns the bare instance, without any of the child lists that GetAwsInstanceExtras
        /// would attach.
        /// </summary>
        public AwsInstance GetAwsInstanceByAwsAssetId(int assetId)
        {
            return _awsRepository.GetAwsInstanceByAwsAssetId(assetId);
        }

        public void DeleteAwsInstanceByInstanceId(int awsInstanceId)
        {
            _awsRepository.DeleteAwsInstanceByInstanceId(awsInstanceId);
        }

        /// <summary>
        /// Reads the instances of a whole container regardless of subnet. This repository call
        /// takes no full argument, so full only affects the extras.
        /// </summary>
        private List<AwsInstance> GetAwsInstancesAndExtrasByAwsContainerId(int awsContainerId,
                                                                           bool showAwsSecurityGroups,
                                                                           bool showAwsElasticGpus,
                                                                           bool showAwsVolumes,
                                                                           bool showAwsNetworkInterfaces,
                                                                           bool showAwsProductCodes,
                                                                           bool showAwsIpAddresses,
                                                                           bool showAwsHost,
                                                                           bool showAwsAmi,
                                                                           bool full)
        {
            var awsInstances = _awsRepository.GetAwsInstancesByAwsContainerId(awsContainerId);

            return GetAwsInstancesExtras(awsInstances, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full);
        }

        /// <summary>
        /// Returns raw rows rather than AwsInstance objects, so no extras are attached.
        /// </summary>
        public DataTable GetAwsInstancesByAwsContainerId(int awsContainerid)
        {
            return _awsRepository.GetAwsInstanceDataTableByAwsContainerId(awsContainerid);
        }

        public DataTable GetAwsSecurityGroupByAwsContainerId(int awsContainerid)
        {
            return _awsRepository.GetAwsSecurityGroupDataTableByAwsContainerId(awsContainerid);
        }

        /// <summary>
        /// Reads instances by subnet and, unlike the container variant, passes full to the
        /// repository as well.
        /// </summary>
        private List<AwsInstance> GetAwsInstancesAndExtrasByAwsSubnetId(int awsSubnetId,
                                                                        bool showAwsSecurityGroups,
                                                                        bool showAwsElasticGpus,
                                                                        bool showAwsVolumes,
                                                                        bool showAwsNetworkInterfaces,
                                                                        bool showAwsProductCodes,
                                                                        bool showAwsIpAddresses,
                                                                        bool showAwsHost,
                                                                        bool showAwsAmi,
                                                                        bool full)
        {
            var awsInstances = _awsRepository.GetAwsInstancesByAwsSubnetId(awsSubnetId, full);

            return GetAwsInstancesExtras(awsInstances, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full);
        }

        /// <summary>
        /// Fills each instance in place and returns the same list object it was given.
        /// </summary>
        private List<AwsInstance> GetAwsInstancesExtras(List<AwsInstance> awsInstances,
                                                        bool showAwsSecurityGroups,
                                                        bool showAwsElasticGpus,
                                                        bool showAwsVolumes,
                                                        bool showAwsNetworkInterfaces,
                                                        bool showAwsProductCodes,
                                                        bool showAwsIpAddresses,
                                                        bool showAwsHost,
                                                        bool showAwsAmi,
                                                        bool full)
        {
            foreach (var awsInstance in awsInstances)
            {
                // The return value is ignored because GetAwsInstanceExtras changes the instance in
                // place.
                GetAwsInstanceExtras(awsInstance, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full);
            }
            return awsInstances;
        }

        /// <summary>
        /// Attaches up to seven kinds of related data to one instance, with one repository call per
        /// enabled flag. With every flag on, a container of 10 instances costs 70 calls on top of
        /// the instance query.
        /// </summary>
        private AwsInstance GetAwsInstanceExtras(AwsInstance awsInstance,
                                                 bool showAwsSecurityGroups,
                                                 bool showAwsElasticGpus,
                                                 bool showAwsVolumes,
                                                 bool showAwsNetworkInterfaces,
                                                 bool showAwsProductCodes,
                                                 bool showAwsIpAddresses,
                                                 bool showAwsHost,
                                                 bool showAwsAmi,
                                                 bool full)
        {
            // A null instance gets no calls and is returned unchanged.
            if (awsInstance != null)
            {
                // showAwsSecurityGroups is always true inside this branch, so the repository
                // always receives true for it here.
                awsInstance.AwsInstanceSecurityGroups = showAwsSecurityGroups ? _awsRepository.GetAwsInstanceSecurityGroupsByAwsInstanceId(awsInstance.AwsInstanceId, showAwsSecurityGroups, full) : new List<AwsInstanceSecurityGroup>();
                awsInstance.AwsElasticGpus = showAwsElasticGpus ? _awsRepository.GetAwsElasticGpusByAwsInstanceId(awsInstance.AwsInstanceId, full) : new List<AwsElasticGpu>();
                // Product codes are read with true rather than full, so full has no effect on
                // them.
                awsInstance.AwsProductCodes = showAwsProductCodes ? _awsRepository.GetAwsProductCodesByAwsInstanceId(awsInstance.AwsInstanceId, true) : new List<AwsProductCode>();
                awsInstance.AwsVolumes = showAwsVolumes ? _awsRepository.GetAwsVolumesByAwsInstanceId(awsInstance.AwsInstanceId, full) : new List<AwsVolume>();
                // showAwsIpAddresses is used only here, passed to the network-interface query, so
                // it has no effect when showAwsNetworkInterfaces is false.
                awsInstance.AwsNetworkInterfaces = showAwsNetworkInterfaces ? _awsRepository.GetAwsNetworkInterfacesByAwsInstanceId(awsInstance.AwsInstanceId, showAwsIpAddresses, full) : new List<AwsNetworkInterface>();
                // A disabled host or AMI is set to a new, empty object, matching the empty lists
                // above, so these properties are not left null because of a flag.
                awsInstance.AwsHost = showAwsHost ? _awsRepository.GetAwsHostByAwsHostId(awsInstance.AwsHostId, full) : new AwsHost();
                awsInstance.AwsAmi = showAwsAmi ? _awsRepository.GetAwsAmiByAwsAmiId(awsInstance.AwsAmiId, full) : new AwsAmi();
            }
            return awsInstance;
        }

        /// <summary>
        /// Row-returning overload. The list-returning overload used in GetAwsInstanceExtras also
        /// takes the IP flag and full.
        /// </summary>
        public DataTable GetAwsNetworkInterfacesByAwsInstanceId(int awsInstanceId)
        {
            return _awsRepository.GetAwsNetworkInterfacesByAwsInstanceId(awsInstanceId);
        }

        public DataTable GetAwsVolumesByAwsInstanceId(int awsInstanceId)
        {
            return _awsRepository.GetAwsVolumesByAwsInstanceId(awsInstanceId);
        }

        public List<AwsInstanceSecurityGroup> GetAwsInstanceSecurityGroupsByAwsInstanceId(int awsInstanceId)
        {
            // Passes true for both the security-group flag and full, so the result matches what
            // GetAwsInstanceExtras loads with both turned on.
            return _awsRepository.GetAwsInstanceSecurityGroupsByAwsInstanceId(awsInstanceId, true, true);
        }

        /// <summary>
        /// Callers reach this only when showAwsSubnets is true. Each returned subnet gets its
        /// instances, per showAwsInstances, and its IPv6 CIDR blocks.
        /// </summary>
        private List<AwsSubnet> GetAwsSubnetsByContainerId(int awsContainerId, bool showAwsSubnets, bool showAwsInstances, bool showAwsSecurityGroups, bool showAwsElasticGpus, bool showAwsVolumes, bool showAwsNetworkInterfaces, bool showAwsProductCodes, bool showAwsIpAddresses, bool showAwsHost, bool showAwsAmi, bool full)
        {
            var awsSubnets = _awsRepository.GetAwsSubnetsByContainerId(awsContainerId, full);

            if (awsSubnets.Count > 0)
            {
                foreach (var awsSubnet in awsSubnets)
                {
                    awsSubnet.AwsInstances = showAwsInstances ? GetAwsInstancesAndExtrasByAwsSubnetId(awsSubnet.AwsSubnetId, showAwsSecurityGroups, showAwsElasticGpus, showAwsVolumes, showAwsNetworkInterfaces, showAwsProductCodes, showAwsIpAddresses, showAwsHost, showAwsAmi, full) : new List<AwsInstance>();
                    // IPv6 CIDR blocks are loaded for every subnet, whatever the flags say.
                    awsSubnet.AwsSubnetIpv6CidrBlocks = _awsRepository.GetAwsSubnetIpv6CidrBlockByAwsSubnetId(awsSubnet.AwsSubnetId);
                }
            }
            return awsSubnets;
        }

        /// <summary>
        /// Row form of the host lookup. The two-argument overload used in GetAwsInstanceExtras
        /// takes full.
        /// </summary>
        public DataTable GetAwsHostByAwsHostId(int awsHostId)
        {
            return _awsRepository.GetAwsHostByAwsHostId(awsHostId);
        }

        public DataTable GetAwsAmiByAwsAmiId(int awsAmiId)
        {
            return _awsRepository.GetAwsAmiByAwsAmiId(awsAmiId);
        }

        public DataTable GetAwsTagsByAwsInstanceId(int awsInstanceId)
        {
            return _awsRepository.GetAwsTagsByAwsInstanceId(awsInstanceId);
        }

        /// <summary>
        /// Differs from GetAwsInstanceByAwsAssetId by returning raw rows instead of an AwsInstance
        /// with properties.
        /// </summary>
        public DataTable GetAwsInstanceByAssetId(int assetId)
        {
            return _awsRepository.GetAwsInstanceByAssetId(assetId);
        }
    }
}
