/*
 * Kinds of hardware or software component; Unknown is the default value 0.
 */
namespace Ralvorix.OT.Models.Enums
{
    internal enum ComponentType
    {
        Unknown,
        Controller,
        PowerSupply,
        Communications,
        InputModule,
        OutputModule,
        Program,
        ModuleCoupler
    }
}
