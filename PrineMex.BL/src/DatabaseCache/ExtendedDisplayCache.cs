/*
 * Decrypts an embedded resource holding semicolon-delimited CSV text and parses it into
 * ExtendedDisplay records. Parsing uses en-US culture and a custom boolean converter. Column
 * mapping comes from ExtendedDisplayMap, which receives the injected scan configuration. The
 * resource is decrypted and parsed again on every call; no results are kept between calls.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using PrineMex.Domain;
using PrineMex.Utilities.Encryption;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public sealed class ExtendedDisplayCache
    {
        readonly IScanConfig scanConfig;

        public ExtendedDisplayCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig != null ? scanConfig : throw new ArgumentNullException(nameof(scanConfig));
        }

        public List<ExtendedDisplay> GetExtendedDisplays()
        {
            var records = new List<ExtendedDisplay>();

            // The decrypted string is the whole CSV document, so it is read in memory through a
            // StringReader rather than from a file.
            var extendedDisplays = new DataEncryption().Decrypt(Properties.Resources.ExtendedDisplays);

            using (var reader = new StringReader(extendedDisplays))
            {
                using (var csv = new CsvReader(reader))
                {
                    csv.Configuration.Delimiter = ";";
                    csv.Configuration.IgnoreBlankLines = true;
                    csv.Configuration.ReadingExceptionOccurred = args => { return true; };
                    // Skips any row in which every field is null or empty, such as a line of bare
                    // delimiters like ";;;".
                    csv.Configuration.ShouldSkipRecord = row =>
                    {
                        for (int i = 0; i < row.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(row[i]))
                            {
                                return false;
                            }
                        }
                        return true;
                    };
                    // Fixing the culture keeps number and date parsing the same whatever the
                    // machine's regional settings are.
                    csv.Configuration.CultureInfo = new CultureInfo("en-US");
                    csv.Configuration.TypeConverterCache.AddConverter<bool>(new BooleanConverter());
                    csv.Configuration.RegisterClassMap(new ExtendedDisplayMap(scanConfig));
                    // GetRecords is lazy, so ToList must run here, while the reader and CsvReader
                    // are still open inside the using blocks.
                    records = csv.GetRecords<ExtendedDisplay>().ToList();
                }
            }

            return records;
        }
    }
}
