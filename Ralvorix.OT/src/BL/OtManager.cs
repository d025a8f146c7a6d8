/*
 * Takes a raw uploaded scan, decodes it as UTF-8 and hands the text to the JSON parser. If a valid
 * OtScan comes back, it is stored in two steps: first the sensor, then the assets linked to the
 * stored sensor. ProcessOtFile returns false for a null buffer, a parse failure or any exception
 * during saving, so callers only ever see a boolean. All dependencies are injected, and each save
 * step opens its own database context from the factory and disposes it when done.
 */
namespace Ralvorix.OT.BL
{
    using Ralvorix.OT.BL.Interfaces;
    using Ralvorix.OT.DL.Interfaces;
    using Ralvorix.OT.Models;
    using PrineMex.Logging;
    using PrineMex.Utilities.Exceptions;
    using System;
    using System.Text;

    internal partial class OtManager : IOtManager
    {
        private readonly ISensorRepository _sensorRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IScanInfoRepository _scanInfoRepository;
        private readonly IOtFileJsonParser _otFileJsonParser;
        private readonly IOtDbContextFactory _otDbContextFactory;

        /// <summary>
        /// Every dependency is mandatory; a null one fails here with ArgumentNullException rather
        /// than later, in the middle of a save.
        /// </summary>
        public OtManager(ISensorRepository sensorRepository, IAssetRepository assetRepository, IScanInfoRepository scanInfoRepository,
                                IOtFileJsonParser otFileJsonParser, IOtDbContextFactory otDbContextFactory)
        {
            _sensorRepository = sensorRepository ?? throw new ArgumentNullException(nameof(sensorRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _scanInfoRepository = scanInfoRepository ?? throw new ArgumentNullException(nameof(scanInfoRepository));
            _otFileJsonParser = otFileJsonParser ?? throw new ArgumentNullException(nameof(otFileJsonParser));
            _otDbContextFactory = otDbContextFactory ?? throw new ArgumentNullException(nameof(otDbContextFactory));
        }

        public bool ProcessOtFile(byte[] otFile)
        {
            if (otFile == null)
            {
                return false;
            }

            // Bytes that are not valid UTF-8 are replaced rather than rejected, so a corrupt
            // upload reaches the parser as odd text and fails there.
            var otFileContent = Encoding.UTF8.GetString(otFile);
            var scanInfo = _otFileJsonParser.ParseOtFile(otFileContent);

            if (scanInfo == null)
            {
                return false;
            }

            return Save(scanInfo);
        }

        /// <summary>
        /// Order matters: SaveAssets receives the sensor returned from the database, which carries
        /// its stored Id. Exceptions are swallowed here and turned into false; SaveSensor has
        /// already logged the detail.
        /// </summary>
        private bool Save(OtScan scanResult)
        {
            Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "Save triggered.", LoggingType.Info);

            try
            {
                var sensor = SaveSensor(scanResult.Sensor);
                return SaveAssets(sensor, scanResult.Assets);
            }
            catch
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Error, "Save was not successful.", LoggingType.Info);
                return false;
            }
        }

        /// <summary>
        /// Upserts the sensor by MAC. If a row with the same MAC exists, its Id is copied onto the
        /// incoming object, so the graph update changes that row instead of inserting a new one.
        /// </summary>
        internal Sensor SaveSensor(Sensor sensor)
        {
            Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Debug, "Trying to save Sensor.", LoggingType.Info);

            try
            {
                using (var context = _otDbContextFactory.Create())
                {
                    var dbSensor = _sensorRepository.GetByMac(sensor.Mac, context);
                    if (dbSensor != null)
                    {
                        sensor.Id = dbSensor.Id;
                    }

                    // LastChanged is set in UTC on every save, whether the row is new or already
                    // existed.
                    sensor.LastChanged = DateTime.UtcNow;
                    // The entity returned by UpdateGraph is what callers get; the context it came
                    // from is disposed as soon as the using block ends.
                    dbSensor = _sensorRepository.UpdateGraph(context, sensor, mapping: null, allowDelete: true);

                    return dbSensor;
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ProcessingRequest, LogLevel.Error, $"Error happened in SaveSensor: { ex.GetInnermostExceptionMessage()}.", LoggingType.Info);
                // The exception is rethrown with its stack trace intact, so Save sees the failure
                // and skips saving the assets.
                throw;
            }
        }
    }
}
