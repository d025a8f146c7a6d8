/*
 * Maps event log message text to a stored NtlogMessage record keyed by a SHA-1 hash, and creates
 * the record the first time a message is seen. Lookups go first to an in-memory
 * ConcurrentDictionary and then to the repository in a fresh ContextManager; only records created
 * here are put in the cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL
{
    public class NtlogMessageManager : INtlogMessageManager
    {
        private readonly INtlogMessageRepository ntlogMessageRepository;
        private readonly IDbContextFactory dbContextFactory;
        /// <summary>
        /// Keyed by the hash from GetTransformedMessage, and lives as long as this manager.
        /// </summary>
        private readonly ConcurrentDictionary<string, NtlogMessage> ntlogMessageCache;


        [CLSCompliant(false)]
        public NtlogMessageManager(INtlogMessageRepository ntlogMessageRepository, IDbContextFactory dbContextFactory)
        {
            this.ntlogMessageRepository = ntlogMessageRepository ?? throw new ArgumentNullException(nameof(ntlogMessageRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            ntlogMessageCache = new ConcurrentDictionary<string, NtlogMessage>();
        }

        public NtlogMessage GetOrCreateNtLogMessage(string eventMessage)
        {
            // The text is lowercased before hashing, so messages that differ only in case share
            // one record, while the stored Message keeps the caller's casing.
            var transformedMessage = GetTransformedMessage(eventMessage.LCase());
            if (ntlogMessageCache.TryGetValue(transformedMessage, out var cachedNtlogMessage))
            {
                return cachedNtlogMessage;
            }

            using var context = new ContextManager(dbContextFactory);

            var ntLogMessage = GetMessageByHash(transformedMessage, context.Context);
            if (ntLogMessage == null)
            {
                ntLogMessage = new NtlogMessage
                {
                    Hash = transformedMessage,
                    Message = eventMessage
                };
                AddNtlogmessage(ntLogMessage, context.Context);
                // A message found in the database is returned without being cached, so later calls
                // for it query the repository again.
                ntlogMessageCache.TryAdd(transformedMessage, ntLogMessage);
            }

            context.SaveChanges();
            return ntLogMessage;
        }

        private NtlogMessage GetMessageByHash(string hash, IDbContext dbContext)
        {
            return ntlogMessageRepository.GetMessageByHash(hash, dbContext);
        }

        [CLSCompliant(false)]
        private void AddNtlogmessage(NtlogMessage eventLogNtLogMessage, IDbContext dbContext)
        {
            ntlogMessageRepository.AddAndSave(eventLogNtLogMessage, dbContext);
        }

        private static string GetTransformedMessage(string message)
        {
            var messageToProcess = message.Trim();
            // Messages are trimmed and capped at 3900 characters before hashing, so two messages
            // whose first 3900 trimmed characters match get the same hash and the same record.
            if (messageToProcess.Length > 3900)
            {
                messageToProcess = messageToProcess.Substring(0, 3900);
            }
            return Sha1Hasher.GetSHA1(messageToProcess);
        }
    }
}
