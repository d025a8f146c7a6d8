/*
 * Forwards website-click work to the click repository without adding any logic. Callers fetch the
 * clicks still to be sent, then pass that list back for removal once it has been sent, using the
 * same context.
 */
namespace PrineMex.BL;

using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;

/// <inheritdoc />
public class WebsiteClickManager(
        IWebsiteClickRepository websiteClickRepository)
    : IWebsiteClickManager
{
    /// <summary>
    /// A null repository is rejected when the object is built.
    /// </summary>
    private readonly IWebsiteClickRepository clickRepository = websiteClickRepository
                                                ?? throw new ArgumentNullException(nameof(websiteClickRepository));

    /// <inheritdoc />
    public List<WebsiteClick> GetWebsiteClicksToSend(IDbContext context)
    {
        return this.clickRepository.GetWebsiteClicksToSend(context);
    }

    /// <inheritdoc />
    public void RemoveSentWebsiteClicks(List<WebsiteClick> websiteClicks, IDbContext context)
    {
        this.clickRepository.RemoveSentWebsiteClicks(websiteClicks, context);
    }
}
