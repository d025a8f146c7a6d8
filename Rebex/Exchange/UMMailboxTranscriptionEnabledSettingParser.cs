/*
 * Converts a transcription setting token into UMMailboxTranscriptionEnabledSetting, and accepts
 * only the exact spellings Disabled, Enabled and Unknown.
 */
namespace Rebex.Exchange;

using System;

internal class UMMailboxTranscriptionEnabledSettingParser
{
    public static UMMailboxTranscriptionEnabledSetting Parse(string value)
    {
        switch (value)
        {
            case "Disabled":
                return UMMailboxTranscriptionEnabledSetting.Disabled;
            case "Enabled":
                return UMMailboxTranscriptionEnabledSetting.Enabled;
            // "Unknown" is itself a parsed token, so other unrecognized text does not map to it
            // and throws below instead.
            case "Unknown":
                return UMMailboxTranscriptionEnabledSetting.Unknown;
            default:
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'UMMailboxTranscriptionEnabledSetting'.", value));
        }
    }
}
