/*
 * Declares fetching WebsiteClick records and removing a supplied list; the fetched list type
 * matches the removal's parameter.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using System.Collections.Generic;

namespace PrineMex.IBL
{
    public interface IWebsiteClickManager
    {
        List<WebsiteClick> GetWebsiteClicksToSend(IDbContext context);
        void RemoveSentWebsiteClicks(List<WebsiteClick> websiteClicks, IDbContext context);
    }
}
