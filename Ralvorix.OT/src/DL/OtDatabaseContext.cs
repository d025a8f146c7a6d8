using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Ralvorix.EF.Toolkit;
using Ralvorix.OT.DL.Interfaces;
using Ralvorix.OT.Models;
using PrineMex.Utilities;
using RefactorThis.GraphDiff;

namespace Ralvorix.OT.DL
{
    internal class OtDatabaseContext : DbContext, IOtDbContext
    {
        /// <summary>
        /// Caller attributes record where the context was created, so the connection counter can
        /// trace leaked connections.
        /// </summary>
        public OtDatabaseContext(
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = ""
        ) : base(Options(new SqlConnection(DbConfig.ConnectionString), true))
        {
            IDbConnection dbConnection = Database.GetDbConnection();
            ConnectionCounter.RegisterConnection(dbConnection, true, sourceLineNumber, memberName, sourceFilePath);

            // Lazy loading is off, so navigation properties are only filled by explicit Include
            // or graph updates.
            ChangeTracker.AutoDetectChangesEnabled = true;
            ChangeTracker.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// Wraps a connection the caller already holds; this constructor does not register it with
        /// the connection counter.
        /// </summary>
        public OtDatabaseContext(IDbConnection existingConnection) : base(Options((DbConnection) existingConnection, false))
        {
            ChangeTracker.AutoDetectChangesEnabled = true;
            ChangeTracker.LazyLoadingEnabled = false;
        }

        private static DbContextOptions<OtDatabaseContext> Options(DbConnection connection, bool contextOwnsConnection)
        {
            return new DbContextOptionsBuilder<OtDatabaseContext>().UseSqlServer(connection, contextOwnsConnection).LogTo(Log).Options;
        }

        private static void Log(string message)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // EF Core never creates or migrates the schema here (Database/Ralvorix.sql holds it).
            base.OnModelCreating(modelBuilder);

            // Table names match the singular class names, such as Asset (the entities reached from
            // Sensor have no mapping of their own).

            // Picks up every entity configuration class in this assembly; a new mapping needs no
            // registration here.
            modelBuilder.ApplyConfigurationsFromAssembly(GetType().Assembly);
        }

        /// <summary>
        /// allowDelete decides whether child rows missing from the incoming graph are removed.
        /// </summary>
        public TEntity UpdateGraph<TEntity>(TEntity entity, bool allowDelete) where TEntity : class, new()
        {
            return RefactorThis.GraphDiff.DbContextExtensions.UpdateGraph(this, entity, allowDelete);
        }

        /// <summary>
        /// With no mapping only the root entity is merged; children need an explicit mapping.
        /// </summary>
        public TEntity UpdateGraph<TEntity>(TEntity entity, Expression<Func<IUpdateConfiguration<TEntity>, object>> mapping = null, bool allowDelete = true) where TEntity : class, new()
        {
            return RefactorThis.GraphDiff.DbContextExtensions.UpdateGraph(this, entity, mapping, allowDelete);
        }

        EntityEntry<TEntity> IOtDbContext.Entry<TEntity>(TEntity entity)
        {
            return base.Entry(entity);
        }
    }

    internal static class DbConfig
    {
        /// <summary>
        /// Throws on first use if the ralvorix connection string is absent from the config file.
        /// </summary>
        static DbConfig()
        {
            ConnectionString = ConfigurationManager.ConnectionStrings["ralvorix"].ConnectionString;
        }

        public static bool IsSqlServer { get; set; } = true;
        public static string ConnectionString { get; }
    }
}
