using PrineMex.Domain.Enums;

namespace PrineMex.BL;

public class LogHelper
{
    /// <summary>
    /// The codes listed here must match the cases in GetLogAction: 1641 and 20413 map to Cleared
    /// and 22052 to Created.
    /// </summary>
    public bool HandleSourceDestinationId(int eventId)
    {
        switch (eventId)
        {
            case 1641:
            case 20413:
            case 22052:
                return true;
        }

        return false;
    }

    /// <summary>
    /// 1641 (Asset Cleared)
    /// </summary>
    public bool ClearScannedId(int eventId)
    {
        if (eventId == 1641) return true;

        return false;
    }

    public LogAction GetLogAction(int eventId)
    {
        switch (eventId)
        {
            case 605:
                //Asset edited
                return LogAction.Edited;
            case 610:
                //Credential edited
                return LogAction.Edited;
            case 13002:
                //Asset custom field
                return LogAction.Edited;
            case 22052:
                //Scan completed
                return LogAction.Create;
            case 20413:
                //Scan cleared
                return LogAction.Cleared;
            case 1641:
                //Asset cleared
                return LogAction.Cleared;
            case 1159:
                //Asset changed type
                return LogAction.ChangeType;
        }

        // Any code not listed, including 0 and negative values, falls back to Create.
        return LogAction.Create;
    }
}
