/*
 * Reads and deletes driver data for PrinterDriverUni entities on top of RepositoryBase. Each
 * method wraps the supplied context in a ContextManager built from the factory and disposes it on
 * return, so results are loaded before then. Two raw SQL statements cover a parameterized key
 * lookup and a bounded delete of old PrinterDriver rows.
 */
using PrineMex.Domain.DriverScanning;
using System;
using System.Linq;
using System.Data;
using PrineMex.IDL.DriverScanning;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Microsoft.EntityFrameworkCore;
using PrineMex.DL.Repositories.Base;

namespace PrineMex.DL.Repositories.DriverScanning;

[CLSCompliant(false)]
public class PrinterDriverUniRepository(IDbContextFactory dbContextFactory) : RepositoryBase<PrinterDriverUni>(dbContextFactory), IPrinterDriverUniRepository
{
    public Dictionary<string, int> GetAllAsNameAndId(IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        
        // If GetAll yields null the result is null. Names equal apart from case collapse to one
        // key holding the first Id met, so rows "Laser"→4 and "LASER"→9 give { "Laser": 4 }.
        return GetAll(ctx.Context)?
            .ToLookup(x => x.Name, x => x.Id, StringComparer.InvariantCultureIgnoreCase) // Lookup table will combine any possible duplicates
            .ToDictionary(x => x.Key, x => x.First(), StringComparer.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Extends the default behaviour by checking if the printerdriveruni already exists
    /// </summary>
    public int GetUniqueKey(IDB db, IDbContext dbContext, PrinterDriverUni printerDriverUni)
    {
        using var context = new ContextManager(DbContextFactory, dbContext);
        

        string supportedPlatform = null;
        // Blank or whitespace platforms use IS NULL because comparing with = NULL never matches in
        // SQL; the @SupportedPlatform parameter is still passed but then unused.
        if (string.IsNullOrWhiteSpace(printerDriverUni.SupportedPlatform))
            supportedPlatform = "IS NULL";
        else
            supportedPlatform = "= @SupportedPlatform";

        // Only one of the two fixed fragments is interpolated, and every value goes through
        // parameters. NOLOCK lets the check see uncommitted rows.
        string query =
            $"SELECT id FROM PrinterDriverUni WITH (NOLOCK) WHERE name = @Name AND Manufacturer = @Manufacturer AND Provider = @Provider AND SupportedPlatform {supportedPlatform}";

        // When the context is not an EF DbContext, a null connection is handed to db.GetUniqueKey.
        return db.GetUniqueKey((context.Context as DbContext)?.Database?.GetDbConnection(), query, "PrinterDriverUni",
        [
            db.NewDBParameter("@Name", printerDriverUni.Name),
            db.NewDBParameter("@Manufacturer", printerDriverUni.Manufacturer),
            db.NewDBParameter("@Provider", printerDriverUni.Provider),
            db.NewDBParameter("@SupportedPlatform", printerDriverUni.SupportedPlatform)
        ]);
    }

    public IEnumerable<PrinterDriverUni> GetAllUnusedPrinterDriverUnis(IDbContext dbContext)
    {
        using var context = new ContextManager(DbContextFactory, dbContext);
        

        // The filter runs in the database and the result is loaded before the context is
        // released.
        return GetDbSet(context.Context)
            .AsSingleQuery()
            .Include(x => x.PrinterDrivers)
            .Where(x => !x.PrinterDrivers.Any())
            .ToList();
    }

    public int RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
    {
        using var tx = new ContextManager(DbContextFactory, dbContext);
        
        int deleteBatchSize = PrineMex.Utilities.ConfigurationReader.GetIntSetting("printerdriverbackupTaskDeleteBatchSize", 10000);
        // With numberOfDays 30, rows stamped earlier than 30 days before the current UTC time
        // qualify.
        DateTime dateLimit = DateTime.UtcNow.AddDays(-numberOfDays);


        // The null filter matters: a single null in a NOT IN list makes the test unknown for every
        // row, and nothing would be deleted. TOP caps each call at the batch size, and the
        // affected row count is returned.
        var sql = @"
            DELETE TOP(@batchSize) FROM PrinterDriver
            WHERE id IN (SELECT id FROM PrinterDriver WITH (NOLOCK) WHERE Timestamp < @dateLimit)
            AND id NOT IN (SELECT PrinterDriverID FROM PrinterAsset WHERE PrinterDriverID is not null);";

        var parameters = new object[]
        {
            new Microsoft.Data.SqlClient.SqlParameter("@dateLimit", dateLimit),
            new Microsoft.Data.SqlClient.SqlParameter("@batchSize", deleteBatchSize)
        };

        var rows = tx.Context.Database.ExecuteSqlRaw(sql, parameters);
        
        return rows;
    }
}
