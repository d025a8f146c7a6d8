#nullable enable
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Repositories.ChromeOs;

/// <summary>
/// Provides extension methods for querying ChromeOS records with eager loading based on <see cref="FetchType"/>.
/// </summary>
public static class ChromeOsRepositoryExtensions
{
    /// <summary>
    /// Applies eager loading based on the specified fetch type.
    /// </summary>
    /// <param name="query">The base query to modify.</param>
    /// <param name="fetchType">Navigation properties to include.</param>
    /// <returns>An <see cref="IQueryable{T}"/> with the configured includes.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="fetchType"/> is not recognized.</exception>
    public static IQueryable<Domain.ChromeOs.ChromeOs> Include(
        this IQueryable<Domain.ChromeOs.ChromeOs> query,
        FetchType fetchType) =>
        fetchType switch
        {
            FetchType.Simple => query,

            // The Chrome OS manager's lookups load the device alone.
            FetchType.None => query,

            // The asset's domain is a column of the asset; it has no location or attribute navigations.
            FetchType.FullDetails => query.Include(x => x.Asset),

            FetchType.SimpleWithNetworks => query,

            _ => throw new ArgumentOutOfRangeException(nameof(fetchType), fetchType, null)
        };
}
