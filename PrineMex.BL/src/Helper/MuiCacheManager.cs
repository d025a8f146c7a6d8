/*
 * Holds a process-wide lookup table loaded once from an embedded resource, with one tab-separated
 * key and value per line, and answers key lookups from it. GetOrderedColl builds the table during
 * static initialization, so every MuiCacheManager instance shares the same data. A change to the
 * resource or the setting takes effect only in a new process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ralvorix.Scanning.Helper;
using PrineMex.Domain;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.BL.Helper;

public class MuiCacheManager : IMuiCacheManager
{
    #region Private Fields

    private static readonly Dictionary<string, string> s_coll = GetOrderedColl();

    #endregion Private Fields

    #region Public Constructors
    public MuiCacheManager()
    {
    }
    #endregion Public Constructors

    #region Public Methods

    private static Dictionary<string, string> GetOrderedColl()
    {
        Dictionary<string, string> result = new Dictionary<string, string>();

        // A non-zero DisableMui setting leaves the table empty, so every TryGetValue then returns
        // false.
        if (ConfigurationReader.GetIntSetting(StringTable.DisableMui, default, default) != 0)
        {
            return result;
        }

        try
        {
            string? machineMuiCache = Resources2.GetResourceManager().GetObject(StringTable.mui_cache)?.ToString();
            if (string.IsNullOrEmpty(machineMuiCache))
            {
                Logger.Info(StringTable.EmptyMuiCache);
                return result;
            }
            using (var reader = new StringReader(machineMuiCache))
            {
                string? machineLine;
                while ((machineLine = reader.ReadLine()) != null)
                {
                    try
                    {
                        var elements = machineLine.Split('\t');
                        // Duplicate keys keep their first value; a line with no tab throws on
                        // elements[1] and is logged and skipped.
                        if (!result.ContainsKey(elements[0]))
                        {
                            result.Add(elements[0], elements[1]);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Info(e, $"{StringTable.IncorrectMuiVersion}{machineLine}");
                    }
                }
                Logger.Info($"{result.Count}{StringTable.MuiInfoFound}");
            }
        }
        catch (Exception ex)
        {
            // Any other failure is logged, and the lines already added before it are kept.
            Logger.Info(ex, StringTable.LoadingMuiCacheError);
        }

        return result;
    }

    public bool TryGetValue(string key, out string value) => s_coll.TryGetValue(key, out value);

    #endregion Public Methods
}
