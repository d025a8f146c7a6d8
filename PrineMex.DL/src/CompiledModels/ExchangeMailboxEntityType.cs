/*
 * Declares an empty partial class marked as EF Core internal, with unused-variable and
 * obsolete-member warnings suppressed.
 */
#pragma warning disable 219, 612, 618
#nullable enable

namespace PrineMex.DL.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public partial class ExchangeMailboxEntityType
    {
        public ExchangeMailboxEntityType()
        {
        }
    }
}
