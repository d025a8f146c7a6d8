/*
 * Builds and stores Active Directory property rows. GetProperties turns a directory entry's
 * property collection into AdProperty values, one for each non-empty value of each known property
 * type. The remaining methods save or read those rows through the repository, and AddAndSave can
 * also work without a context from the caller.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Constants;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Extension;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.Versioning;

namespace PrineMex.BL.ActiveDirectory;

[SupportedOSPlatform("windows")]
public class AdPropertyManager : IAdPropertyManager
{
    private readonly IAdPropertyRepository _adPropertyRepository;
    private readonly IDbContextFactory _contextFactory;

    public AdPropertyManager(IAdPropertyRepository adPropertyRepository, IDbContextFactory contextFactory)
    {
        _adPropertyRepository = adPropertyRepository ?? throw new ArgumentNullException(nameof(adPropertyRepository));
        _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
    }

    public List<AdProperty> GetProperties(PropertyCollection collection)
    {
        var properties = new List<AdProperty>();

        // Every AdPropertyType value is tried. Its description is used as the attribute name to
        // look up in the collection, and types the entry lacks are skipped.
        foreach (var type in Enum.GetValues(typeof(AdPropertyType)).Cast<AdPropertyType>())
        {
            if (!collection.Contains(type.GetDescription()))
                continue;

            // A multi-valued attribute arrives as object[] and yields one row per element. Any
            // other value is wrapped in a one-element array, so both cases share the same loop.
            foreach (var value in collection[type.GetDescription()].Value.GetType() == typeof(object[])
                         ? (object[])collection[type.GetDescription()].Value
                         : new[] { collection[type.GetDescription()].Value })
            {
                if (string.IsNullOrEmpty(value.ToString()))
                    continue;

                // Values longer than the type's maximum size are cut to that size; with a limit of
                // 5, "abcdefgh" is stored as "abcde".
                var stringValue = value.ToString().Length > type.GetMaxSize()
                    ? value.ToString().Substring(0, type.GetMaxSize())
                    : value;

                properties.Add(new AdProperty { TypeId = (int)type, Value = stringValue.ToString() });
            }
        }

        return properties;
    }

    public void AddAndSave(List<AdProperty> properties, IDbContext context = null)
    {
        // ContextManager is given the factory and the optional context and supplies the context
        // used below. It is disposed when the method returns.
        using var contextManager = new ContextManager(_contextFactory, context);

        _adPropertyRepository.AddRange(properties, contextManager.Context);
        contextManager.Context.SaveChanges();
    }

    public void RemoveAndSave(List<AdProperty> properties, IDbContext context = null)
    {
        _adPropertyRepository.RemoveAndSaveMultiple(properties, context);
    }

    public void UpdateAndSave(AdProperty property, IDbContext context = null)
    {
        _adPropertyRepository.UpdateAndSave(property, context);
    }

    public List<AdProperty> GetAllByAdObjectId(int adObjectId, IDbContext context = null)
    {
        return _adPropertyRepository.GetAllByAdObjectId(adObjectId, context);
    }
}
