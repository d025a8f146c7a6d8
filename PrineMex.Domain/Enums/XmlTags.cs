/*
 * Names XML tags numbered implicitly from 0 in declaration order, BriviVelVersion 0 to
 * SerialNumber 24; inserting a member renumbers every later one, so any value kept as a number
 * would shift.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum XmlTags
    {
        BriviVelVersion,
        EXEVersion,
        DalteLorVersion,

        AssetType,
        ComputerUnique,
        Computer,
        Domain,
        Userdomain,
        Username,
        LastknownIP,

        OScode,
        SP,
        Date,
        Description,
        PartofDomain,
        Bias,
        Uptime,
        Fallback,
        AssetId,
        OSVersion,
        OSBuildnumber,
        MacAddress,
        Model,
        Manufacturer,
        SerialNumber,
    }
}
