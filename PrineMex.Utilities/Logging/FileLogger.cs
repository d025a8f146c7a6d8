/*
 * Routes ILogger calls to the static Logging helpers in the same way as the asset logger, but
 * without an asset tag. A section set at construction sends every entry to LogSection with its
 * level. Without a section, DEBUG and higher go to DBG and lower levels go to LogToFile. An
 * exception, when given, picks the overload that takes it.
 */
using System;

namespace PrineMex.Utilities.Logging
{
    public class FileLogger : ILogger
    {
        public void Log(LogLevel level, string message, Exception e = null)
        {
            if (_section == null)
            {
                // On this branch the level only selects the helper and is not passed on to it.
                if (level >= LogLevel.DEBUG)
                {
                    if (e == null)
                    {
                        Logging.DBG(message);
                    }
                    else
                    {
                        Logging.DBG(e, message);
                    }
                }
                else
                {
                    if (e == null)
                    {
                        Logging.LogToFile(message);
                    }
                    else
                    {
                        Logging.LogToFile(e, message);
                    }
                }
            }
            else
            {
                if (e == null)
                {
                    Logging.LogSection((LogSection)_section, level, message);
                }
                else
                {
                    Logging.LogSection((LogSection)_section, level, e, message);
                }
            }

        }
        /// <summary>
        /// Leaving section null makes routing depend on the level alone.
        /// </summary>
        public FileLogger(LogSection? section = null)
        {
            _section = section;

        }
        private readonly LogSection? _section;
    }
}
