/*
 * Builds the EF Core runtime metadata for the ComputerSystem entity. Create registers the entity's
 * CLR type with the model and adds three integer properties, each bound to both a public property
 * and a private backing field. It then makes CSID the primary key. CreateAnnotations adds the
 * relational mapping to the entity type that Create returns, placing it in table
 * dbo.ComputerSystem with no function, SQL query or view mapping.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class ComputerSystemEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount and keyCount state the three properties and one key added below, so
            // they should track any change to that list.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.ComputerSystem",
                typeof(global::PrineMex.Domain.ComputerSystem),
                    baseEntityType,
                    propertyCount: 3,
                    keyCount: 1);

            // CSID gets its value from the database on insert. With sentinel 0, a CSID of 0 counts
            // as not yet set, and afterSaveBehavior Throw rejects any change to it once saved.
            var cSID = runtimeEntityType.AddProperty(
                "CSID",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ComputerSystem).GetProperty("CSID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ComputerSystem).GetField("_cSID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps CSID to a SQL Server IDENTITY column.
            cSID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // DCName is a required int with no value generation, and 0 as its unset sentinel.
            var dCName = runtimeEntityType.AddProperty(
                "DCName",
                typeof(int),
                propertyInfo: typeof(global::PrineMex.Domain.ComputerSystem).GetProperty("DCName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ComputerSystem).GetField("_dCName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            dCName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // WCID is nullable, so null rather than 0 is its unset value, and the column accepts
            // NULL.
            var wCID = runtimeEntityType.AddProperty(
                "WCID",
                typeof(int?),
                propertyInfo: typeof(global::PrineMex.Domain.ComputerSystem).GetProperty("WCID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::PrineMex.Domain.ComputerSystem).GetField("_wCID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            wCID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key holds CSID alone.
            var key = runtimeEntityType.AddKey(
                new[] { cSID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name below, this maps the entity to dbo.ComputerSystem,
            // while the null function, query and view annotations leave it a plain table mapping.
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ComputerSystem");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With HiLo off, CSID keys come from the identity column rather than a sequence.
            runtimeEntityType.AddAnnotation("UseHiLo", false);
        }
    }
}
