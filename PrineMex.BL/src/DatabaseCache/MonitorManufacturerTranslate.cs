/*
 * CsvHelper converter that maps a manufacturer text field through the scan configuration's
 * translation while reading a CSV.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using PrineMex.Logging;


namespace PrineMex.BL.DatabaseCache
{
	public sealed class MonitorManufacturerTranslate : DefaultTypeConverter
	{
		readonly IScanConfig _scanConfig;


		public MonitorManufacturerTranslate(IScanConfig scanConfig)
		{
			_scanConfig = scanConfig;
		}

		public override object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
		{
			// If translation throws, the failure is logged and this empty string is returned, so
			// one bad value does not abort the read.
			string value = string.Empty;

			try
			{
				value = _scanConfig.TranslateManufacturer(text);
			}
			catch
			{
				Logger.LogSection(LogSection.Domains, LogLevel.Notice, $"Encountered illegal characters when trying to translate string '{text}' to value", LoggingType.Internal);
			}

			return value;
		}
	}
}
