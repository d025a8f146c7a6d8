/*
 * Sends ILogger calls to the static Logging helpers and tags every entry with the asset given at
 * construction. Log takes one of three routes. With a section, LogSection receives the level,
 * asset and message. Without one, levels at or above DEBUG go to DBG and lower levels go to
 * LogToFile. Each route has an overload with an exception and one without, chosen by whether e is
 * null.
 */
using System;

namespace PrineMex.Utilities.Logging
{
    public class AssetFileLogger : ILogger
    {
        public void Log(LogLevel level, string message, Exception e = null)
        {
            if (_section == null)
            {
                // This uses LogLevel's numeric order, and DBG and LogToFile are not passed the
                // level, so levels on the same side of DEBUG end up alike.
                if (level >= LogLevel.DEBUG)
                {
                    if (e == null)
                    {
                        Logging.DBG(_asset, message);
                    }
                    else
                    {
                        Logging.DBG(_asset, e, message);
                    }
                }
                else
                {
                    if (e == null)
                    {
                        Logging.LogToFile(_asset, message);
                    }
                    else
                    {
                        Logging.LogToFile(_asset, e, message);
                    }
                }
            }
            else
            {
                if (e == null)
                {
                    // The cast cannot fail here because the outer check has already handled a null
                    // section.
                    Logging.LogSection((LogSection)_section, level, _asset, message);
                }
                else
                {
                    Logging.LogSection((LogSection)_section, level, _asset, e, message);
                }
            }

        }
        /// <summary>
        /// A null section means entries are routed by level alone.
        /// </summary>
        public AssetFileLogger(IHasLoggingDescription asset, LogSection? section = null)
        {
            _section = section;
            _asset = asset;

        }
        private readonly IHasLoggingDescription _asset;
        private readonly LogSection? _section;
    }
}
