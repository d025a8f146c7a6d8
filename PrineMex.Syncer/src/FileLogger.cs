/*
 * Writes each pushed entity as a JSON file into a log folder, one file per call.
 * LogPacketsAsJsonFilesLocally resolves the configured folder through GetLogPath. GetLogPath
 * caches the absolute form of each input string in a shared case-insensitive map, so
 * DetermineAbsoluteLogPath and its log line normally run once per distinct path. The file name is
 * built from a UTC timestamp, the entity name, the id and, for non-full syncs, the action.
 * Failures inside the write are logged, not thrown.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using PrineMex.Logging;
using PrineMex.Syncer.GrpcSender;
using Newtonsoft.Json;

namespace PrineMex.Syncer
{
    internal static class FileLogger
    {
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };
        private static readonly ConcurrentDictionary<string, string> FolderMappings = new ConcurrentDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        internal static void LogPacketsAsJsonFilesLocally(string logPath, dynamic entity, GrpcHeadersData headersData)
        {
            if (string.IsNullOrWhiteSpace(logPath)) return;


            // object.Equals reaches the overridden SyncType.Equals, so this compares values even
            // though FullSync returns a new instance on each access; headersData is read here,
            // outside the try, so it must not be null.
            var isFSync = Equals(headersData.SyncType, SyncType.FullSync);
            logPath = GetLogPath(logPath);

            try
            {
                Directory.CreateDirectory(logPath);
                // The id is cut to 50 characters and, in the non-full-sync name, the action text
                // to 3, which bounds the name length; e.g. an action whose text is Update ends the
                // name with _Upd.json.
                var id = Left(headersData.EntityId.ToString(), 50);
                string fileName;
                if (!isFSync)
                    fileName = $"{DateTime.UtcNow:yyMMdd-HHmmssfff}-{headersData.EntityName}_{id}_{Left(headersData.Action.ToString(), 3)}.json";
                else
                    fileName = $"{DateTime.UtcNow:yyMMdd-HHmmssfff}-{headersData.EntityName}_{id}.json";
                // Entity names and ids come from data, so both invalid character sets are replaced
                // with underscores before the name is joined to the folder.
                foreach (var c in Path.GetInvalidPathChars()) fileName = fileName.Replace(c, '_');
                foreach (var c in Path.GetInvalidFileNameChars()) fileName = fileName.Replace(c, '_');
                var filePath = Path.Combine(logPath, fileName);
                var jsonContents = JsonConvert.SerializeObject(entity, SerializerSettings);
                File.WriteAllText(filePath, jsonContents, System.Text.Encoding.UTF8);
            }

            catch (Exception e)
            {
                // Full-sync failures are reported under the startup section, all others under the
                // syncing section.
                Logger.LogSection(isFSync ? LogSection.StartupGrpcData : LogSection.SyncingGrpcData, LogLevel.Error,
                    "Cannot log pushed files to '" + logPath + "': " + e.Message);
            }
        }

        private static string GetLogPath(string logPath)
        {
            // Lookup and TryAdd are separate steps, so two threads can both compute the same path;
            // TryAdd keeps the first and both return equal values.
            if (FolderMappings.TryGetValue(logPath, out var result)) return result;
            result = DetermineAbsoluteLogPath(logPath);
            FolderMappings.TryAdd(logPath, result);
            return result;
        }

        private static string DetermineAbsoluteLogPath(string logPath)
        {
            // Relative paths are anchored at the folder holding the executing assembly, not the
            // working directory; e.g. logs with the assembly in C:\app gives C:\app\logs.
            if (!Path.IsPathRooted(logPath))
            {
                var currentFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                logPath = Path.Combine(currentFolder, logPath);
                logPath = Path.GetFullPath(logPath);
            }

            Logger.LogSection(LogSection.StartupApplication, LogLevel.Invalid, "Logging syncing files to: '" + logPath + "'");

            return logPath;
        }
        private static string Left(string input, int length)
        {
            input = input ?? string.Empty;
            if (length < 0) throw new ArgumentOutOfRangeException(nameof(length));
            // Null input is treated as empty, and a length larger than the input returns the input
            // unchanged.
            if (length == 0 || input.Length == 0) return string.Empty;
            return input.Length <= length ? input : input.Substring(0, length);
        }
    }
}
