/*
 * Reads certificates from an asset and stores them as certificate rows plus folder/store location
 * rows. A scan goes through WMI and the registry first and falls back to PowerShell if that
 * throws. Saving reconciles the scan with what is stored for the asset: a lookup from thumbprint
 * to stored locations is built, and every location found again is struck from it. Whatever is left
 * at the end is deleted. Thumbprints not stored for the asset are matched or inserted by
 * thumbprint. An in-call map of saved location ids stops the same location being saved twice.
 * Enhanced key usages are written only when the stored certificate has none.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.Scanning.Windows.CertificateScanning;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.CertificateScanning;
using PrineMex.Domain.Scanning;
using PrineMex.IBL.CertificateScanning;
using PrineMex.IDL.CertificateScanning;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using System.Data;

namespace PrineMex.BL.CertificateScanning;

public class CertificateScanningManager : ICertificateScanningManager
{
    private readonly ICertificateScanningService _certificateScanningService;
    private readonly ICertificateRepository _certificateRepository;
    private readonly ICertificateLocationRepository _certificateLocationRepository;
    /// <summary>
    /// Static, so every instance in the process shares one lock.
    /// </summary>
    private static readonly object _certificateScanLock = new();

    public CertificateScanningManager(
        ICertificateScanningService certificateScanningService,
        ICertificateRepository certificateRepository,
        ICertificateLocationRepository certificateLocationRepository
    )
    {
        _certificateScanningService = certificateScanningService ?? throw new ArgumentNullException(nameof(certificateScanningService));
        _certificateRepository = certificateRepository ?? throw new ArgumentNullException(nameof(certificateRepository));
        _certificateLocationRepository = certificateLocationRepository ?? throw new ArgumentNullException(nameof(certificateLocationRepository));
    }

    [CLSCompliant(false)]
    public IEnumerable<Certificate> ScanCertificates(IScanningAsset asset, ICredential credential)
    {
        // Any exception from the WMI path, including a null WmiInfo, leads to the PowerShell
        // attempt. The first exception is discarded, and an exception from PowerShell reaches the
        // caller.
        try
        {
            Logger.LogSection(LogSection.BACKEND_API, LogLevel.INFO, $"Trying WMI scan for certificates for asset with ScanDestination '{asset.ScanDestination}'...");
            IEnumerable<Certificate> certificates = _certificateScanningService.ScanViaWmiAndRegistry(asset.ScanDestination, asset.WmiInfo.OmsRegistry, asset.WmiInfo.Options, credential);
            Logger.LogSection(LogSection.BACKEND_API, LogLevel.INFO, $"Successfully scanned asset with ScanDestination '{asset.ScanDestination}' for certificates via WMI!");
            return certificates;
        }
        catch (Exception)
        {
            Logger.LogSection(LogSection.BACKEND_API, LogLevel.INFO, $"Unable to scan certificates via WMI for asset with ScanDestination '{asset.ScanDestination}', trying via Powershell...");
            IEnumerable<Certificate> certificates = _certificateScanningService.ScanViaPowerShell(asset.ScanDestination, credential);
            Logger.LogSection(LogSection.BACKEND_API, LogLevel.INFO, $"Successfully scanned asset with ScanDestination '{asset.ScanDestination}' for certificates via Powershell!");
            return certificates;
        }
    }

    public void SaveCertificatesForAsset(int assetId, IList<Certificate> certificates, IDbContext? dbContext = null)
    {
        using ContextManager contextManager = new ContextManager(new DbContextFactory(), dbContext);

        // Keyed by thumbprint, ignoring case. Entries still here after the loop are treated as
        // gone from the asset.
        var existingCertificateLocations = GetCertificateLocationLookup(_certificateLocationRepository.GetCertificateLocationsForAsset(assetId, contextManager.Context));
        var newCertificateLocations = new Dictionary<string, Dictionary<string, long>>();
        // Thumbprint and location key of every known-certificate location handled in this call.
        var handledCertificateLocations = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (Certificate certificate in certificates)
        {
            try
            {
                // Existing Certificate
                if (existingCertificateLocations.TryGetValue(certificate.Thumbprint, out var certificateLocationSet))
                {
                    // Add new locations for certificate
                    foreach (CertificateLocation certificateLocation in certificate.Locations)
                    {
                        // The key joins thumbprint and folder/store, e.g. "AB|LocalMachine/My".
                        // When a certificate is listed twice in one scan, Add returns false the
                        // second time and the location is skipped.
                        if (!handledCertificateLocations.Add($"{certificate.Thumbprint}|{ToLocationKey(certificateLocation)}"))
                        {
                            continue;
                        }

                        // A location not yet stored for this asset is saved under the stored
                        // certificate's id.
                        if (!certificateLocationSet.Locations.ContainsKey(ToLocationKey(certificateLocation)))
                        {
                            certificateLocation.CertificateId = certificateLocationSet.CertificateId;
                            _certificateLocationRepository.AddAndSave(certificateLocation, contextManager.Context);
                        }
                        else
                        {
                            // Taking it out of the set marks it as still present, so the final
                            // cleanup keeps it. The struct copy shares this dictionary with the
                            // lookup, so the removal shows there.
                            certificateLocationSet.Locations.Remove(ToLocationKey(certificateLocation));
                        }
                    }

                    // Runs after the location pass, and only for certificates already on this
                    // asset. New certificates carry their usages through the copy in
                    // CreateOrUpdateCertificate.
                    SaveEnhancedKeyUsages(certificate, contextManager);
                }

                // New Certificate
                else
                {
                    // The thumbprint is not stored for this asset, but the certificate may already
                    // exist in the repository.
                    CreateOrUpdateCertificate(certificate, contextManager, newCertificateLocations);
                }
            }
            catch (Exception ex)
            {
                // Each certificate gets its own catch, so one failure is logged and the loop moves
                // on to the rest.
                Logger.LogSection(LogSection.BACKEND_API, LogLevel.ERROR, ex, "Failed to save one of the certificates for asset '{assetId}'", LoggingType.MULTIPLE);
            }
        }

        // Must run after the loop. Only then does the lookup hold just the stored locations that
        // the scan did not find.
        RemoveUnusedCertificatesAndLocations(existingCertificateLocations, contextManager);
    }

    /// <summary>
    /// Deletes the leftover locations by id first, then their certificates, but only those whose
    /// Locations collection is now empty. A certificate that still has a location elsewhere stays.
    /// With nothing left over, no repository call is made.
    /// </summary>
    private void RemoveUnusedCertificatesAndLocations(Dictionary<string, CertificateLocationSet> unusedCertificateLocations, ContextManager contextManager)
    {
        var locationsToRemove = unusedCertificateLocations.Values.SelectMany(x => x.Locations.Values).ToList();

        if (locationsToRemove.Count > 0)
        {
            var locationIdsToRemove = locationsToRemove.Select(x => x.CertificateLocationId).ToList();
            _certificateLocationRepository.RemoveBy(x => locationIdsToRemove.Contains(x.CertificateLocationId), contextManager.Context);

            var certificateIdsToRemove = locationsToRemove.Select(x => x.CertificateId).ToList();
            _certificateRepository.RemoveBy(x => certificateIdsToRemove.Contains(x.CertificateId) && x.Locations.Count == 0, contextManager.Context);
        }
    }

    private void CreateOrUpdateCertificate(Certificate newCertificate, ContextManager contextManager, Dictionary<string, Dictionary<string, long>> newCertificateLocations)
    {
        // A certificate already stored under this thumbprint is reused, so only its locations and
        // key usages are added.
        if (_certificateRepository.FirstOrDefault(x => x.Thumbprint == newCertificate.Thumbprint, contextManager.Context) is { } savedCertificate)
        {
            ProcessLocations(contextManager.Context, newCertificate, savedCertificate, newCertificateLocations);
            SaveEnhancedKeyUsages(newCertificate, contextManager);
        }
        else
        {
            // The copy has an empty Locations list. The scanned locations are saved afterwards by
            // ProcessLocations, once the saved certificate's id is known.
            Certificate certificateCopy = new Certificate()
            {
                Thumbprint = newCertificate.Thumbprint,
                Locations = [],
                CertificateId = newCertificate.CertificateId,
                DnsNameList = newCertificate.DnsNameList,
                EnhancedKeyUsages = newCertificate.EnhancedKeyUsages,
                ExpirationDate = newCertificate.ExpirationDate,
                FriendlyName = newCertificate.FriendlyName,
                HasPrivateKey = newCertificate.HasPrivateKey,
                IsArchived = newCertificate.IsArchived,
                Issuer = newCertificate.Issuer,
                IssuerName = newCertificate.IssuerName,
                KeyUsages = newCertificate.KeyUsages,
                Serial = newCertificate.Serial,
                SignatureAlgorithm = newCertificate.SignatureAlgorithm,
                StartDate = newCertificate.StartDate,
                Subject = newCertificate.Subject,
                SubjectAlternativeName = newCertificate.SubjectAlternativeName,
                SubjectName = newCertificate.SubjectName,
                Template = newCertificate.Template,
                Version = newCertificate.Version
            };

            Certificate saved = _certificateRepository.AddOrUpdateAndSave(certificateCopy, contextManager.Context);
            // The scanned certificate supplies the locations, and the saved one supplies the
            // CertificateId.
            ProcessLocations(contextManager.Context, newCertificate, saved, newCertificateLocations);
        }
    }

    /// <summary>
    /// Groups stored locations by the thumbprint of their Certificate navigation, which must be
    /// loaded. Each group takes its CertificateId from its first location. Two locations of one
    /// certificate with the same folder/store key, ignoring case, make Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    private static Dictionary<string, CertificateLocationSet> GetCertificateLocationLookup(ICollection<CertificateLocation> certificateLocations)
    {
        Dictionary<string, CertificateLocationSet> locationLookup = new(StringComparer.OrdinalIgnoreCase);

        foreach (CertificateLocation certificateLocation in certificateLocations)
        {
            string thumbprint = certificateLocation.Certificate.Thumbprint;

            if (locationLookup.ContainsKey(thumbprint))
            {
                locationLookup[thumbprint].Locations.Add(ToLocationKey(certificateLocation), certificateLocation);
                continue;
            }

            Dictionary<string, CertificateLocation> locations = new(StringComparer.OrdinalIgnoreCase) { { ToLocationKey(certificateLocation), certificateLocation } };
            locationLookup.Add(thumbprint, new CertificateLocationSet(certificateLocation.CertificateId, locations));

        }

        return locationLookup;
    }

    private static string ToLocationKey(CertificateLocation certificateLocation)
    {
        // Folder "LocalMachine" with Store "My" gives "LocalMachine/My". ProcessLocations instead
        // keys on ToUniqueKey.
        return $"{certificateLocation.Folder}/{certificateLocation.Store}";
    }

    private void SaveEnhancedKeyUsages(Certificate newCertificate, ContextManager contextManager)
    {
        // A null or empty list returns here, as does "Count > 0" on null, which is not true.
        if (!(newCertificate.EnhancedKeyUsages?.Count > 0)) return;
        // The check before the lock skips locking when the certificate is missing or already has
        // usages. The check inside the lock repeats it, because another thread may have added
        // usages in between.
        if (!EligibleForEnhancedKeyUsages(newCertificate.Thumbprint, contextManager, out _)) return;

        lock (_certificateScanLock)
        {
            if (!EligibleForEnhancedKeyUsages(newCertificate.Thumbprint, contextManager, out Certificate? existingCertificate)) return;

            // Builds new rows under the stored certificate's id, taking only the usage value from
            // each scanned entry.
            List<CertificateEnhancedKeyUsage> enhancedKeyUsages = newCertificate.EnhancedKeyUsages
                .Select(x => new CertificateEnhancedKeyUsage { CertificateId = existingCertificate!.CertificateId, EnhancedKeyUsageValue = x.EnhancedKeyUsageValue })
                .ToList();

            // The boolean result is only logged at debug level and is never returned.
            if (_certificateRepository.TryAddEnhancedKeyUsages(existingCertificate!, enhancedKeyUsages, contextManager.Context))
            {
                Logger.LogSection(LogSection.BACKEND_API, LogLevel.DEBUG, $"Enhanced Key Usages added for certificate with thumbprint - '{existingCertificate!.Thumbprint}' successfully");
            }
            else
            {
                Logger.LogSection(LogSection.BACKEND_API, LogLevel.DEBUG, $"Unable to add enhanced key usages for certificate with thumbprint - '{existingCertificate!.Thumbprint}'");
            }
        }
    }

    /// <summary>
    /// Eligible means the certificate is stored and has no enhanced key usages yet. The out value
    /// is null when it is not found.
    /// </summary>
    private bool EligibleForEnhancedKeyUsages(string thumbprint, ContextManager contextManager, out Certificate? certificate)
    {
        certificate = _certificateRepository.GetByThumbprintWithEnhancedKeyUsages(thumbprint, contextManager.Context);

        if (certificate is null)
        {
            Logger.LogSection(LogSection.BACKEND_API, LogLevel.WARNING, $"Certificate with thumbprint '{thumbprint}' could not be found while saving enhanced keyusages");
            return false;
        }

        return certificate.EnhancedKeyUsages.Count == 0;
    }

    /// <summary>
    /// Gives each scanned location the saved certificate's id. The map holds thumbprint to
    /// (ToUniqueKey to location id) for the current save call, and its thumbprint keys compare with
    /// case. A location already saved in this call reuses the recorded id and makes no repository
    /// call; any other location is saved and its key recorded.
    /// </summary>
    private void ProcessLocations(Ralvorix.EF.Toolkit.IDbContext dbContext, Certificate certificateIn, Certificate certificateSaved, Dictionary<string, Dictionary<string, long>> newCertLocations)
    {
        foreach (CertificateLocation location in certificateIn.Locations)
        {
            location.CertificateId = certificateSaved.CertificateId;

            if (newCertLocations.ContainsKey(certificateIn.Thumbprint))
            {
                Dictionary<string, long> locations = newCertLocations[certificateIn.Thumbprint];
                string locKey = location.ToUniqueKey();

                if (locations.ContainsKey(locKey))
                {
                    // Copies the id saved earlier in this call onto the scanned location instead
                    // of saving it again.
                    location.CertificateLocationId = locations[locKey];
                    continue;
                }
            }
            else
            {
                newCertLocations.Add(certificateIn.Thumbprint, new Dictionary<string, long>());
            }

            CertificateLocation savedCertLocation = _certificateLocationRepository.AddOrUpdateAndSave(location, dbContext);
            // The entry exists at this point, whether it was found above or added in the else
            // branch.
            Dictionary<string, long> certLocations = newCertLocations[certificateIn.Thumbprint];
            string savedLocKey = savedCertLocation.ToUniqueKey();

            // The key comes from the saved location, which can differ from the scanned one. The
            // check stops Add from throwing on a key that is already recorded.
            if (!certLocations.ContainsKey(savedLocKey))
            {
                certLocations.Add(savedLocKey, savedCertLocation.CertificateLocationId);
            }
        }
    }

    /// <summary>
    /// A struct, so TryGetValue hands back a copy, but the Locations dictionary is a shared
    /// reference that edits reach.
    /// </summary>
    private record struct CertificateLocationSet(long CertificateId, Dictionary<string, CertificateLocation> Locations);
}
