/*
 * Declares a partial class carrying EF Core's internal-use attribute, whose only member here is an
 * empty public constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels;

[EntityFrameworkInternal]
public partial class AssetCustomEntityType
{
    /// <summary>
    /// Instantiating does nothing here; there are no fields or setup steps.
    /// </summary>
    public AssetCustomEntityType()
    {
    }
}
