/*
 * Contract for storing one raw scan file; true means it was saved.
 */
namespace Ralvorix.OT.BL.Interfaces
{
    internal interface IOtManager
    {
        bool ProcessOtFile(byte[] otFile);
    }
}
