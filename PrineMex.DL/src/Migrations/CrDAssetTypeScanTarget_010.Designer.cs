using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace PrineMex.DL.Migrations;

// The id is the one ApplicationDbContextCodeMigrationsHistoryScripts.AddVersion0 records.
[DbContext(typeof(DatabaseContext))]
[Migration("20260217010929_CrDAssetTypeScanTarget_010")]
public partial class CrDAssetTypeScanTarget_010
{
}
