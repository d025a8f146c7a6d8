/*
 * Queries stored Ami images through the shared repository base, either by image id or by having no
 * linked instances. Each method wraps the caller's context in a ContextManager built from the
 * injected factory, then queries the Ami set from that manager's context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.AWS;
using Microsoft.EntityFrameworkCore;


namespace PrineMex.DL.Repositories.AWS
{
    using System.Diagnostics.CodeAnalysis;


    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The context is disposed in the ContextManager")]
    [CLSCompliant(false)]
    public class AmiRepository(IDbContextFactory dbContextFactory) : RepositoryBase<Ami>(dbContextFactory), IAmiRepository
    {

        #region IAmiRepository Members

        public Ami? FindByAmiId(string amiId, IDbContext context)
        {
            using var cm = new ContextManager(DbContextFactory, context);

            // Returns null when no Ami has this image id; with no ordering, any one of several
            // matches may come back.
            return GetDbSet(cm.Context).FirstOrDefault(_ => _.ImageId == amiId);
        }

        public List<Ami> GetAmisThatHaveNoInstances(IDbContext context)
        {
            using var cm = new ContextManager(DbContextFactory, context);

            // Instances is loaded in the same single query, and the filter keeps only images whose
            // Instances collection is empty.
            return GetDbSet(cm.Context)
                   .AsSingleQuery()
                   .Include(nameof(Ami.Instances))
                   .Where(ami => ami.Instances.Count == 0)
                   .ToList();
        }

        #endregion

    }

}
