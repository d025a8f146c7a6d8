/*
 * WebsiteClick repository contract that reads the clicks still to send and removes a given list of
 * clicks once they are sent.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface IWebsiteClickRepository : IRepositoryBase<WebsiteClick>
    {
        List<WebsiteClick> GetWebsiteClicksToSend(IDbContext context);

        void RemoveSentWebsiteClicks(List<WebsiteClick> websiteClicks, IDbContext context);
    }
}
