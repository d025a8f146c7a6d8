/*
 * Drops software rows lacking a CatalogSoftwareId, for the Software, LinuxSoftware and
 * MacApplication entities only.
 */
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Syncer.Entities.FilterStrategy;

public class SoftwareFilterStrategy : IFilterStrategy
{
    private readonly IEnumerable<string> _softwareNames = new List<string>()
    {
        "Software",
        "LinuxSoftware",
        "MacApplication"
    };

    public Query ApplyFilter(Query currentQuery, object idFilter = default) =>
        currentQuery.WhereNotNull("CatalogSoftwareId");

    public string CountQuery => string.Empty;

    public string Filter => string.Empty;

    /// <summary>
    /// Both conditions must hold: asset recognition must be enabled, and the entity name must match
    /// one listed name ignoring case. With recognition off, even "Software" is left unfiltered.
    /// </summary>
    public bool ShouldApply(FilterConfiguration filterConfiguration) => 
        (filterConfiguration.EnableAssetRecognition && _softwareNames.Any(s => String.Equals(filterConfiguration.EntityName, s, StringComparison.InvariantCultureIgnoreCase)));
}
