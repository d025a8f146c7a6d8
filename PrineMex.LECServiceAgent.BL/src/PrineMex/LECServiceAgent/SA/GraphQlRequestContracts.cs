/*
 * Holds the GraphQL operation texts for installation, settings, licensing, policy and
 * site-configuration calls. Operations without variables are plain string constants. Those that
 * take variables, or are built on request, come from static factory methods that return a new
 * GraphQLRequest. When a method has variables, it packs them into an ExpandoObject whose member
 * names mirror the $ variables declared in its operation text. Nothing is shared between calls:
 * every method builds a fresh input object and request, so the methods can be called in any order.
 */
using System.Dynamic;

using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Request;

namespace PrineMex.LECServiceAgent.SA;

/// <summary>
/// Being static and holding only constants and factory methods, the class keeps no state between
/// calls.
/// </summary>
public static class GraphQlRequestContracts
{
    /// <summary>
    /// Verbatim strings keep their line breaks and indentation, and GraphQL treats that whitespace
    /// as insignificant, so the layout does not change the query. This anonymous query reads six
    /// install fields and has no license or company name.
    /// </summary>
    public const string ReadInstallation = @"query{
                install{
                    siteId
                    installkey
                    description
                    displayName
                    status
                    fqdn
                }
            }";
    
    /// <summary>
    /// Compared with ReadInstallation, this one names the operation getInstall and also selects
    /// license.
    /// </summary>
    public const string ReadInstallationV2 = @"query getInstall{
	            install {
		            siteId
                    installkey
                    displayName
                    description
                    status
                    fqdn
                    license
	            }
            }";

    /// <summary>
    /// Same as ReadInstallationV2, with companyName added after siteId. Both use the operation name
    /// getInstall, so the name alone does not tell the two apart.
    /// </summary>
    public const string ReadInstallationWithCompanyName = @"query getInstall{
	            install {
		            siteId
                    companyName
                    installkey
                    displayName
                    description
                    status
                    fqdn
                    license
	            }
            }";

    /// <summary>
    /// Reads only digitalLicense, from the installSettings root rather than from install.
    /// </summary>
    public const string GetDigitalLicense = @"query {
    installSettings {
        digitalLicense
    }
}";

    /// <summary>
    /// The only field selected from the mutation result is ok, so a caller gets a success flag and
    /// nothing more.
    /// </summary>
    public const string UnsyncInstallation = @"mutation{
                                 installationUnsync{
                                    ok
                                }
                              } ";

    /// <summary>
    /// Beyond ok, it returns siteId plus oldInstallKey and newInstallKey, so the response shows
    /// which key the resync replaced and which key is now in use.
    /// </summary>
    public const string ResyncInstallation = @"mutation{
                                 installationResync{
                                    ok
                                    siteId
                                    oldInstallKey
                                    newInstallKey
                                }
                              } ";

    /// <summary>
    /// Queries two roots in one round trip, settings and publicSettings, and takes lastChanged and
    /// encodedItems from each. GraphQL treats commas between selections as insignificant, so the
    /// trailing commas leave the query unchanged.
    /// </summary>
    public const string RetrieveDynamicCredentials = @"query{
                      settings{
                        lastChanged
                        encodedItems 
                      },
                      publicSettings{
                        lastChanged
                        encodedItems 
                      },
                    }";
    /// <summary>
    /// Same selection as RetrieveDynamicCredentials, limited to the publicSettings root.
    /// </summary>
    public const string RetrievePublicDynamicCredentials = @"query{
                      publicSettings{
                        lastChanged
                        encodedItems 
                      },
                    }";

    /// <summary>
    /// Selects the same two roots as RetrieveDynamicCredentials but only lastChanged. The response
    /// therefore carries timestamps without any encodedItems payload.
    /// </summary>
    public const string NewDynamicCredentialsAvailable = @"query{
                      settings{
                        lastChanged
                      },
                      publicSettings{
                        lastChanged
                      }
                    }";

    /// <summary>
    /// Timestamp-only check, limited to the publicSettings root, matching
    /// RetrievePublicDynamicCredentials.
    /// </summary>
    public const string NewPublicDynamicCredentialsAvailable = @"query{
                      publicSettings{
                        lastChanged
                      }
                    }";

    /// <summary>
    /// Builds the updateEncryptionKey mutation with publicKey as its single variable. The mutation
    /// declares no sub-selection, so the field's result is requested as it stands.
    /// </summary>
    public static GraphQLRequest UpdatePublicCloudEncryptionKey(string publicKey)
    {
        // An ExpandoObject lets the input's member names be chosen to match the GraphQL variable
        // names, so no dedicated input class is needed.
        dynamic input = new ExpandoObject();
        // The member name key must stay identical to $key in the operation text. Because $key is
        // declared String!, a null publicKey would fail GraphQL variable coercion.
        input.key = publicKey;

        // The operation text is passed first and the variables object second.
        return new GraphQLRequest(
            "mutation (    $key: String!){updateEncryptionKey(        key: $key    )}",
            input);
    }
    
    /// <summary>
    /// Builds a key/value install mutation that always targets the fqdn key; only the value comes
    /// from the caller.
    /// </summary>
    public static GraphQLRequest UpdateInstallation(string fqdn)
    {
        dynamic input = new ExpandoObject();
        // The key is fixed here, so this method can update only the fqdn entry. For example,
        // UpdateInstallation(name) sends key "fqdn" and value name.
        input.key = "fqdn";
        input.value = fqdn;

        // Both variables are declared String!, so a null fqdn would be rejected at variable
        // coercion. Only ok is read back.
        return new GraphQLRequest(
            "mutation ($key: String!,$value: String!){install(key: $key, value: $value) {ok}}",
            input);
    }
    
    /// <summary>
    /// Builds a query with no variables for the installation's portal policies. The policy fields
    /// are selected through a named fragment.
    /// </summary>
    public static GraphQLRequest GetInstallationPolicies()
    {
        // The fragment spread pulls in every field of portalPolicyDetail. Its type condition,
        // MonitorPortalInstallationPolicy, must be a possible type of portalPolicies on the
        // server, or the whole query fails validation. Inside the fragment, modules lists only the
        // flat module fields. resolvedModules and requiredModules add the dualModeConfiguration
        // and directRemoteUpgradeConfiguration sub-objects, so those nested settings appear only
        // in the resolved and required sets.
        return new GraphQLRequest(
            @"query{
                install{
                    portalPolicies{
                        ...portalPolicyDetail
                    }
                }
            }

            fragment portalPolicyDetail on MonitorPortalInstallationPolicy{
                id
                ignoreHours
                modules{
                    enableAgentXpress
                    enableSiteFailover
                    enableAnotherAgent
                    enableClientValidation
                    enableManualUpdates
                    advancedConfig
                    supportedScheduleTypes
                    enableClientFailover
                    requiredClientVersion
                    maximumClientVersion
                    enableLIMSSensors
                    L3API
                    dualModeAvailability
                    directRemoteUpgradeAvailability
                }
                priority
                policyVersion 
                updateAt
                overrideType 
                overrideReason
                overridePeriodStart 
                overridePeriodEnd 
                resolvedModules{
                    enableAgentXpress
                    enableSiteFailover
                    enableAnotherAgent
                    enableClientValidation
                    enableManualUpdates
                    advancedConfig
                    supportedScheduleTypes
                    enableClientFailover
                    requiredClientVersion
                    maximumClientVersion
                    enableLIMSSensors
                    L3API
                    dualModeAvailability
                    directRemoteUpgradeAvailability
                    dualModeConfiguration {
		                enableDualMode
                    }
                    directRemoteUpgradeConfiguration {
                        enableDirectRemoteUpgrade
                    }
                }
                resolvedScheduleType
                requiredModules{
                    enableAgentXpress
                    enableSiteFailover
                    enableAnotherAgent
                    enableClientValidation
                    enableManualUpdates
                    advancedConfig
                    supportedScheduleTypes
                    enableClientFailover
                    requiredClientVersion
                    maximumClientVersion
                    enableLIMSSensors
                    L3API
                    dualModeAvailability
                    directRemoteUpgradeAvailability
                    dualModeConfiguration {
		                enableDualMode
                    }
                    directRemoteUpgradeConfiguration {
                        enableDirectRemoteUpgrade
                    }
                }
            }"
        );
    }

    /// <summary>
    /// Sends the configureDualMode mutation without variables or a sub-selection, so it carries
    /// only the operation text.
    /// </summary>
    public static GraphQLRequest SetDualMode()
    {
        return new GraphQLRequest(
            @"mutation {
            configureDualMode
            }"
        );
    }

    /// <summary>
    /// Builds the installationUnlink mutation, where the removeData flag is the only input.
    /// </summary>
    public static GraphQLRequest UnlinkInstallation(bool removeData)
    {
        dynamic input = new ExpandoObject();
        // The member name matches $removeData, which is declared Boolean!. Because bool cannot be
        // null, this variable always has a value.
        input.removeData = removeData;

        return new GraphQLRequest(
            @"mutation($removeData: Boolean!){installationUnlink(removeData: $removeData){ok}}",
            input
        );
    }
    
    /// <summary>
    /// Builds a named query that asks for one license token for a given site and installation.
    /// isRefresh is forwarded unchanged.
    /// </summary>
    public static GraphQLRequest GetLicenseToken(string siteId, string installationId, bool isRefresh)
    {
        // The three member names match the $siteId, $installationId and $isRefresh variables
        // declared in the query.
        dynamic input = new ExpandoObject();
        input.siteId = siteId;
        input.installationId = installationId;
        input.isRefresh = isRefresh;
        
        // The variables are not passed as separate arguments. They are assembled into an inline
        // input object on cloudLicensingTokens, and only idLicenseToken is selected. Both IDs are
        // declared ID!, so a null for either would be rejected.
        return new GraphQLRequest(
            @"query getLicenseToken($siteId: ID!, $installationId: ID!, $isRefresh: Boolean!) {
                licensing{
                    cloudLicensingTokens(input:{siteId:$siteId, installationId:$installationId, isRefresh:$isRefresh}){
                        idLicenseToken
                    }
                }
            }",
            input
        );
    }

    /// <summary>
    /// Builds a progress query for one initial push. It returns totalAssets and completedAssets;
    /// for example, 40 and 10 mean a quarter of the assets are done.
    /// </summary>
    public static GraphQLRequest GetInitialPushProgress(string initialPushId)
    {
        dynamic input = new ExpandoObject();
        // Unlike most variables in this class, $initialPushId is declared ID without !, so a null
        // passes variable coercion and is forwarded to the initialPush argument.
        input.initialPushId = initialPushId;
        // The query is named getUploadProgress and reads under the install root.
        return new GraphQLRequest(
            @"query getUploadProgress($initialPushId: ID) {
                  install{
                    initialPush(initialPushId: $initialPushId){
                        totalAssets
                        completedAssets
                }
              }
            }",
            input
        );
    }
    
    /// <summary>
    /// Builds a query with no variables that reads only siteId and installationId from the install
    /// root.
    /// </summary>
    public static GraphQLRequest GetSiteInstallations()
    {
        return new GraphQLRequest(
            @"query getSiteInstallations{
                    install {
                        siteId
                        installationId
                    }
                }"
        );
    }

    /// <summary>
    /// Builds the full site-configuration query for one site, addressed through the ralvorix root
    /// and its site field.
    /// </summary>
    public static GraphQLRequest SiteConfig(string siteId)
    {
        dynamic input = new ExpandoObject();
        // A null siteId is replaced with an empty string before it is stored. Because $siteId is
        // declared ID!, a null would fail variable coercion; SiteConfig(null) therefore sends
        // siteId "" instead.
        input.siteId = siteId ?? string.Empty;

        // The selection sits in the siteConfigurationFields fragment on PortalSite, and the
        // response shape follows it field for field. Any field added here must exist on
        // PortalSite, or GraphQL validation rejects the whole query and no data comes back. Nested
        // objects such as file, db, lan, syncRestrictions, synchronise and agentXpressSettings
        // each need an explicit sub-selection. coppertrailEnabled is selected both at site level
        // and inside synchronise, and the two are separate fields.
        return new GraphQLRequest(
            @"query getInstallation($siteId: ID!) {
                ralvorix {
                    site(siteId: $siteId) {
						...siteConfigurationFields
					}
                }
            }
            fragment siteConfigurationFields on PortalSite {
                installationId
				installkey
				state
				siteId
				fqdn
				companyName
				onLdap
				ldapServers
				ldapQueryDelay
				ldapScope
				ldapFilter
				ldapLimit
				ldapCredentials
				onAdmx
				admxTypes
				admxDomainMask
				admxDomainExceptions
				onMs
				onNet
				netUsername
				netPassword
				netArguments
				onScan
				scanDHCP
				scanPing
				scanPingCount
				scanPingTimeOut
				scanPorts
				scanPortsTimeOut
				scanPortsFilter
				scanPortsCountOn
				scanPortsPings
				onSnmp
				snmpReadOnlyCommunity
				snmpReadWriteCommunity
				snmpRetries
				snmpTimeOut
				snmpUserBasedSecurity
				snmpUserBasedSecurityCredentials {
					name
					value
				}
				snmpAuthRetries
				snmpAuthTimeOutMs
				routinePriority {
					create
					down
					update
				}
				file {
                        couldNotAccess
                        couldNotReadCSV
                        everyScanCheckCount
                        everyScanCheckDescription
                        everyScanCheckIP
                        everyScanCheckMAC
                        everyScanCheckName
                        everyScanCheckOS
                        everyScanCheckOU
                        everyScanCheckWMI
                        onFile
                        path
                        schema {
                            index
                            path
                        }
                        schemas {
                            index
                            path
                        }
                    }
                onDb
                 db {
                        onDB
                        databases {
                            name
                            onDB
                            server
                            port
                            instance
                            catalog
                            readWriteUsername
                            readWritePassword
                            readOnlyUsername
                            readOnlyPassword
                            driverType
                        }
                    }
                    onLAN
                    lan {
                        onLAN
                        addresses {
                            hostname
                            nonBlockingToken
                            onLAN
                            port
                            serverName
                        }
                    }
                    onNameProperties
                    nameProperties {
                        onType1
                        type1Properties
                        onType2
                        type2LongProperty
                        type2ShortProperty
                        concatenateType2
                    }
                    onScannerLocation
                    scannerLocation
                    syncRestrictions {
                        maximumArpEntries
                        maximumMacChangesPerSync
                        maximumNewDevices
                        maximumRemovedDevices
                        minimumConsecutiveScanCountForArpSync
                        minimumConsecutiveScanCountForMacSync
                        newData {
                            onMAC
                            safetyOnMAC
                            onDescription
                            safetyOnDescription
                            onLocation
                            safetyOnLocation
                            onHierarchy
                            safetyOnHierarchy
                        }
                        nonPresentDays
                        onMaximumNewDevices
                        onMaximumRemovedDevices
                        onMinimumConsecutiveScanCountForArpSync
                        onMinimumConsecutiveScanCountForMacSync
                        onNonPresentDays
                        onNonScannedDays
                        onSafetyOnNonPresentDevices
                        onUpdatedMac
                        reAdd {
                            onMAC
                            safetyOnMAC
                            onDescription
                            safetyOnDescription
                            onLocation
                            safetyOnLocation
                            onHierarchy
                            safetyOnHierarchy
                        }
                        safetyOnNonPresentDevices
                    }
                    synchronise {
                        source {
                            onAD
                            ad
                            onLDAP
                            ldap
                            onLIMS
                            onASS
                        }
                        sourcePriority
                        sourceFields {
                            description
                            hardwareSerialNumber
                            managedBy
                            os
                            ownedBy
                            physicalLocation
                        }
                        diskDrive
                        video
                        soundDevice
                        processor
                        ram
                        harddrive
                        partitions
                        logicalDrives
                        networkCards
                        onVulnerabilityProfile
                        coppertrailEnabled
                        coppertrailSyncOnlyOnStrongMatch
                        logsDirectory {
                        	path
                        	onLocalPath
                        }
                    }
                    onDhcp
                    dhcp {
                        onDHCP
                        subnetsIPScope
                    }
                    onDc
                    dc {
                        onDc
                        servers
                    }
                    onNmap
                    nmap
                    onCensys
                    censys {
                        apiKey
                        apiSecret
                        organizationID
                        onCensys
                    }
                    onClientValidation
                    clientValidation {
                        autoUninstallOnClientremoval
                        minimumclientbuild
                        clients {
                            clientversion
                            latestClientVersion
                            clientbuild
                            lastSeenTime
                        }
                        onClientValidation
                    }
                    scanInterval
                    scanCycle
                    clientCacheExpirationPeriod
                    onWmi
                    wmi {
                        emptyOutboundDirectory
                        deleteOutboundDirectories
                        onWmi
                    }
                    onDirectories
                    directories {
                        directories
                        onDirectories
                    }
                    scanPortsList {
                        port
                        description
                        responseType
                        responseValue
                    }
                    onAutoFilter
                    autoFilter {
                        filterLogic
                        onAutoFilter
                        operators {
                        	field
                        	operator
                        	valuesList
                        }
                    }
                    agentXpressSettings {
                        onLSAccountSettings
                        onNextStateOfClientAfterUpgradeProcedureFailed
                        downloadLink
                        runClientAsUseraccount
                        deleteClientArtifactsWhenRemove
                        lsAccountSettings {
                            enableLocalInstallOnMachines
                            updateLSAccountOnMachines
                            clientActivationKey
                        }
                        updateConfigs {
                            enableClientAutoUpdate
                            enableClientUpdateThroughAgentXpress
                            updateInterval
                            updateStartDateTime
                        }
                        onUpdateConfig
                        onClientVersion
                        onClientDeploy
                    }
                    autoUninstall {
                        daysNoResponse
                        toggleUninstall
                    }
                    scanModeSettings {
                        scanmode
                    }
                    syncModeSettings {
                        syncmode
                    }
                    simulatedScan
                    coppertrailEnabled
                    excludeArpUpdatesFromMacBasedSync {
						fromIps {
						    onIp
						    ipRange {
						        ipRangeLowerBound
						        ipRangeUpperBound
						    }
						    subnet {
						        bitwiseMask
						        subnetValue
						    }
						    regularExpression {
						        regexExpression
						    }
						}
						sitesToScan
						onSitesToScan
                    }
                    portScanningEnabled
                    scanDomainControllers
                    macAddressBlacklist
                    badDnsServers
                    agentCorePriority
                    updateFromCoppertrailWhenNotMatchedOnHostname
                    nmapScanVersionDetection {
                        onSetVersionDetectionIntensityRange
                        onScanPortsList
                        setVersionDetectionIntensityRange {
                            minimumIntensity
                            maximumIntensity
                        }
                        scanPortsList {
                            port
                            description
                            responseType
                            responseValue
                        }
                    }
                    ipRotationDetectionEnabled
                    allowIpRotation
                    adminCredentialsEnabled
                    adminCredentials
                    scanAzureAccountsEnabled
                    azureADReaderCredentials
                    excludedASSQueries{
                        forSites
                        queryCustomName
                    }
                    excludedQueries{
                        forSites
                        customName
                    }
            }
			",
            input
        );
    }
}
