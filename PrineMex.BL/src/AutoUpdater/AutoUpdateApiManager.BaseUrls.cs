using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.BL.AutoUpdater;

/// <summary>
/// The part of the update service's client that holds its addresses.
/// The update service is the vendor's: each base address is the appSettings key of its field's name
/// (AutoUpdateApi.baseUrl, .baseUrlSt, .baseUrlTest and the V2 ones); unset, the calls fail and are logged.
/// </summary>
public partial class AutoUpdateApiManager
{
    private static readonly string baseUrl = Setting(nameof(baseUrl));
    private static readonly string baseUrlSt = Setting(nameof(baseUrlSt));
    private static readonly string baseUrlTest = Setting(nameof(baseUrlTest));
    private static readonly string baseUrlV2 = Setting(nameof(baseUrlV2));
    private static readonly string baseUrlV2St = Setting(nameof(baseUrlV2St));
    private static readonly string baseUrlV2Test = Setting(nameof(baseUrlV2Test));

    private static LogSection LogSection => LogSection.AutoUpdater;

    private static string Setting(string field) => SettingsHelper.AppSettings.GetSetting("AutoUpdateApi." + field, string.Empty);
}
