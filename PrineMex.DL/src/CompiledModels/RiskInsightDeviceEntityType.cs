#pragma warning disable 219, 162
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Numerics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Timers;
using System.Transactions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using PrineMex.DL;
using PrineMex.Domain.Interfaces;
using PrineMex.Domain.Recognition;
using PrineMex.Utilities;

namespace PrineMex.DL.CompiledModels
{
    [EntityFrameworkInternal]
    public class RiskInsightDeviceEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts reserve capacity up front and match what this class adds: four
            // properties, one foreign key, one unnamed index and one key.
            var runtimeEntityType = model.AddEntityType(
                "PrineMex.Domain.Recognition.RiskInsightDevice",
                typeof(RiskInsightDevice),
                baseEntityType,
                propertyCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Key is generated on add: a value equal to the sentinel 0 counts as unset, so a new
            // device with Key 0 gets its value from the store, and PropertySaveBehavior.Throw
            // makes any change to Key after saving throw.
            var key = runtimeEntityType.AddProperty(
                "Key",
                typeof(int),
                propertyInfo: typeof(RiskInsightDevice).GetProperty("Key", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RiskInsightDevice).GetField("<Key>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // SQL Server produces Key through an IDENTITY column.
            key.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // RiskInsightGuid is an ordinary int that the application supplies; the None strategy
            // below stops SQL Server from generating it.
            var riskInsightGuid = runtimeEntityType.AddProperty(
                "RiskInsightGuid",
                typeof(int),
                propertyInfo: typeof(RiskInsightDevice).GetProperty("RiskInsightGuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RiskInsightDevice).GetField("<RiskInsightGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            riskInsightGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is default(DateTime), so an InsertedAt left at its default value counts
            // as not yet set.
            var insertedAt = runtimeEntityType.AddProperty(
                "InsertedAt",
                typeof(DateTime),
                propertyInfo: typeof(RiskInsightDevice).GetProperty("InsertedAt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RiskInsightDevice).GetField("<InsertedAt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            insertedAt.AddAnnotation("ValueGenerationBeforeSave", "OnInsert");
            insertedAt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RecognitionRiskInsightGuid carries the foreign key value that CreateForeignKey1 ties
            // to RiskInsight.RiskInsightGuid.
            var recognitionRiskInsightGuid = runtimeEntityType.AddProperty(
                "RecognitionRiskInsightGuid",
                typeof(int),
                propertyInfo: typeof(RiskInsightDevice).GetProperty("RecognitionRiskInsightGuid", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RiskInsightDevice).GetField("<RecognitionRiskInsightGuid>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            recognitionRiskInsightGuid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key is the single Key column.
            var key0 = runtimeEntityType.AddKey(
                new[] { key });
            runtimeEntityType.SetPrimaryKey(key0);

            // This index over the foreign key column supports finding all devices of one
            // RiskInsight; it is not unique, so many devices can share one value.
            var index = runtimeEntityType.AddIndex(
                new[] { recognitionRiskInsightGuid });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal key is found by RiskInsightGuid rather than the principal's primary
            // key; cascade delete removes a RiskInsight's devices with it, and required means each
            // device must reference an existing RiskInsight.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RecognitionRiskInsightGuid")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RiskInsightGuid")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent false places this navigation on the principal, exposing the devices as
            // RiskInsight.RiskInsightDevices, a List filled through its backing field.
            var riskInsightDevices = principalEntityType.AddNavigation("RiskInsightDevices",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<RiskInsightDevice>),
                propertyInfo: typeof(RiskInsight).GetProperty("RiskInsightDevices", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RiskInsight).GetField("<RiskInsightDevices>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // With a null query filter and no table function or insert stored procedure, queries
            // and inserts go straight to the mapped table; system versioning is switched off.
            runtimeEntityType.AddAnnotation("QueryFilter", null);
            runtimeEntityType.AddAnnotation("QueryFilter:QueryFilterSemanticHash", "a03ac3c5185f00a68bdbcecbc1fa6457");
            runtimeEntityType.AddAnnotation("ReplacedProperties", null);
            runtimeEntityType.AddAnnotation("Relational:DefaultMappings:DynamicDataOnly", "0");
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:InsertStoredProcedure", null);
            runtimeEntityType.AddAnnotation("Relational:Sql:SystemVersioned", false);
        }
    }
}
