using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum HostType
    {
        /// <summary>
        /// Unknown is 0, so a default or uninitialised HostType reads as Unknown.
        /// </summary>
        Unknown = 0,
        Physical = 1,
        VmWare = 2,
        Azure = 3,
        Aws = 4,
        Intune = 5,
        // The cloud scanners mark their machines VM; the Azure AD scan marks its devices Workstation and replaces the
        // four kinds an asset may hold before it is inventoried.
        VM = 6,
        Workstation = 7,
        Printer = 8,
        TCPIPDevice = 9,
        NotInventoried = 10,
        TypeNotDetectedYet = 11,
        // The Intune scans' names: the Intune V2 scan marks its devices MsIntune (Intune's number), the
        // others are the kinds a device may hold before; Virtual is VM.
        MsIntune = Intune,
        Virtual = VM,
        NonDefinedAsset = 12,
        Device = 13,
        AzureAd = 14,
        AzureAdStillManaged = 15,
        ActiveDirectory = 16,
        MsGraph = 17,
        // The AirWatch save's names: Standard is a plain (physical) host; HX has the same number in LS HostType.
        Standard = Physical,
        HX = 18,
        // The Workspace ONE save's names: a device it stores is a plain (physical) host (as the AirWatch save's Standard);
        // Other is the unknown kind.
        Windows = Physical,
        Other = Unknown
    }
}
