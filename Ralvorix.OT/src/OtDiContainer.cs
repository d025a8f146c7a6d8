/*
 * Registers the OT business and data-layer services with a SimpleInjector container, mapping each
 * interface to its implementation; the repositories receive IOtDbContextFactory through their
 * constructors.
 */
using SimpleInjector;
using Ralvorix.OT.BL.Interfaces;
using Ralvorix.OT.DL.Interfaces;

namespace Ralvorix.OT
{
    public static class OtDiContainer
    {
        public static void RegisterTo(Container container)
        {
            // Registered without a lifestyle, these get the container's default, which is
            // Transient unless changed, so each resolution builds a new instance.
            container.Register<IRequestVariableHandler, BL.RequestVariableHandler>();
            container.Register<IOtRequestHandler, BL.OtRequestHandler>();
            container.Register<IOtDbContextFactory, DL.Toolkit.OtDbContextFactory>();
            container.Register<ISensorRepository, DL.SensorRepository>();
            container.Register<IAssetRepository, DL.AssetRepository>();
            container.Register<IScanInfoRepository, DL.ScanInfoRepository>();
            container.Register<IOtFileJsonParser, BL.OtFileJsonParser>();
            container.Register<IOtManager, BL.OtManager>();
        }
    }
}
