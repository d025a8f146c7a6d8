using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.DbConfiguration;
using Ralvorix.EF.Toolkit.Extensions;
using Ralvorix.OT.DL.Interfaces;
using Ralvorix.OT.Models;
using PrineMex.Utilities;
using RefactorThis.GraphDiff;

namespace Ralvorix.OT.DL
{
    [DbConfigurationType(typeof(EfCodeConfiguration))]
    internal class OtDatabaseContext : DbContextBase<OtDatabaseContext>, IOtDbContext
    {
        /// <summary>
        /// Caller attributes record where the context was created, so the connection counter can
        /// trace leaked connections.
        /// </summary>
        public OtDatabaseContext(
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = ""
        ) : base("ralvorix", new NullDatabaseInitializer<OtDatabaseContext>(), Log)
        {
            // The configured string overrides the one resolved from the name passed to the base
            // class.
            if (DbConfig.ConnectionString != null)
            {
                Database.Connection.ConnectionString = DbConfig.ConnectionString;
            }

            IDbConnection dbConnection = Database.Connection;
            ConnectionCounter.RegisterConnection(dbConnection, true, sourceLineNumber, memberName, sourceFilePath);

            // Proxies and lazy loading are off, so navigation properties are only filled by
            // explicit Include or graph updates.
            Configuration.AutoDetectChangesEnabled = true;
            Configuration.LazyLoadingEnabled = false;
            Configuration.ValidateOnSaveEnabled = false;
            Configuration.ProxyCreationEnabled = false;

            // Query batching is a process-wide static setting; once any context turns it off, it
            // stays off for all contexts.
            if (!DbConfig.IsSqlServer)
            {
                Z.EntityFramework.Plus.QueryIncludeOptimizedManager.AllowQueryBatch = false;
            }
        }

        /// <summary>
        /// Wraps a connection the caller already holds; this constructor does not register it with
        /// the connection counter.
        /// </summary>
        public OtDatabaseContext(IDbConnection existingConnection) : base((System.Data.Common.DbConnection) existingConnection, Log)
        {
            Configuration.AutoDetectChangesEnabled = true;
            Configuration.LazyLoadingEnabled = false;
            Configuration.ValidateOnSaveEnabled = false;
            Configuration.ProxyCreationEnabled = false;

            if (!DbConfig.IsSqlServer)
            {
                Z.EntityFramework.Plus.QueryIncludeOptimizedManager.AllowQueryBatch = false;
            }
        }

        private static void Log(string message)
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Clears the initializer so Entity Framework never creates or migrates the schema.
            Database.SetInitializer<OtDatabaseContext>(null);

            base.OnModelCreating(modelBuilder);

            // Table names match the singular class names, such as Asset.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            // Picks up every entity configuration class in this assembly; a new mapping needs no
            // registration here.
            modelBuilder.Configurations.AddFromAssembly(GetType().Assembly);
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

        DbEntityEntry<TEntity> IOtDbContext.Entry<TEntity>(TEntity entity)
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
