/*
 * Declares an awaitable ActiveScan task alongside Interrupt and Continue methods.
 */
using System.Threading.Tasks;

namespace PrineMex.IBL
{
    public interface IActiveScanning
    {
        void Interrupt();

        void Continue();

        Task ActiveScan();
    }
}
