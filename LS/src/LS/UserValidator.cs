using System;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Security.Principal;
using LS.Enums;
using Microsoft.Win32;

namespace LS
{
    /// <summary>
    /// Checks a login against the local machine or a domain and reports a CredentialStatus instead
    /// of throwing.
    /// </summary>
    public static class UserValidator
    {

        public static CredentialStatus ValidateCredentials(string login, string password, ref string fullusername)
        {
            // Trim runs before the try, so a null login throws NullReferenceException to the
            // caller instead of returning a status.
            fullusername = login.Trim();
            CredentialStatus res;

            // Registry.GetValue returns null when the LSA key itself is absent, and ToString on
            // that throws into the catch below, giving CannotValidateUnknown. A missing value
            // alone falls back to "0".
            try
            {
                // With the LSA forceguest value at 1, every network login maps to Guest, so these
                // credentials cannot be checked.
                var forceguest = Registry.GetValue("HKEY_LOCAL_MACHINE\\System\\CurrentControlSet\\control\\LSA", "forceguest", "0").ToString();
                if (forceguest == "1")
                {
                    res = CredentialStatus.CannotValidateGuestMode;
                }
                else
                {
                    var count = login.Count(x => x == '\\');
                    // More than one backslash, as in "a\b\c", cannot be split into domain and
                    // user.
                    if (count > 1)
                    {
                        res = CredentialStatus.CannotValidate;
                    }
                    else
                    {
                        var originalUserDomain = string.Empty;
                        var username = string.Empty;

                        if (login.Contains("\\"))
                        {
                            // With exactly one backslash Split yields two parts: "CORP\bob" gives
                            // domain "CORP" and user "bob", while "\bob" gives an empty domain
                            // that is resolved below.
                            var parts = login.Split('\\');
                            originalUserDomain = parts[0];
                            username = parts[1];

                            // An empty prefix means the machine's own context. It becomes the
                            // NetBIOS domain when the machine is in a domain that reports a
                            // non-empty name, otherwise "." for the local store. On a CORP member
                            // "\bob" becomes CORP with user bob.
                            if (string.IsNullOrWhiteSpace(originalUserDomain))
                            {
                                if (NetUtil.IsInDomain())
                                {
                                    var domain = NetUtil.GetMachineNetBiosDomain();
                                    if (string.IsNullOrEmpty(domain))
                                    {
                                        originalUserDomain = ".";
                                    }
                                    else
                                    {
                                        originalUserDomain = domain;
                                    }
                                }
                                else
                                {
                                    originalUserDomain = ".";
                                }
                            }

                            // "." selects the local account store. Any other prefix is treated as
                            // a domain name.
                            res = originalUserDomain == "."
                                ? ValidateLocalUser(username, password, ref fullusername)
                                : ValidateDomainUser(login, username, password, originalUserDomain, ref fullusername);
                        }
                        else
                        {
                            if (NetUtil.IsInDomain())
                            {
                                var userDomain = NetUtil.GetMachineNetBiosDomain();
                                // With no prefix on a domain member, the domain is tried first.
                                // Only a definite accept or reject from it is final.
                                var domainRes = ValidateDomainUser(login, login, password, userDomain, ref fullusername);
                                // Other domain results fall through to the local store:
                                // CannotValidateUnknown for an unknown account name, and
                                // CannotValidateDomainSAN or CannotValidateDomainUPN for a failed
                                // or missing lookup.
                                if (domainRes == CredentialStatus.LoginOK || domainRes == CredentialStatus.LoginFailure)
                                {
                                    res = domainRes;
                                }
                                else
                                {
                                    // ValidateLocalUser sets fullusername to ".\login", and any
                                    // exception it throws reaches the outer catch.
                                    var localRes = ValidateLocalUser(login, password, ref fullusername);

                                    // When the local check also fails, the name shown falls back
                                    // to the domain form, since the domain was the first guess.
                                    if (localRes == CredentialStatus.CannotValidateLocal)
                                    {
                                        fullusername = userDomain + "\\" + login;
                                    }

                                    res = localRes;
                                }
                            }
                            else if (!login.Contains("@"))
                            {
                                // Outside a domain a plain name is checked locally. A name
                                // containing "@" can only be a domain principal name, so the else
                                // branch returns CannotValidateLocalOrDomain without checking.
                                fullusername = ".\\" + login;
                                res = ValidateLocalUser(login, password, ref fullusername);
                            }
                            else
                            {
                                fullusername = login;
                                res = CredentialStatus.CannotValidateLocalOrDomain;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Catches exceptions from the registry, NetUtil and the local PrincipalContext.
                // ValidateDomainUser catches its own.
                res = CredentialStatus.CannotValidateUnknown;
            }
            return res;
        }

        private static CredentialStatus ValidateLocalUser(string username, string password, ref string fullusername)
        {
            fullusername = ".\\" + username;
            using (var ctx = new PrincipalContext(ContextType.Machine))
            {
                if (ctx.ValidateCredentials(username, password))
                {
                    return CredentialStatus.LoginOK;
                }
                
                // A wrong password and an unknown local account both give CannotValidateLocal.
                return CredentialStatus.CannotValidateLocal;
            }
        }

        /// <summary>
        /// login picks the lookup kind: SAM account name without "@", user principal name with it.
        /// username is the identity searched and userdomain names the context. LoginOK or
        /// LoginFailure comes back only for an account that was found, and exceptions become status
        /// values.
        /// </summary>
        private static CredentialStatus ValidateDomainUser(string login, string username, string password, string userdomain, ref string fullusername)
        {
            CredentialStatus res;
            if (!login.Contains("@"))
            {
                // Any failure in this block, such as an unreachable domain, gives
                // CannotValidateDomainSAN, which ValidateCredentials treats as a reason to try the
                // local store for a name without a prefix.
                try
                {
                    fullusername = userdomain + "\\" + username;
                    using (var domainCtx = new PrincipalContext(ContextType.Domain, userdomain))
                    {
                        bool exists;
                        // Looking the account up first separates an unknown user from a bad
                        // password.
                        using (var up = UserPrincipal.FindByIdentity(domainCtx, IdentityType.SamAccountName, username))
                        {
                            exists = (up != null);
                        }

                        // An unknown SAM account yields CannotValidateUnknown rather than
                        // LoginFailure. For example, "bob" missing from CORP but present on the
                        // machine still gets a local check.
                        res = exists 
                            ? (domainCtx.ValidateCredentials(username, password) ? CredentialStatus.LoginOK : CredentialStatus.LoginFailure) 
                            : CredentialStatus.CannotValidateUnknown;
                    }
                }
                catch
                {
                    res = CredentialStatus.CannotValidateDomainSAN;
                }
            }
            else
            {
                fullusername = login;
                try
                {
                    // In the UPN branch the full "user@domain" is both the lookup identity and the
                    // name returned.
                    fullusername = username;
                    using (var domainCtx = new PrincipalContext(ContextType.Domain, userdomain))
                    {
                        bool exists;
                        using (var up = UserPrincipal.FindByIdentity(domainCtx, IdentityType.UserPrincipalName, username))
                        {
                            exists = (up != null);
                        }

                        // A missing UPN account and an exception both give
                        // CannotValidateDomainUPN, so the caller cannot tell them apart.
                        res = exists 
                            ? (domainCtx.ValidateCredentials(username, password) ? CredentialStatus.LoginOK : CredentialStatus.LoginFailure) 
                            : CredentialStatus.CannotValidateDomainUPN;
                    }
                }
                catch
                {
                    res = CredentialStatus.CannotValidateDomainUPN;
                }
            }
            return res;
        }
    }
}
