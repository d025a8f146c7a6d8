/*
 * Configures how CsvHelper maps ExtendedDisplayUni records: members are auto-mapped, then some are
 * ignored, some get header names fetched from StringLookup, refresh rate gets a decimal converter,
 * and manufacturer and model get converters built from the supplied scan configuration.
 */
using CsvHelper.Configuration;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain.ExtendedDisplay;
using System.Globalization;

internal sealed class ExtendedDisplayUniMap : ClassMap<ExtendedDisplayUni>
{
	public ExtendedDisplayUniMap(IScanConfig scanConfig)
	{
		// Auto-mapping must run first, since each later Map call passes true to adjust the member
		// map created here instead of adding a second one.
		base.AutoMap(CultureInfo.InvariantCulture);
		Map(display => display.Id, true).Ignore();
		Map(display => display.CreationDate, true).Ignore();
		Map(display => display.CurrentInA, true).Name(StringLookup.bfa(1317070116));
		Map(display => display.NrOfDVI, true).Name(StringLookup.bfa(1317070100));
		Map(display => display.NrOfVGA, true).Name(StringLookup.bfa(1317070110));
		Map(display => display.DiagonalInCm, true).Name(StringLookup.bfa(1317070080));
		Map(display => display.HeightInCm, true).Name(StringLookup.bfa(1317070333));
		Map(display => display.RefreshRate, true).TypeConverter<DecimalConverter>();
		Map(display => display.Manufacturer, true).Name(StringLookup.bfa(1317070316)).TypeConverter(new MonitorManufacturerTranslate(scanConfig));
		Map(display => display.Model, true).Name(StringLookup.bfa(1317070278)).TypeConverter(new DisplayModelTranslate(scanConfig));
	}
}
