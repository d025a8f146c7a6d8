/*
 * Contract for scanning a Configuration Manager site with a credential list, rescanning one
 * resource by site code and id, and checking a single credential. Items to skip in a full scan are
 * optional.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Sccm;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA
{
    public interface ISccmServiceAgent
    {
        CredentialCheckOutcome IsValidCredential(string targetName,
            SystemCredential credential);

        SccmScanResult RescanAsset(string target, string siteCode, long resourceId,
            List<SystemCredential> credentials);

        SccmScanResult Scan(string target, List<SystemCredential> credentials,
            List<SccmScanItem> scanItemsToSkip = null);
    }
}
