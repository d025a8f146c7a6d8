/*
 * Declares a call that maps a System.DirectoryServices PropertyCollection to an AdProperty list,
 * plus add, update and lookup calls whose database context is optional and defaults to null.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using System.Collections.Generic;
using System.DirectoryServices;

namespace PrineMex.IBL.ActiveDirectory
{
    public interface IAdPropertyManager
    {
        List<AdProperty> GetProperties(PropertyCollection collection);

        /// <summary>
        /// Adds take a whole list, while the update takes a single AdProperty.
        /// </summary>
        void AddAndSave(List<AdProperty> properties, IDbContext context = null);
        void UpdateAndSave(AdProperty property, IDbContext context = null);

        List<AdProperty> GetAllByAdObjectId(int adObjectId, IDbContext context = null);
    }
}
