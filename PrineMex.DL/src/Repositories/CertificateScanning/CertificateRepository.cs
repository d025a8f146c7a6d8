/*
 * Loads certificates by thumbprint together with their enhanced key usages, and attaches new
 * usages to a certificate. When saving fails, TryAddEnhancedKeyUsages undoes the change on the
 * context and the certificate. It returns false for duplicate key errors and rethrows any other
 * failure.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.CertificateScanning;
using PrineMex.IDL.CertificateScanning;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.CertificateScanning;

public class CertificateRepository : RepositoryBase<Certificate>, ICertificateRepository
{
    public CertificateRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Returns null when no certificate has the thumbprint.
    /// </summary>
    public Certificate GetByThumbprintWithEnhancedKeyUsages(string thumbprint, IDbContext context)
    {
        using var ctxManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(ctxManager.Context)
            .Include(c => c.EnhancedKeyUsages)
            .FirstOrDefault(c => c.Thumbprint == thumbprint);
    }

    public bool TryAddEnhancedKeyUsages(Certificate certificate, IEnumerable<CertificateEnhancedKeyUsage> usages, IDbContext context)
    {
        using var ctxManager = new ContextManager(DbContextFactory, context);
        var dbContext = (DbContext)ctxManager.Context;
        // Copied to a list so the rollback removes exactly the instances that were added.
        var newUsages = usages.ToList();

        foreach (var eku in newUsages)
        {
            certificate.EnhancedKeyUsages.Add(eku);
        }

        try
        {
            Update(certificate, ctxManager.Context);
            ctxManager.Context.SaveChanges();
            return true;
        }
        catch (DbUpdateException ex)
        {
            foreach (var eku in newUsages)
            {
                dbContext.Entry(eku).State = EntityState.Detached;
                certificate.EnhancedKeyUsages.Remove(eku);
            }

            // Resetting the certificate to Unchanged keeps a later SaveChanges on a shared context
            // from retrying the failed update.
            dbContext.Entry(certificate).State = EntityState.Unchanged;

            if (IsUniqueConstraintViolation(ex))
            {
                return false;
            }

            throw;
        }
    }

    private static bool IsUniqueConstraintViolation(DbUpdateException exception)
    {
        for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
        {
            if (inner is SqlException sql)
            {
                // SQL Server errors 2601 and 2627 are duplicate key errors on a unique index or
                // constraint. Only the first SqlException in the chain is checked.
                return sql.Errors.Cast<SqlError>().Any(e => e.Number is 2601 or 2627);
            }
        }

        return false;
    }
}
