/*
 * Turns a XenInventory snapshot into the domain model. Templates are built from VMs that have a
 * user version and are either templates or snapshots marked as template candidates. Guests are
 * built from VMs passing IsGuest, with their VIFs resolved through a prebuilt map. Storages and
 * guests are then attached to hosts by matching the host's HostUuid case-insensitively. Static
 * helpers turn the null opaque-ref marker into empty strings, build case-insensitive maps, resolve
 * refs and log to the API scan section.
 */
using PrineMex.Domain.Citrix;
using PrineMex.Logging;
using Ralvorix.XenApi;
using Ralvorix.XenApi.Model;
using Guest = PrineMex.Domain.Citrix.CitrixGuest;
using Host = PrineMex.Domain.Citrix.CitrixHost;
using PrineMex.SA.Citrix.Mapping;
using Vif = PrineMex.Domain.Citrix.CitrixVirtualInterface;

namespace PrineMex.SA.Citrix;

/// <summary>
/// Class CitrixPoolBuilder.
/// </summary>
internal partial class CitrixPoolBuilder
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CitrixPoolBuilder" /> class.
    /// </summary>
    public CitrixPoolBuilder()
    {
    }

    // *** Primary ***

    /// <summary>
    /// Gets the templates.
    /// </summary>
    /// <param name="inventory"></param>
    /// <returns>List&lt;CitrixTemplate&gt;.</returns>
    private static List<CitrixTemplate> GetTemplates(XenInventory inventory)
    {
        // Marks the start of template building in the scan log, so the count logged at the end can
        // be paired with it.
        LogSectionSummary($"Manual building of Templates");

        // A VM qualifies only if UserVersion is set and it is a template or a snapshot flagged as
        // a template candidate. A plain snapshot is excluded. UserMemory is the midpoint of the
        // dynamic range, and UserMemoryBytes scales it by 1024 * 1024. For example, DynamicMin
        // 1024 and DynamicMax 2048 give 1536 and 1610612736. CreatedBytesAgo is measured from
        // inventory.CollectionStart. PvDriversStatus is only Unknown (no guest metrics ref) or
        // Outdated here. Id uses the null-forgiving operator, so a missing OpaqueRef is not
        // replaced.
        var results =
            inventory.Vms.Values
                .Where(vm => vm.UserVersion != null
                             && (vm.IsATemplate
                                 || (vm.IsASnapshot && vm.IsATemplateCandidate)))
                .Select(vm => new CitrixTemplate
                {
                    AllowedOperations = vm.AllowedOperations?.ToList() ?? [],
                    AppliancesRef = GetOpaqueRef(vm.AppliancesRef),
                    AssertedGuestTools = vm.AssertedGuestTools,
                    Attributes = vm.Attributes?.ToList() ?? [],
                    AttributesMap = HostInventoryToDataTransform.GetMapStringToString(vm.Attributes),
                    AutoPower = vm.AutoPower,
                    CloningTemplateRef = GetOpaqueRef(vm.CloningTemplateRef),
                    ConsolesRef = GetOpaqueRef(vm.ConsolesRef),
                    CpuConfiguration = vm.CpuConfiguration?.ToList() ?? [],
                    CreatedBytesAgo =
                        DateFunctions.ComputeAgoFromDateTime<long>(inventory.CollectionStart, vm.Created),
                    CreatedDateTime = vm.Created,
                    CurrentOperations = vm.CurrentOperations?.ToList() ?? [],
                    CurrentOperationsMap =
                        HostInventoryToDataTransform.GetMapStringToString(vm.CurrentOperations),
                    CurrentOperationsString =
                        HostInventoryToDataTransform.TransformRefListToString(vm.CurrentOperations),
                    DefaultSendAccessToken = vm.DefaultSendAccessToken,
                    DefaultSendAccessTokenString = vm.DefaultSendAccessToken ? "Yes" : "No",
                    FirstBootAuthenticationCompletedUtcString = inventory.CollectionStart.ToString(),
                    HardwarePlatformVersion = vm.HardwarePlatformVersion,
                    Id = vm.OpaqueRef!,
                    Ip = Utilities.HostInventoryToDataTransform.FirstIpAddress(vm.IPs),
                    IPs = vm.IPs ?? new Dictionary<string, string>(),
                    IsAControlDomain = vm.IsAControlDomain,
                    IsATemplate = vm.IsATemplate,
                    LastBootedRecord = vm.LastBootedRecord,
                    NameDescription = vm.NameDescription,
                    NameLabel = vm.NameLabel,
                    OsVersion = vm.OsVersion ?? new Dictionary<string, string>(),
                    OtherConfig = vm.OtherConfig ?? new Dictionary<string, string>(),
                    OtherConfigMap = HostInventoryToDataTransform.GetMapStringToString(vm.OtherConfig),
                    PvDriversStatus =
                        vm.GuestMetricsRef is null ? PvDriversStatus.Unknown : PvDriversStatus.Outdated,
                    ReservedFlag = vm.ReservedFlag,
                    StaticMax = vm.StaticMax,
                    StaticMin = vm.StaticMin,
                    UserMemory = (vm.DynamicMin + vm.DynamicMax) / 2,
                    UserMemoryBytes = (vm.DynamicMin + vm.DynamicMax) / 2 * 1024 * 1024,
                    UserVce = vm.UserVce,
                    UserVersion = vm.UserVersion,
                })
                .ToList();

        // Logged after ToList, so the count covers every template actually materialised.
        LogSectionSummary($"{results.Count} TEMPLATES built...");
        return results;
    }

    /// <summary>
    /// Gets the guests.
    /// </summary>
    /// <param name="inventory"></param>
    /// <param name="virtualInterfacesMap"></param>
    /// <param name="startTime"></param>
    /// <returns>List&lt;CitrixGuest&gt;.</returns>
    private static List<Guest> GetGuests(
        XenInventory inventory,
        Dictionary<string, Vif> virtualInterfacesMap,
        DateTime startTime)
    {
        // Guests pass through IsGuest, are built by the local GetGuest, and OfType<Guest> keeps
        // only non-null Guest instances before the list is materialised.
        LogSectionSummary($"Manual building of Guests");
        return inventory.Vms
            .Values
            .Where(IsGuest)
            .Select(GetGuest)
            .OfType<Guest>()
            .ToList();

        // Local function that captures startTime and virtualInterfacesMap. Creation age here is
        // measured from startTime, not from inventory.CollectionStart as templates use. Id falls
        // back to an empty string when OpaqueRef is null.
        Guest GetGuest(VM vm)
        {
            // In this initializer, the xmc_vm_listing value is looked up twice: once kept raw and
            // once parsed into a map. ConfiguredNICCount becomes 0 when absent or not an int. MACs
            // are joined with ", " after dropping empty ones. NicXi3Status is null when the Xi3
            // label is empty. Each VIF ref is resolved in virtualInterfacesMap and misses are
            // dropped. A VBD is Snapshot-referenced when its allowed operations contain
            // "snapshot". UnplugSupported needs both force-unplug operations. PvDriversStatus is
            // Unknown without a metrics ref, otherwise Current or Outdated by HasDvInstalled.
            var y = new CitrixGuest
            {
                OpaqueRef = vm.OpaqueRef,
                AllowedOperations = vm.AllowedOperations?.ToList() ?? [],
                AppliancesRef = GetOpaqueRef(vm.AppliancesRef),
                AssertedGuestTools = vm.AssertedGuestTools,
                Attributes = vm.Attributes?.ToList() ?? [],
                AttributesMap = GetMapStringToString(vm.Attributes),
                AutoPower = vm.AutoPower,
                CloningTemplateRef = GetOpaqueRef(vm.CloningTemplateRef),
                ConsolesRef = GetOpaqueRef(vm.ConsolesRef),
                CpuConfiguration = vm.CpuConfiguration?.ToList() ?? [],
                CreatedBytesAgo = DateFunctions.ComputeAgoFromDateTime<long>(startTime, vm.Created),
                CreatedDateTime = vm.Created,
                CurrentOperations = vm.CurrentOperations?.ToList() ?? [],
                CurrentOperationsMap = GetMapStringToString(vm.CurrentOperations),
                CurrentOperationsString = TransformRefListToString(vm.CurrentOperations),
                DefaultSendAccessToken = vm.DefaultSendAccessToken,

                HardwarePlatformVersion = vm.HardwarePlatformVersion,
                Id = vm.OpaqueRef ?? string.Empty,
                Ip = Utilities.HostInventoryToDataTransform.FirstIpAddress(vm.IPs),
                IPs = vm.IPs ?? new Dictionary<string, string>(),
                IsAControlDomain = vm.IsAControlDomain,
                IsASnapshot = vm.IsASnapshot,
                IsATemplate = vm.IsATemplate,
                IsDefaultTemplate = vm.IsDefaultTemplate,
                LastBooted = vm.LastBootedRecord.ToString(LastBootedRecord.DateFormat),
                IsARealVm = vm.IsARealVm,
                LastBootedRecord = vm.LastBootedRecord,
                LastBootedRecordString = vm.LastBootedRecord,
                OtherConfig = vm.OtherConfig ?? new Dictionary<string, string>(),
                OtherConfigMap = GetMapStringToString(vm.OtherConfig),
                OtherConfigXenVmListing = vm.OtherConfig is not null && vm.OtherConfig.TryGetValue("xmc_vm_listing", out var lv) ? lv : null,
                OtherConfigXenVmListingMap = ParseXmcVmListing(
                    vm.OtherConfig is not null && vm.OtherConfig.TryGetValue("xmc_vm_listing", out var xvl) ? xvl : null),
                OtherConfigXenVdiMap = ParseXenVdiMap(vm.OtherConfig),
                OsVersion = vm.OsVersion ?? new Dictionary<string, string>(),
                PvDriversStatus = vm.GuestMetricsRef is null
                    ? PvDriversStatus.Unknown
                    : HasDvInstalled(vm.GuestMetrics) ? PvDriversStatus.Current : PvDriversStatus.Outdated,
                ReservedFlag = vm.ReservedFlag,
                StaticMax = vm.StaticMax,
                StaticMin = vm.StaticMin,
                UserMemory = (vm.DynamicMin + vm.DynamicMax) / 2,
                UserMemoryBytes = (vm.DynamicMin + vm.DynamicMax) / 2 * 1024 * 1024,
                UserVce = vm.UserVce,

                NicProtocolVersion = Integer(vm.NetworkSetting.Protocol),
                NicCount = vm.NetworkSetting.Count,
                ConfiguredNicCount = vm.OtherConfig is not null
                                     && vm.OtherConfig.TryGetValue("ConfiguredNICCount", out var cnicStr)
                                     && int.TryParse(cnicStr, out var cnic)
                    ? cnic
                    : 0,
                VifDevices = vm.N.Select(n => n.ToString()).ToList(),
                NicXi3Status = string.IsNullOrEmpty(vm.NetworkSetting.Xi3Label)
                    ? null
                    : $"IID:{vm.NetworkSetting.Xi3InterfaceId} RT:{vm.NetworkSetting.Xi3RuntimeType} Label:{vm.NetworkSetting.Xi3Label}",
                NicDevices = vm.Devices ?? new Dictionary<string, string>(),
                NicMacs = vm.MacList is not null
                    ? string.Join(", ", vm.MacList.Where(m => !string.IsNullOrEmpty(m)))
                    : string.Empty,
                NicXc0Mac = vm.OtherConfig is not null && vm.OtherConfig.TryGetValue("nicXc0_mac", out var mac0) ? mac0 : null,
                NicXc0Ifname = vm.OtherConfig is not null && vm.OtherConfig.TryGetValue("nicXc0_ifname", out var ifname0) ? ifname0 : null,
                NicXc0Ovsname = vm.OtherConfig is not null && vm.OtherConfig.TryGetValue("nicXc0_ovsname", out var ovs0) ? ovs0 : null,
                NicXc0Devid = vm.OtherConfig is not null && vm.OtherConfig.TryGetValue("nicXc0_devid", out var did0) ? did0 : null,

                VMExtraInfos = vm.NetworkSetting.Select(kvp =>
                    new CitrixGuestExtraInfo
                    {
                        ExtraInfoName = kvp.Key,
                        ExtraInfoValue = kvp.Value,
                    } as CitrixInfoType).ToList(),
                VifRecords = vm.Vifs
                    .Select(x => virtualInterfacesMap.GetValueOrDefault(x.OpaqueRef!))
                    .Where(x => x != null)
                    .Select(x => x!).ToList(),
                VirtualBlockDevices = vm.Vbds
                    .Select(vbd => new CitrixVirtualBlockDevice
                    {
                        Bootable = vbd.Bootable,
                        CurrentlyAttached = vbd.CurrentlyAttached,
                        CurrentlyAttachedString = vbd.CurrentlyAttached.ToString().ToUpper(),
                        Mode = vbd.Mode,
                        Order = vbd.Order,
                        OtherConfigMap = GetMapStringToString(vbd.OtherConfig),
                        ReferenceMethod = vbd.AllowedOperations?.Contains("snapshot") == true
                            ? ReferenceMethod.Snapshot
                            : ReferenceMethod.Direct,
                        RuntimeProperties = vbd.RuntimeProperties,
                        StatusCode = vbd.StatusCode,
                        StatusDetail = vbd.StatusDetail,
                        Type = vbd.Type,
                        UnplugSupported =
                            vbd.AllowedOperations?.Contains("unplug_force") == true
                            && vbd.AllowedOperations?.Contains("unplug_force_no_safety_check") == true,
                        Userdevice = vbd.Userdevice,
                        VbdRef = vbd.OpaqueRef,
                    })
                    .ToList(),
            };

            // Set after construction because it reads OtherConfigXenVmListingMap from the finished
            // object, which an object initializer cannot reference while it is still building.
            y.OtherConfigXenVmListingBoot = y.OtherConfigXenVmListingMap.GetString(XmcVm.Boot);

            return y;
        }
    }

    /// <summary>
    /// Sets the hosts storages.
    /// </summary>
    /// <param name="hosts"></param>
    /// <param name="citrixStorages"></param>
    private static void SetHostsStorages(List<Host> hosts, List<CitrixStorage> citrixStorages)
    {
        // Flattens each storage into one pair per resident opaque ref and keys the lookup
        // case-insensitively. A storage with two residents appears under both keys.
        var storagesLookup =
            citrixStorages
                .SelectMany(cs => cs.Residents.OpaqueRefs.Select(osr => (OpaqueRef: osr, CitrixStorage: cs)))
                .ToLookup(t => t.OpaqueRef, t => t.CitrixStorage, StringComparer.OrdinalIgnoreCase);
        // Every host is visited; a lookup miss yields an empty sequence, so a host with no
        // matching storage gets an empty list rather than null.
        foreach (Host citrixHost in hosts)
        {
            // Each matching storage is passed through CitrixStorage.Clone before being attached,
            // instead of attaching the instance held in citrixStorages.
            citrixHost.Storages = storagesLookup[citrixHost.HostUuid]
                .Select(CitrixStorage.Clone)
                .ToList();

            // Logs the per-host count after assignment, including zero for unmatched hosts.
            LogSectionSummary($"{citrixHost.Storages.Count} storages set for host '{citrixHost.Name}'...");
        }
    }

    /// <summary>
    /// Sets the hosts guests.
    /// </summary>
    /// <param name="hosts"></param>
    /// <param name="guests"></param>
    private static void SetHostsGuests(List<Host> hosts, List<Guest> guests)
    {
        // Groups guests by ResidentOnRef, case-insensitively. Guests whose ResidentOnRef matches
        // no host's HostUuid are attached to no host.
        var guestsLookup =
            guests
                .ToLookup(g => g.ResidentOnRef, StringComparer.OrdinalIgnoreCase);
        foreach (Host host in hosts)
        {
            // Lookup misses give an empty list, so Guests is always replaced, never left as it
            // was.
            host.Guests = guestsLookup[host.HostUuid].ToList();
            LogSectionSummary($"{host.Guests.Count} guests set for host '{host.Name}'...");
        }
    }

    // *** Utility ***

    /// <summary>
    /// Gets the opaque reference.
    /// </summary>
    /// <typeparam name="T">The type of the t.</typeparam>
    /// <param name="xenRef">The xen reference.</param>
    /// <returns>System.String.</returns>
    private static string GetOpaqueRef<T>(XenRef<T>? xenRef)
    {
        // A null xenRef and a ref equal to NullOpaqueRef both become an empty string, so callers
        // test only for empty. The marker comparison is ordinal and case-sensitive.
        var result = xenRef?.OpaqueRef ?? string.Empty;
        return result == NullOpaqueRef ? string.Empty : result;
    }

    /// <summary>
    /// Gets the opaque reference.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="xenRef"></param>
    /// <returns>System.String.</returns>
    private static string GetOpaqueRefIgnoreCase<T>(XenRef<T>? xenRef)
    {
        // Same normalisation as GetOpaqueRef, but the null marker is recognised in any letter
        // case.
        var result = xenRef?.OpaqueRef ?? string.Empty;
        return string.Equals(result, NullOpaqueRef, StringComparison.InvariantCultureIgnoreCase)
            ? string.Empty
            : result;
    }

    /// <summary>
    /// Transforms the reference list to string.
    /// </summary>
    /// <param name="strings">The strings.</param>
    /// <returns>System.String.</returns>
    private static string TransformRefListToString(IEnumerable<string>? strings)
    {
        // A null list becomes an empty string. ["a","b"] becomes "a,b", with no spaces.
        return strings == null ? string.Empty : string.Join(",", strings);
    }

    /// <summary>
    /// Gets the xen tools extra information.
    /// </summary>
    /// <param name="strings">The strings.</param>
    /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, System.String&gt;&gt;.</returns>
    private static IEnumerable<KeyValuePair<string, string>> GetXenToolsExtraInfo(
        Dictionary<string, string>? strings)
    {
        // A null dictionary is treated as empty. Only entries whose key begins with
        // "xenserver-tools" are yielded, lazily.
        return (strings ?? new Dictionary<string, string>())
            .Where(x => x.Key.StartsWith("xenserver-tools"));
    }

    /// <summary>
    /// Gets the map.
    /// </summary>
    /// <typeparam name="T">The type of the t.</typeparam>
    /// <param name="values">The values.</param>
    /// <param name="movementKeySelectorFunction">The movement key selector function.</param>
    /// <returns>Dictionary&lt;System.String, T&gt;.</returns>
    private static Dictionary<string, T> GetMap<T>(
        IEnumerable<T> values,
        Func<T, string?> movementKeySelectorFunction)
    {
        // The map is case-insensitive; for keys "A" then "a", TryAdd keeps only the first element,
        // and elements whose selector returns null are skipped.
        var dictionary = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

        foreach (T? intermediateElement in values)
        {
            string? key = movementKeySelectorFunction.Invoke(intermediateElement);
            if (key != null)
            {
                dictionary.TryAdd(key, intermediateElement);
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Returns null both for a null key and for a key not present, so callers cannot tell the two
    /// apart.
    /// </summary>
    private static T? DictionaryValueOrNull<T>(Dictionary<string, T> dictionary, string? key)
        where T : class
    {
        return key != null && dictionary.TryGetValue(key, out var s)
            ? s
            : null;
    }

    /// <summary>
    /// Resolves the ref's OpaqueRef using the dictionary's own comparer; a null ref or a miss
    /// yields null.
    /// </summary>
    private static T? GetClassOrNull<T>(IReadOnlyDictionary<string, T> dictionary, XenRef<T>? xenRef)
        where T : class
    {
        return xenRef != null && dictionary.TryGetValue(xenRef.OpaqueRef, out var s)
            ? s
            : null;
    }

    /// <summary>
    /// Iterator, so lookups and logging happen only when the result is enumerated. Each null or
    /// unresolved ref is logged under storageName and skipped, never thrown.
    /// </summary>
    private static IEnumerable<T> EnumerateClassValues<T>(
        IReadOnlyDictionary<string, T> dictionary,
        IEnumerable<XenRef<T>> xenRefs,
        string storageName)
        where T : class
    {
        foreach (XenRef<T> xenRef in xenRefs)
        {
            if (xenRef is not null && dictionary.TryGetValue(xenRef.OpaqueRef, out var q))
            {
                yield return q;
            }
            else
            {
                // Reached for null refs too; the message then shows an empty ref.
                LogUnresolvedReference(storageName, xenRef);
            }
        }
    }

    /// <summary>
    /// Logs a reference that could not be resolved.
    /// </summary>
    /// <typeparam name="T">The type of the t.</typeparam>
    /// <param name="storageName">The storage name.</param>
    /// <param name="xenRef">The xen reference.</param>
    private static void LogUnresolvedReference<T>(string storageName, XenRef<T>? xenRef)
    {
        // Message names the collection and the ref that failed, to trace dangling references in
        // the scan log.
        LogSectionSummary($"Could not resolve {storageName}: {xenRef?.OpaqueRef}");
    }

    /// <summary>
    /// Logs the section summary.
    /// </summary>
    /// <param name="value">The value.</param>
    private static void LogSectionSummary(string value)
    {
        // Every message from this builder goes to the APIScan section at Summary level, written to
        // file.
        Logger.LogSection(LogSection.APIScan, LogLevel.Summary, value, LoggingType.File);
    }
}
