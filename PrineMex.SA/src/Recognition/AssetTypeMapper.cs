/*
 * Maps a free-form asset type name to the AssetTypes enum. It tries enum names first, then a
 * static case-insensitive recognition table, and falls back to Other when neither matches.
 */
using PrineMex.ISA.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.SA.Recognition;

public class AssetTypeMapper : IAssetTypeMapper
{
    //This mapping can be copied from iBL.REC
    public static Dictionary<string, AssetTypes> AssetTypeMappingForRecognition = new(StringComparer.InvariantCultureIgnoreCase)
    {
        { "Automation", AssetTypes.PLC },
        { "Building_Automation", AssetTypes.HVACSystem },
        { "Conference_Unit", AssetTypes.TelephonePhoneSet },
        { "Data_Ball", AssetTypes.Beamer },
        { "Desktop", AssetTypes.Desktop },
        { "dvr", AssetTypes.DVR },
        { "Embedded_Computer_System", AssetTypes.HVACThermostat },
        { "Entertainment_Ctrl", AssetTypes.MediaSharingDevice },
        { "HA_processor", AssetTypes.HomeAutomation },
        { "Industrial_PC", AssetTypes.HVACThermostat },
        { "LED_Display", AssetTypes.DigitalBillboard },
    };

    public AssetTypeMapper()
    {

    }

    /// <summary>
    /// Returns AssetTypes.Other for blank or unknown names; an enum name, with any
    /// "Ralvorix.Data.AssetTypes." prefix removed, is tried before the recognition table, both
    /// ignoring case.
    /// </summary>
    public AssetTypes MapStringToAssetType(string assetTypeAsString)
    {
        if (!string.IsNullOrWhiteSpace(assetTypeAsString))
        {
            // Replace removes the namespace prefix wherever it occurs in the text, not only at the
            // start.
            assetTypeAsString = assetTypeAsString.Trim().Replace("Ralvorix.Data.AssetTypes.", string.Empty);

            // Enum.TryParse also accepts numeric strings, so "3" succeeds with that underlying
            // value even if no member defines it.
            if (Enum.TryParse(assetTypeAsString, true, out AssetTypes assetType))
            {
                return assetType;
            }
            else if (AssetTypeMappingForRecognition.ContainsKey(assetTypeAsString))
            {
                return AssetTypeMappingForRecognition[assetTypeAsString];
            }
            else
            {
                // An unmatched non-blank name is logged at error level on every call before Other
                // is returned.
                Logger.LogSection(LogSection._302_007_RECOGNITION, LogLevel.ERRORS, $"Asset type: {assetTypeAsString} is currently not mapped. Please contact the recognition expert about this item.");
            }
        }

        return AssetTypes.Other;
    }
}
