using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL;

/// <summary>
/// The service's EF Core context. Its model is built from the IEntityTypeConfiguration classes in
/// Mappings.
/// </summary>
public class DatabaseContext : DbContext, IDbContext
{
    /// <summary>
    /// A model to use instead of building one from the Mappings. None is built into this assembly,
    /// so it stays null unless the host sets one.
    /// </summary>
    public static IModel CompiledModel { get; set; }

    /// <summary>
    /// Registers with the connection counter each connection EF opens by itself (pooled contexts),
    /// as the constructors do for the connections they create.
    /// </summary>
    public static readonly IInterceptor SharedInterceptor = new ConnectionCountingInterceptor();

    /// <summary>
    /// Opens its own connection to DB.Instance's database; the caller attributes record where the
    /// context was created, so the connection counter can trace leaked connections.
    /// </summary>
    public DatabaseContext(
        [CallerLineNumber] int sourceLineNumber = 0,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "")
        : base(CreateOptions(CreateConnection(sourceLineNumber, memberName, sourceFilePath), true))
    {
    }

    /// <summary>
    /// Works on a connection the caller holds; the context neither registers nor disposes it.
    /// </summary>
    public DatabaseContext(IDbConnection existingConnection)
        : base(CreateOptions((DbConnection)existingConnection, false))
    {
    }

    /// <summary>
    /// Used by the context pool of DbContextFactory.
    /// </summary>
    public DatabaseContext(DbContextOptions<DatabaseContext> options) : base(options)
    {
    }

    public static void SetSqlServerOptions(SqlServerDbContextOptionsBuilder options)
    {
        // Queries that need one joined statement say AsSingleQuery().
        options.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery);
        // The table the migrations history scripts write to.
        options.MigrationsHistoryTable("__MigrationsHistory", "app");
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        modelBuilder.ApplyConfigurationsFromAssembly(typeof(DatabaseContext).Assembly);
    }

    private static DbConnection CreateConnection(int sourceLineNumber, string memberName, string sourceFilePath)
    {
        var connection = new SqlConnection(DB.EnrichConnectionString(DB.Instance.ConnectionString));
        ConnectionCounter.RegisterConnection(connection, true, sourceLineNumber, memberName, sourceFilePath);
        return connection;
    }

    private static DbContextOptions<DatabaseContext> CreateOptions(DbConnection connection, bool contextOwnsConnection)
    {
        var options = new DbContextOptionsBuilder<DatabaseContext>();
        options.UseSqlServer(connection, contextOwnsConnection, SetSqlServerOptions);
        if (CompiledModel != null)
            options.UseModel(CompiledModel);
        options.AddInterceptors(SharedInterceptor);
        return options.Options;
    }

    private sealed class ConnectionCountingInterceptor : DbConnectionInterceptor
    {
        public override DbConnection ConnectionCreated(ConnectionCreatedEventData eventData, DbConnection result)
        {
            ConnectionCounter.RegisterConnection(result, true, 0, nameof(DatabaseContext), string.Empty);
            return result;
        }
    }
}
