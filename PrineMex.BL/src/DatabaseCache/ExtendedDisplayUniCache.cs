/*
 * Loads the extended display list from an encrypted file under the application base directory. It
 * reads the file as UTF-8, decrypts the whole content, parses it as CSV into ExtendedDisplayUni
 * records, and then drops records that have neither a model id nor a model name. A missing file,
 * or an exception while reading or parsing, yields an empty list and a logged warning, because
 * unis is only assigned once ToList completes.
 */
using CsvHelper;
using CsvHelper.Configuration;
using PrineMex.Domain.ExtendedDisplay;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Encryption;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace PrineMex.BL.DatabaseCache
{
    public sealed class ExtendedDisplayUniCache
    {
        private readonly DataEncryption _dataEncryption;
        private readonly IScanConfig _scanConfig;

        public ExtendedDisplayUniCache(IScanConfig scanConfig)
        {
            _dataEncryption = new DataEncryption();
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public List<ExtendedDisplayUni> GetExtendedDisplayUnis()
        {
            var unis = new List<ExtendedDisplayUni>();
            try
            {
                var isReading = true;
                var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileConstants.EXTENDED_DISPLAY_FOLDER, FileConstants.EXTENDED_DISPLAY_FILENAME);
                if (!File.Exists(filePath))
                {
                    Logger.LogSection(LogSection.ExtendedDisplay, LogLevel.Warning, $"{filePath} not found.", LoggingType.OnlyPublishedException);
                    return unis;
                }
                var content = File.ReadAllText(filePath, Encoding.UTF8);
                using var reader = new StringReader(_dataEncryption.Decrypt(content));
                // The fixed en-US culture keeps number and date parsing independent of the
                // machine's locale; blank lines are skipped.
                var config = new CsvConfiguration(new CultureInfo("en-US"))
                {
                    Delimiter = "£ª¥",
                    IgnoreBlankLines = true,
                    ReadingExceptionOccurred = _ => false,
                    ShouldSkipRecord = _ =>
                    {
                        if (_.Row.FieldCount != 28)
                        {
                            isReading = true;
                        }

                        // Always returns false, so no record is skipped here, whatever its field
                        // count.
                        return false;
                    }
                };
                using var csv = new CsvReader(reader, config);
                // The converters and the class map must be registered before GetRecords, which
                // reads lazily and is materialized here by ToList.
                csv.Context.TypeConverterCache.AddConverter<bool>(new BoolConverter());
                csv.Context.TypeConverterCache.AddConverter<int>(new IntConverter());
                csv.Context.RegisterClassMap(new ExtendedDisplayUniMap(_scanConfig));
                unis = csv.GetRecords<ExtendedDisplayUni>().ToList();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.ExtendedDisplay, LogLevel.Warning, e, "Loading ExtendedDisplayUnis from csv", LoggingType.OnlyPublishedException);
                return unis;
            }            

            // A record is kept when it has a ModelId or a Model that is not blank; an empty Model
            // string counts as blank.
            unis.RemoveAll(extendedDisplayUni => extendedDisplayUni.ModelId is null && extendedDisplayUni.Model.IsNullOrWhiteSpace());
            return unis;
        }
    }
}
