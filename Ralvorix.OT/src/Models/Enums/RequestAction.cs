/*
 * Request actions; NoAction and InvalidAction mark a missing or unrecognised action field.
 */
namespace Ralvorix.OT.Models.Enums
{
    internal enum RequestAction
    {
        NoAction,
        InvalidAction,
        Hello,
        ScanData
    }
}
