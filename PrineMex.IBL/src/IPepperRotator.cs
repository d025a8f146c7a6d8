/*
 * Declares RotatePepper, run against an IDbConnection and IDatabase with a service version.
 */
using System.Data;
using PrineMex.Utilities.Data;

namespace PrineMex.IBL
{
    public interface IPepperRotator
    {
        void RotatePepper(IDbConnection conn, IDatabase db, string serviceVersion);
    }
}
