/*
 * Contract for getting a warranty scanner for a given manufacturer.
 */
using Ralvorix.WarrantyScanning;

namespace PrineMex.Interfaces
{
    public interface IWarrantyScannerFactory
    {
        IWarrantyScanner GetWarrantyScanner(WarrantyManufacturer manufacturer);
    }
}
