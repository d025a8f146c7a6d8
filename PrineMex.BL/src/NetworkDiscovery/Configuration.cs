/*
 * Registers the network-discovery business services and the IoMT repositories with the
 * dependency-injection container, so that consumers such as the IT scan pipeline can receive them
 * through their constructors. Every registration is transient, so each resolution builds a new
 * instance and the container shares no state between the services it resolves.
 */
using PrineMex.BL.NetworkDiscovery.IoMT;
using PrineMex.BL.NetworkDiscovery.IT;
using PrineMex.BL.NetworkDiscovery.OT;
using PrineMex.DL.Repositories.IoMT;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.IBL.NetworkDiscovery.IoMT;
using PrineMex.IBL.NetworkDiscovery.IT;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IDL.IoMT;
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.BL.NetworkDiscovery;

public static class Configuration
{
    /// <summary>
    /// Extension method meant to be called once at startup on the application's service collection.
    /// Registering the same interface a second time adds another descriptor, and resolving a single
    /// service then picks the last one.
    /// </summary>
    public static IServiceCollection ConfigureNetworkDiscovery(this IServiceCollection services)
    {
        services.AddTransient<ILinkManager, LinkManager>();
        services.AddTransient<IScanDataManager, ScanDataManager>();
        services.AddTransient<IDeduplicationManager, DeduplicationManager>();
        services.AddTransient<IDataMapper, DataMapper>();

        // IT AGENTS specific services
        services.AddTransient<IScanDataManagerIT, ScanDataManagerIT>();

        // OT AGENTS specific services
        services.AddTransient<IScanDataManagerOT, ScanDataManagerOT>();
        services.AddTransient<IEncryptionManagerOT, EncryptionManagerOT>();
        services.AddTransient<IDeduplicationManagerOT, DeduplicationManagerOT>();

        // IoMT (Internet of Medical Things) specific services
        services.AddTransient<IScanDataManagerIoMT, ScanDataManagerIoMT>();

        // IoMT (Internet of Medical Things) Repository services
        services.AddTransient<IIomtDeviceRepository, IomtDeviceRepository>();
        services.AddTransient<IIomtDeviceExtendedInfoRepository, IomtDeviceExtendedInfoRepository>();
        services.AddTransient<IIomtCatalogBrandRepository, IomtCatalogBrandRepository>();
        services.AddTransient<IIomtCatalogModelRepository, IomtCatalogModelRepository>();
        services.AddTransient<IIomtCatalogOsRepository, IomtCatalogOsRepository>();
        services.AddTransient<IIomtScannedByRepository, IomtScannedByRepository>();
        services.AddTransient<IIomtScannedByPassiveProtocolRepository, IomtScannedByPassiveProtocolRepository>();

        // IoMT (Internet of Medical Things) Technology Handler services
        services.AddTransient<IIomtRecognitionHandler, IomtRecognitionHandler>();

        // Returns the same collection so that further registration calls can be chained.
        return services;
    }
}
