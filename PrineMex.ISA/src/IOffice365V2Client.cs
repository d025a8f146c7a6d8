/*
 * Contract for an Office 365 scan that works on a Graph scan result passed in and returns nothing.
 * It uses client id, tenant id, certificate thumbprint and environment, and has a prerequisites
 * step.
 */
using PrineMex.Domain.Office365;
using System;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.ISA
{
    public interface IOffice365V2Client
    {
        void ScanOffice365FallbackToV1(Office365ScanResult scanResultGraph, Guid clientId, Guid tenantId, string certificateThumbprint, string scanServer, ExchangeEnvironmentName exchangeEnvironmentName);

        Office365PrerequisitesResult PerformPrerequisites();
    }
}
