/*
 * Declares a partial class marked for EF Core internal use, with an empty public constructor.
 */
namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public partial class IntuneDeviceEntityType
    {
        public IntuneDeviceEntityType()
        {
        }
    }
}
