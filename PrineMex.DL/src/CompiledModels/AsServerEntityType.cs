using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public partial class AsServerEntityType
    {
    }
}
