/*
 * Maps a registry root abbreviation to its RegHive value, with blank or unrecognised text giving
 * HKEY_UNKNOWN.
 */
using PrineMex.Domain.Enums;
using PrineMex.Utilities;

namespace PrineMex.BL.Helper;

public class Regconvertor
{
    #region Public Constructors

    public Regconvertor()
    {
    }
    #endregion Public Constructors

    #region Public Methods

    public static RegHive ConvertRoot(string rootValue)
    {
        if (string.IsNullOrWhiteSpace(rootValue))
        {
            return RegHive.HKEY_UNKNOWN;
        }
        // Letter case in the input is ignored by upper-casing with the invariant culture. Leading
        // or trailing spaces are not trimmed, so such input falls to the default.
        switch (rootValue.ToUpperInvariant())
        {
            case StringTable.HKLM:
                return RegHive.HKEY_LOCAL_MACHINE;
            case StringTable.HKCU:
                return RegHive.HKEY_CURRENT_USER;
            case StringTable.HKU:
                return RegHive.HKEY_USERS;
            case StringTable.HKCR:
                return RegHive.HKEY_CLASSES_ROOT;
            case StringTable.HKCC:
                return RegHive.HKEY_CURRENT_CONFIG;
            default:
                return RegHive.HKEY_UNKNOWN;
        }
    }

    #endregion Public Methods
}
