using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Keyboard;
using PrineMex.IDL.Keyboard;
using System;
using System.Collections.Generic;
using System.Linq;
using IDbContext = Ralvorix.EF.Toolkit.IDbContext;
using IDbContextFactory = Ralvorix.EF.Toolkit.IDbContextFactory;


namespace PrineMex.DL.Repositories.Keyboard
{
    [CLSCompliant(false)]
    public class KeyboardRepository(IDbContextFactory dbContextFactory)
        : RepositoryBase<Domain.Keyboard.Keyboard>(dbContextFactory), IKeyboardRepository
    {
        /// <summary>
        /// Returns each layout used by a keyboard but absent from existingLayouts, once; an empty
        /// input yields every distinct layout.
        /// </summary>
        public List<string> GetMissingLayouts(IDbContext context, IEnumerable<string> existingLayouts)
        {
            // The filter, projection and distinct are composed into one query before ToList runs
            // it.
            return GetDbSet(context)
                .Where(x => !existingLayouts.Contains(x.Layout))  // Filter where the layout is not in the existing layouts
                .Select(x => x.Layout)  // Select the layout from the filtered records
                .Distinct()  // Get the distinct layout values
                .ToList();  // Convert the result to a list
        }
    }
}
