/*
 * Declares an empty partial class whose parameterless constructor sets no state.
 */
namespace PrineMex.DL.CompiledModels{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute()]
    public partial class AssetEntityType
    {
        public AssetEntityType()
        {
        }
    }
}
