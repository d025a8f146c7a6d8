using PrineMex.Logging;

namespace Ralvorix.TestTools.App.Scanning
{
    /// <summary>What the scanners need before the first scan: the product's logging.</summary>
    public static class ScanningInitializer
    {
        public static void Initialize()
        {
            Logger.Initialize();
        }
    }
}
