/*
 * Builds an inventory snapshot of a XenAPI server by fetching all records of twenty object classes
 * one after another, each through one generic helper. The helper turns a dictionary keyed by
 * XenRef into a read-only, case-insensitive dictionary keyed by opaque-reference string, dropping
 * null records. A mode decides whether a failed call is fatal or becomes an empty set. The first
 * fatal fetch stops the read and its errors become the inventory's failure. Counts and tolerated
 * failures go to the inventory debug log.
 */
using Ralvorix.FluentResults;
using PrineMex.Logging;
using PrineMex.SA.Utilities;
using Ralvorix.XenApi;
using Ralvorix.XenApi.Model;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization.Metadata;

namespace PrineMex.SA.Citrix;

internal class CitrixInventoryReader
{
    /// <summary>
    /// Chooses how the helper treats a call that fails or returns no value.
    /// </summary>
    private enum GetAllMode
    {
        /// <summary>
        /// Any failed call, and a successful call with a null value, is returned as a failure.
        /// </summary>
        FailOnError,
        /// <summary>
        /// A failed call is tolerated as an empty set only when an XenApiError carries
        /// REQUIRED_PARENT or MISSING_CLASS; any other error, or a null value, is a failure.
        /// </summary>
        OptionalForMissingType,
        /// <summary>
        /// Every failed call becomes an empty set whatever the error, and a null value on success
        /// is read as empty.
        /// </summary>
        IgnoreMissingType,
    }

    public CitrixInventoryReader()
    {
    }

    /// <summary>
    /// Fetches run sequentially in a fixed order, all with OptionalForMissingType, so a server
    /// lacking a class yields an empty dictionary for it rather than failing the whole inventory. A
    /// failure stops the read before any later class is requested.
    /// </summary>
    public async Task<Result<XenInventory>> ReadAsync(XenSession session, CancellationToken cancellationToken)
    {
        Result<IReadOnlyDictionary<string, Pool>> poolResult =
            await GetXenAllRecordsAsync(session, XenTypes.Pool, XenJsonContext.Default.DictionaryXenRefPool, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        // ToResult keeps the helper's errors and changes only the value type; nothing fetched so
        // far is kept.
        if (poolResult.IsFailed)
            return poolResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Host>> hostResult =
            await GetXenAllRecordsAsync(session, XenTypes.Host, XenJsonContext.Default.DictionaryXenRefHost, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (hostResult.IsFailed)
            return hostResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, HostMetrics>> hostMetricsResult =
            await GetXenAllRecordsAsync(session, XenTypes.HostMetrics, XenJsonContext.Default.DictionaryXenRefHostMetrics, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (hostMetricsResult.IsFailed)
            return hostMetricsResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, HostCpu>> hostCpuResult =
            await GetXenAllRecordsAsync(session, XenTypes.HostCpu, XenJsonContext.Default.DictionaryXenRefHostCpu, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (hostCpuResult.IsFailed)
            return hostCpuResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, HostCrashDump>> hostCrashDumpResult =
            await GetXenAllRecordsAsync(session, XenTypes.HostCrashDump, XenJsonContext.Default.DictionaryXenRefHostCrashDump, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (hostCrashDumpResult.IsFailed)
            return hostCrashDumpResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Pci>> pciResult =
            await GetXenAllRecordsAsync(session, XenTypes.Pci, XenJsonContext.Default.DictionaryXenRefPci, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (pciResult.IsFailed)
            return pciResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, HostPatch>> hostPatchResult =
            await GetXenAllRecordsAsync(session, XenTypes.HostPatch, XenJsonContext.Default.DictionaryXenRefHostPatch, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (hostPatchResult.IsFailed)
            return hostPatchResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, PoolPatch>> poolPatchResult =
            await GetXenAllRecordsAsync(session, XenTypes.PoolPatch, XenJsonContext.Default.DictionaryXenRefPoolPatch, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (poolPatchResult.IsFailed)
            return poolPatchResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, SR>> srResult =
            await GetXenAllRecordsAsync(session, XenTypes.SR, XenJsonContext.Default.DictionaryXenRefSR, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (srResult.IsFailed)
            return srResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Pbd>> pbdResult =
            await GetXenAllRecordsAsync(session, XenTypes.PBD, XenJsonContext.Default.DictionaryXenRefPbd, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (pbdResult.IsFailed)
            return pbdResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Vdi>> vdiResult =
            await GetXenAllRecordsAsync(session, XenTypes.VDI, XenJsonContext.Default.DictionaryXenRefVdi, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (vdiResult.IsFailed)
            return vdiResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Vbd>> vbdResult =
            await GetXenAllRecordsAsync(session, XenTypes.VBD, XenJsonContext.Default.DictionaryXenRefVbd, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (vbdResult.IsFailed)
            return vbdResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Pif>> pifResult =
            await GetXenAllRecordsAsync(session, XenTypes.PIF, XenJsonContext.Default.DictionaryXenRefPif, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (pifResult.IsFailed)
            return pifResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, PifMetrics>> pifMetricsResult =
            await GetXenAllRecordsAsync(session, XenTypes.PIFMetrics, XenJsonContext.Default.DictionaryXenRefPifMetrics, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (pifMetricsResult.IsFailed)
            return pifMetricsResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Vif>> vifResult =
            await GetXenAllRecordsAsync(session, XenTypes.VIF, XenJsonContext.Default.DictionaryXenRefVif, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (vifResult.IsFailed)
            return vifResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, VM>> vmResult =
            await GetXenAllRecordsAsync(session, XenTypes.VM, XenJsonContext.Default.DictionaryXenRefVM, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (vmResult.IsFailed)
            return vmResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, VMMetrics>> vmMetricsResult =
            await GetXenAllRecordsAsync(session, XenTypes.VMMetrics, XenJsonContext.Default.DictionaryXenRefVMMetrics, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (vmMetricsResult.IsFailed)
            return vmMetricsResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, VMGuestMetrics>> vmGuestMetricsResult =
            await GetXenAllRecordsAsync(session, XenTypes.VMGuestMetrics, XenJsonContext.Default.DictionaryXenRefVMGuestMetrics, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (vmGuestMetricsResult.IsFailed)
            return vmGuestMetricsResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, Network>> networkResult =
            await GetXenAllRecordsAsync(session, XenTypes.Network, XenJsonContext.Default.DictionaryXenRefNetwork, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (networkResult.IsFailed)
            return networkResult.ToResult<XenInventory>();

        Result<IReadOnlyDictionary<string, VMAppliance>> vmApplianceResult =
            await GetXenAllRecordsAsync(session, XenTypes.VMAppliance, XenJsonContext.Default.DictionaryXenRefVMAppliance, GetAllMode.OptionalForMissingType, cancellationToken).ConfigureAwait(false);
        if (vmApplianceResult.IsFailed)
            return vmApplianceResult.ToResult<XenInventory>();

        // Every value is non-null here because each success path of the helper returns a
        // dictionary, possibly empty.
        return Result.Ok(new XenInventory
        {
            PoolRecords = poolResult.Value,
            HostRecords = hostResult.Value,
            HostMetricsRecords = hostMetricsResult.Value,
            HostCpuRecords = hostCpuResult.Value,
            HostCrashDumpRecords = hostCrashDumpResult.Value,
            PciRecords = pciResult.Value,
            HostPatchRecords = hostPatchResult.Value,
            PoolPatchRecords = poolPatchResult.Value,
            SrRecords = srResult.Value,
            PbdRecords = pbdResult.Value,
            VdiRecords = vdiResult.Value,
            VbdRecords = vbdResult.Value,
            PifRecords = pifResult.Value,
            PifMetricsRecords = pifMetricsResult.Value,
            VifRecords = vifResult.Value,
            VmRecords = vmResult.Value,
            VmMetricsRecords = vmMetricsResult.Value,
            VmGuestMetricsRecords = vmGuestMetricsResult.Value,
            NetworkRecords = networkResult.Value,
            VmApplianceRecords = vmApplianceResult.Value,
        });
    }

    /// <summary>
    /// Runs one get-all-records call for classType and maps the outcome by mode. On success with a
    /// value, the records are rekeyed by opaque reference. On failure, the call returns either a
    /// failure that wraps the server errors or an empty dictionary, depending on mode and error
    /// codes.
    /// </summary>
    static async Task<Result<IReadOnlyDictionary<string, T>>> GetXenAllRecordsAsync<T>(XenSession session, string classType, JsonTypeInfo<Dictionary<XenRef<T>, T>> jsonTypeInfo, GetAllMode mode, CancellationToken cancellationToken)
        where T : XenObject
    {
        Result<Dictionary<XenRef<T>, T>> result = await session.GetAllRecordsAsync(classType, jsonTypeInfo, cancellationToken).ConfigureAwait(false);

        if (result.IsSuccess)
        {
            // A success with no dictionary is treated as a failure unless the mode is
            // IgnoreMissingType, which falls through to the empty-set handling below.
            if (result.Value is null && mode != GetAllMode.IgnoreMissingType)
            {
                return Result.Fail<IReadOnlyDictionary<string, T>>($"{classType}: result value is null.");
            }

            // Keys compare ordinally ignoring case, and the ordered dictionary keeps the server's
            // enumeration order. If two references differ only in case, the indexer below keeps
            // one entry holding the later value.
            OrderedDictionary<string, T> records = new(StringComparer.OrdinalIgnoreCase);
            // The empty fallback applies only in IgnoreMissingType mode, because every other mode
            // has already returned on a null value.
            foreach ((XenRef<T> xref, T? value) in result.Value ?? [])
            {
                // Null record values are skipped, so the result can hold fewer entries than the
                // server returned; for example, three references with one null value give two
                // records.
                if (value is not null)
                {
                    records[xref.OpaqueRef] = value;
                }
            }

            // The logged count is taken after null values are dropped.
            LogInfo($"'{classType}' fetched: {records.Count} records");

            // The read-only wrapper stops callers from adding or removing entries; the underlying
            // dictionary is not exposed anywhere else.
            return Result.Ok<IReadOnlyDictionary<string, T>>(new ReadOnlyDictionary<string, T>(records));
        }

        // Only errors of type XenApiError are checked; other error types never count as a missing
        // type.
        bool missingTypeError = result.Errors.OfType<XenApiError>().Any(e => e.Is("REQUIRED_PARENT") || e.Is("MISSING_CLASS"));

        // If the call failed without a 'REQUIRED_PARENT' or 'MISSING_CLASS' error
        // while 'OptionalForMissingType' is passed, then this error is indeed a failure.
        if (mode is GetAllMode.FailOnError || mode is GetAllMode.OptionalForMissingType && !missingTypeError)
        {
            // The class-level message is the top error, and the original server errors are
            // attached after it so callers can inspect their codes.
            return Result.Fail<IReadOnlyDictionary<string, T>>($"{classType}: records could not be fetched.")
                .WithErrors(result.Errors);
        }

        // This point is reached in two cases: IgnoreMissingType with any error, or
        // OptionalForMissingType with a REQUIRED_PARENT or MISSING_CLASS error. The tolerated
        // failure is logged only at debug level.
        LogInfo($"'{classType}' fetch failed: {GetErrorsMessage(result.Errors)}");

        // Return an empty IReadOnlyDictionary as the fetch was not critical for the inventory.
        return Result.Ok<IReadOnlyDictionary<string, T>>(new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase).AsReadOnly());
    }

    /// <summary>
    /// Joins the message of each error with a comma and space; no errors gives an empty string.
    /// </summary>
    static string GetErrorsMessage(IEnumerable<IError> errors)
    {
        return string.Join(", ", errors.Select(static e => e.Message));
    }

    /// <summary>
    /// Routes every message from this reader to the INVENTORY section at DEBUG level, so per-class
    /// counts and tolerated failures are visible only when that level is enabled.
    /// </summary>
    static void LogInfo(string message)
    {
        Logger.LogSection(LogSection.INVENTORY, LogLevel.DEBUG, message);
    }
}
