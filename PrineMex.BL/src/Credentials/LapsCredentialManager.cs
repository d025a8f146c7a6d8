/*
 * Gets local administrator credentials for one computer through the LAPS client and keeps a record
 * of each password it finds. GetLocalAdminCredentials takes the computer name from the asset's
 * unique name. FetchLocalAdminCredentials then loads the unexpired stored results for that
 * computer and domain, and asks the client once for each LAPS credential. A password that matches
 * no stored result is encrypted and added as a new row. If the client returns nothing, the newest
 * stored password that can still be decrypted is used instead. CleanupExpired deletes old rows
 * separately, using a caller-supplied context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.SA.Laps;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Credentials
{
    [CLSCompliant(false)]
    public class LapsCredentialManager : ILapsCredentialManager
    {
        private readonly ILapsResultRepository lapsResultRepository;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;
        private readonly ILapsClient lapsClient;
        public LapsCredentialManager(ILapsResultRepository lapsResultRepository, IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService, ILapsClient lapsClient)
        {
            this.lapsResultRepository = lapsResultRepository ?? throw new ArgumentNullException(nameof(lapsResultRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.lapsClient = lapsClient ?? throw new ArgumentNullException(nameof(lapsClient));
        }

        /// <summary>
        /// Writes at Info level to the Laps log section, which every progress message in this class
        /// uses.
        /// </summary>
        private static void LogLapsMessage(string message)
        {
            Logger.LogSection(LogSection.Laps, LogLevel.Info, message);
        }

        /// <summary>
        /// Returns an empty list when no computer name can be parsed, and never throws for a bad
        /// unique name. The domain is passed through as given and is not read from assetUnique.
        /// </summary>
        public IReadOnlyCollection<ICredential> GetLocalAdminCredentials(IReadOnlyCollection<ICredential> lapsCredentials,
            PasswordEncoder passwordEncoder, string assetUnique, string domain)
        {
            LogLapsMessage("LAPS credentials found, will try and fetch admin passwords");
            string computerName = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(assetUnique))
                {
                    // Example: "CORP\pc01" splits into ["CORP", "pc01"], so the computer name is
                    // "PC01". "CORP\pc01\x" also gives "PC01", because only the second segment is
                    // read.
                    var parts = assetUnique.Split('\\');
                    if (parts.Length > 1)
                    {
                        computerName = parts[1].ToUpperInvariant();
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogSection(LogSection.Laps, LogLevel.Warning, exc);
            }

            // Reached when assetUnique is blank, has no backslash, or its second segment is empty,
            // as in "CORP\".
            if (string.IsNullOrEmpty(computerName))
            {
                LogLapsMessage("Invalid computerName in uniqueName - unable to fetch LAPS credentials");
                return new List<ICredential>(0);
            }

            return FetchLocalAdminCredentials(lapsCredentials, passwordEncoder, computerName, domain);
        }

        /// <summary>
        /// Errors are logged, not thrown. If an exception occurs partway through, the credentials
        /// gathered so far are still returned.
        /// </summary>
        private IReadOnlyCollection<ICredential> FetchLocalAdminCredentials(IReadOnlyCollection<ICredential> lapsCredentials,
            PasswordEncoder passwordEncoder, string computerName, string domain)
        {
            LogLapsMessage("Computer: " + domain + "\\" + computerName);
            List<ICredential> credentials = new List<ICredential>();

            try
            {
                using (var contextManager = new ContextManager(dbContextFactory))
                {
                    // Read once, so every stored result is compared with the same instant.
                    var dateTimeNow = dateTimeService.GetUtcDateTime();

                    // Keeps only rows for this exact computer and domain that have not yet
                    // expired. The computer name is uppercase here because of the caller.
                    var filter = (Expression<Func<LapsResult, bool>>)(x =>
                        x.ComputerName == computerName && x.Domain == domain && x.ExpirationUtc > dateTimeNow);

                    var lapsResults = lapsResultRepository.FindBy(filter, contextManager.Context);

                    // Every LAPS credential is tried, even after one succeeds. The result can
                    // therefore hold one entry per successful credential.
                    foreach (var lapsCredential in lapsCredentials)
                    {
                        LogLapsMessage($"Trying LAPS credential {lapsCredential} on {lapsCredential.LapsServer}");

                        // The third tuple element is discarded; only the success flag and the
                        // returned credential are used.
                        var (success, credLocalAdmin, _) = lapsClient.GetLocalAdminCredentials(
                            lapsCredential.LapsServer,
                            lapsCredential.LapsGpo,
                            lapsCredential.Username,
                            lapsCredential.Password,
                            computerName);

                        if (success)
                        {
                            LogLapsMessage("Found local admin password");

                            // A stored row matches only if the current encoder can decrypt it and
                            // the decrypted text equals the fetched password exactly.
                            var matchingLapsResult = lapsResults.FirstOrDefault(x =>
                                DecryptLocalAdminCredentials(passwordEncoder, x, credLocalAdmin.Password));

                            var encodedPassword = passwordEncoder.EncodePassword(credLocalAdmin.Password,
                                out var keyHash);

                            // A fetched password that is already stored and unexpired adds no row;
                            // it is still returned below.
                            if (matchingLapsResult == null)
                            {
                                LogLapsMessage("New password found, saving ...");

                                var lapsResult = new LapsResult
                                {
                                    CredentialId = lapsCredential.Id,
                                    CredentialDisplayName = lapsCredential.DisplayName,
                                    ComputerName = computerName,
                                    Domain = domain,
                                    UserName = credLocalAdmin.UserName,
                                    Password = encodedPassword,
                                    KeyHash = keyHash,
                                    ExpirationUtc = credLocalAdmin.ExpirationUtc,
                                    LastChangedUtc = dateTimeService.GetUtcDateTime()
                                };

                                lapsResultRepository.Add(lapsResult, contextManager.Context);
                                // Called with the just-added row in the same context, before
                                // SaveChanges.
                                lapsResultRepository.SetAllButLastFoundToExpired(lapsResult, contextManager.Context);
                            }

                            // The live password is returned whether it was new or already stored.
                            credentials.Add(CreateCredential(lapsCredential.Id, lapsCredential.DisplayName,
                                credLocalAdmin.UserName,
                                credLocalAdmin.Password));
                        }
                    }

                    // The stored passwords are used only when no live fetch succeeded and at least
                    // one unexpired stored row exists.
                    if (credentials.Count == 0 && lapsResults.Count > 0)
                    {
                        LogLapsMessage("New laps credentials retrieval not possible, will try and reuse previously found laps password");

                        TryLocalAdminCredentials(passwordEncoder, lapsResults, credentials);
                    }

                    // Rows added in the loop are saved together here. An exception earlier in the
                    // block skips this call.
                    contextManager.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                Logger.LogSection(LogSection.Laps, LogLevel.Warning, exc);
            }

            return credentials;
        }

        /// <summary>
        /// Adds at most one credential: the one from the most recently changed row that the current
        /// encoder can decrypt.
        /// </summary>
        private static void TryLocalAdminCredentials(PasswordEncoder passwordEncoder, IEnumerable<LapsResult> lapsResults,
            ICollection<ICredential> credentials)
        {
            foreach (var lapsResult in lapsResults.OrderByDescending(x => x.LastChangedUtc))
            {
                try
                {
                    // Rows encrypted under a key this encoder cannot use are skipped without an
                    // exception.
                    if (passwordEncoder.CanDecodeWithKeyHash(lapsResult.KeyHash))
                    {
                        var password = passwordEncoder.DecodePassword(lapsResult.Password, lapsResult.KeyHash);

                        credentials.Add(CreateCredential(lapsResult.CredentialId, lapsResult.CredentialDisplayName, lapsResult.UserName,
                            password));
                        // Stops after the first decryptable row, so older rows are never tried
                        // once a newer one works.
                        break;
                    }
                }
                catch (Exception exc)
                {
                    // A failed decryption is logged, and the loop goes on to the next older row.
                    Logger.LogSection(LogSection.Laps, LogLevel.Warning, exc);
                }
            }
        }

        private static bool DecryptLocalAdminCredentials(PasswordEncoder passwordEncoder, LapsResult lapsResult, string password)
        {
            return passwordEncoder.CanDecodeWithKeyHash(lapsResult.KeyHash) &&
                   string.Equals(passwordEncoder.DecodePassword(lapsResult.Password, lapsResult.KeyHash), password);
        }

        private static ICredential CreateCredential(int id, string displayName, string userName, string password)
        {
            // The id is negated, so credential 7 is returned with id -7. The password is turned
            // into a SecureString, and the credential is flagged as created through LAPS.
            return new Credential(-id, CredentialType.Windows, userName, password.StringToSecureString(), null,
                displayName, null, renameWorkgroupCredential: false, isCredComplete: true)
            {
                IsCreatedViaLaps = true,
            };
        }

        public void CleanupExpired(int days, IDbContext context)
        {
            // Example: with days = 30 the threshold is 30 days before the current UTC time. A
            // negative value puts the threshold in the future.
            var thresholdDate = dateTimeService.GetUtcDateTime().AddDays(-days);
            lapsResultRepository.CleanupExpiredAndSave(thresholdDate, context);
        }
    }
}
