/*
 * Extends the NtlogMessage repository base with a lookup of a message by its hash string.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface INtlogMessageRepository : IRepositoryBase<NtlogMessage>
    {
        NtlogMessage GetMessageByHash(string hash, IDbContext context);
    }
}
