/*
 * Marks an entity by its integer Id, readable but not settable here.
 */
using System.Runtime.InteropServices;
using System.ComponentModel.DataAnnotations;
using PrineMex.Domain.Oid;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public interface IEntity
    {
        int Id { get; }
    }
}
