/*
 * Contract for turning JSON scan text into a validated OtScan, or null.
 */
namespace Ralvorix.OT.BL.Interfaces
{
    using Ralvorix.OT.Models;

    internal interface IOtFileJsonParser
    {
        OtScan ParseOtFile(string otFile);
    }
}
