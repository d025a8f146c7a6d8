/*
 * Holds twenty collections of XenServer inventory records, one per record type, each a read-only
 * dictionary from a reference string to its record. Every collection starts empty and can be
 * replaced only in an object initializer, so whatever builds an instance supplies all of its maps
 * at that point. Afterwards the properties cannot be reassigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralvorix.XenApi;
using Ralvorix.XenApi.Model;

namespace PrineMex.SA.Citrix;

/// <summary>
/// Immutable snapshot of XenServer / XCP-ng inventory records, keyed by the
/// reference string used on the wire.
/// </summary>
internal sealed class XenInventory
{
    /// <summary>
    /// A map passed in at initialization replaces this default along with its comparer, so
    /// case-insensitive lookup holds only for the defaults or for maps built with a matching
    /// comparer.
    /// </summary>
    public IReadOnlyDictionary<string, Pool> Pools { get; init; } = CreateMap<Pool>();

    public IReadOnlyDictionary<string, PoolPatch> PoolPatches { get; init; } = CreateMap<PoolPatch>();

    public IReadOnlyDictionary<string, Host> Hosts { get; init; } = CreateMap<Host>();

    public IReadOnlyDictionary<string, HostMetrics> HostMetrics { get; init; } = CreateMap<HostMetrics>();

    public IReadOnlyDictionary<string, HostCpu> HostCpus { get; init; } = CreateMap<HostCpu>();

    public IReadOnlyDictionary<string, HostCrashDump> HostCrashDumps { get; init; } = CreateMap<HostCrashDump>();

    public IReadOnlyDictionary<string, HostPatch> HostPatches { get; init; } = CreateMap<HostPatch>();

    public IReadOnlyDictionary<string, Pci> Pcis { get; init; } = CreateMap<Pci>();

    public IReadOnlyDictionary<string, SR> Srs { get; init; } = CreateMap<SR>();

    public IReadOnlyDictionary<string, Pbd> Pbds { get; init; } = CreateMap<Pbd>();

    public IReadOnlyDictionary<string, Vdi> Vdis { get; init; } = CreateMap<Vdi>();

    public IReadOnlyDictionary<string, Vbd> Vbds { get; init; } = CreateMap<Vbd>();

    public IReadOnlyDictionary<string, Pif> Pifs { get; init; } = CreateMap<Pif>();

    public IReadOnlyDictionary<string, PifMetrics> PifMetrics { get; init; } = CreateMap<PifMetrics>();

    public IReadOnlyDictionary<string, Vif> Vifs { get; init; } = CreateMap<Vif>();

    public IReadOnlyDictionary<string, Network> Networks { get; init; } = CreateMap<Network>();

    public IReadOnlyDictionary<string, VM> Vms { get; init; } = CreateMap<VM>();

    public IReadOnlyDictionary<string, VMMetrics> VmMetrics { get; init; } = CreateMap<VMMetrics>();

    public IReadOnlyDictionary<string, VMGuestMetrics> VmGuestMetrics { get; init; } = CreateMap<VMGuestMetrics>();

    public IReadOnlyDictionary<string, VMAppliance> Appliances { get; init; } = CreateMap<VMAppliance>();

    /// <summary>
    /// Each call returns a new empty map, so no two properties share a default instance;
    /// OrdinalIgnoreCase makes "ABC" and "abc" the same key, and wrapping with AsReadOnly blocks
    /// writes through the property.
    /// </summary>
    private static ReadOnlyDictionary<string, T> CreateMap<T>() =>
        new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase).AsReadOnly();
}
