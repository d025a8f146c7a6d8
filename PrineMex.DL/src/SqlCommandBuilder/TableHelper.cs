/*
 * Reads table, key and column metadata for T from the Entity Framework model of the context held
 * by a ContextManager. The entity type is looked up on first use and cached in the instance, so
 * later calls reuse it even if a different context manager is passed. The key methods assume a
 * single-column primary key and throw otherwise. Query builders use these results to name tables,
 * parameters and the WHERE column.
 */
namespace PrineMex.DL.SqlCommandBuilder;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Ralvorix.EF.Toolkit;

public class TableHelper<T> : ITableHelper<T>
    where T : class
{
    /// <summary>
    /// Filled by whichever public method runs first and never refreshed, so one helper instance is
    /// tied to the model it first saw.
    /// </summary>
    private IEntityType? _cachedEntityType = null;
    public TableHelper() { }

    public string GetTableName(ContextManager contextManager)
    {
        _cachedEntityType ??= GetEntityType(contextManager);
        // Schema-qualified and quoted, as EF writes it: a table outside the default schema (custom.SoftwareUni) is found.
        var schema = _cachedEntityType.GetSchema();
        var table = "[" + _cachedEntityType.GetTableName()!.Replace("]", "]]") + "]";
        return schema == null ? table : "[" + schema.Replace("]", "]]") + "]." + table;
    }

    public string GetPrimaryKeyColumn(ContextManager contextManager)
    {
        _cachedEntityType ??= GetEntityType(contextManager);
        var primaryKey = _cachedEntityType.FindPrimaryKey()
                         ?? throw new InvalidOperationException("No primary key defined for " + typeof(T).Name);

        var storeObject = StoreObjectIdentifier.Table(_cachedEntityType.GetTableName()!, _cachedEntityType.GetSchema());

        // Single throws for a composite key, so only one-column keys are supported; the column
        // name is resolved against the mapped table so per-table column overrides apply.
        return primaryKey.Properties.Single().GetColumnName(storeObject);
    }

    public string GetPrimaryKeyProperty(ContextManager contextManager)
    {
        _cachedEntityType ??= GetEntityType(contextManager);
        var primaryKey = _cachedEntityType.FindPrimaryKey()
                         ?? throw new InvalidOperationException("No primary key defined for " + typeof(T).Name);
        return primaryKey.Properties.Single().Name;
    }

    public IEnumerable<object?> GetPrimaryKeyValues(IEnumerable<T> entities, ContextManager contextManager)
    {
        // Returns the CLR property name of the key, not its column name, because the name is used
        // to read the value from the object.
        var pkProperty = GetPrimaryKeyProperty(contextManager);

        var param = Expression.Parameter(typeof(T), "x");
        var property = Expression.PropertyOrField(param, pkProperty);
        // The Convert boxes value-type keys so an int Id comes back as object; the compiled
        // delegate runs lazily, once per entity, as the result is enumerated.
        var lambda = Expression.Lambda<Func<T, object?>>(Expression.Convert(property, typeof(object)), param);

        return entities.Select(lambda.Compile());
    }

    public IEnumerable<ColumnMapping> GetPropertyMaps(ContextManager contextManager)
    {
        _cachedEntityType ??= GetEntityType(contextManager);

        var objectId = StoreObjectIdentifier.Table(_cachedEntityType.GetTableName()!, _cachedEntityType.GetSchema());

        // Shadow properties are skipped because they have no CLR member to read a value from.
        return _cachedEntityType.GetProperties()
            .Where(p => !p.IsShadowProperty())
            .Select(p =>
            {
                var propertyInfo = p.ClrType;
                var underlyingType = Nullable.GetUnderlyingType(propertyInfo) ?? propertyInfo;
                // For an int? property this yields "Int32", the name of the underlying type.
                var typeName = GetTypeName(underlyingType);

                var isEnum =
                    p.ClrType.IsEnum ||
                    (Nullable.GetUnderlyingType(p.ClrType)?.IsEnum ?? false);

                return new ColumnMapping(
                    p.Name,
                    typeName,
                    isEnum,
                    p.GetColumnName(objectId) ?? p.GetColumnName(),
                    p.ValueGenerated == ValueGenerated.OnAdd && p.GetValueGeneratorFactory() == null && p.IsPrimaryKey()
                );
            });
    }

    private static IEntityType GetEntityType(ContextManager contextManager)
    {
        // The cast requires the managed context to be an EF Core DbContext; any other
        // implementation throws InvalidCastException here.
        var entityType = ((DbContext)contextManager.Context).Model.FindEntityType(typeof(T));
        if (entityType == null)
            throw new InvalidOperationException($"Entity type {typeof(T).Name} not found in DbContext.");
        return entityType;
    }

    private static string GetTypeName(Type type)
    {
        var underlyingType = Nullable.GetUnderlyingType(type) ?? type;
        return underlyingType.Name;
    }
}
