/*
 * Repository for InvalidWarrantySerial rows that adds nothing to RepositoryBase; its constructor
 * only passes the context factory to the base.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Warranty;
using PrineMex.IDL.Warranty;
using Ralvorix.EF.Toolkit;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;

namespace PrineMex.DL.Repositories.Warranty
{
    public class InvalidWarrantySerialRepository : RepositoryBase<InvalidWarrantySerial>, IInvalidWarrantySerialRepository
    {
        public InvalidWarrantySerialRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
