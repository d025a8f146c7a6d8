/*
 * Database context contract for this module: the shared IDbContext plus EF Core's Entry access and
 * GraphDiff-style UpdateGraph, which merges a detached entity graph into the context. The two
 * UpdateGraph overloads differ only in whether a mapping can be given.
 */
namespace Ralvorix.OT.DL.Interfaces
{
    using System;
    using System.Linq.Expressions;
    using RefactorThis.GraphDiff;
    using Ralvorix.EF.Toolkit;
    using Ralvorix.OT.Models;
    using Microsoft.EntityFrameworkCore.ChangeTracking;

    internal interface IOtDbContext : IDbContext
    {
        EntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
        TEntity UpdateGraph<TEntity>(TEntity entity, bool allowDelete) where TEntity : class, new();
        TEntity UpdateGraph<TEntity>(TEntity entity, Expression<Func<IUpdateConfiguration<TEntity>, object>> mapping = null, bool allowDelete = true) where TEntity : class, new();
    }
}
