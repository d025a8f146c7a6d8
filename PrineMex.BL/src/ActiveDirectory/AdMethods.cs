/*
 * Concludes an LDAP scan by logging a missing domain and setting the caller's error text. Any
 * failure is logged under a log section chosen from the scanning error type.
 */
using PrineMex.Domain;
using Ralvorix.Scanning;
using PrineMex.Domain.Enums;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;

namespace PrineMex.BL.ActiveDirectory
{
    public static class AdMethods
    {
        public static void LdapScanConclusion(PrineMex.Utilities.BaseClasses.Domain lsDomain, List<ICredential> userList, ScanningErrorType scanningErrorType, IScanConfig scanConfig, ref string error)
        {
            try
            {
                if (lsDomain == null)
                    LogError(scanningErrorType, GlobalStrings.Scanning_Query_NoContexts, null);

                // error is passed by ref. In the empty-list branch, a message already in it is
                // kept, and only an empty value is replaced by the no-results text.
                if (!userList.IsNullOrEmpty())
                    error = GlobalStrings.Scanning_Query_NoContextsFound;
                else if (string.IsNullOrEmpty(error))
                    error = GlobalStrings.Scanning_Query_QueryReturnedNoResults;
            }
            catch (Exception exception)
            {
                // The label defaults to Active Directory and changes only for the group policy and
                // additional-field error types, matching the section choice in LogError.
                var text = GlobalStrings.ActiveDirectory;

                if (scanningErrorType == ScanningErrorType.GroupPolicyPolicies)
                {
                    text = GlobalStrings.GroupPolicy;
                }
                else if (scanningErrorType == ScanningErrorType.AdditionalFields)
                {
                    text = GlobalStrings.AdditionalFields;
                }

                LogError(scanningErrorType, GlobalStrings.FailedToRegisterTheże + text + "_ScanningErrorTypes" + ":ć", exception);
            }
        }

        private static void LogError(ScanningErrorType scanningErrorType, string message, Exception exception)
        {
            // GroupPolicyPolicies logs to the group policy section, AdditionalFields logs to the
            // additional fields section, and every other type logs to the Active Directory
            // section.
            var section = LogSection.ActiveDirectory;

            if (scanningErrorType == ScanningErrorType.GroupPolicyPolicies)
            {
                section = LogSection.GroupPolicy;
            }
            else if (scanningErrorType == ScanningErrorType.AdditionalFields)
            {
                section = LogSection.AdditionalFields;
            }
            
            Logger.LogSection(section, LogLevel.Error, exception, message);
        }
    }
}
