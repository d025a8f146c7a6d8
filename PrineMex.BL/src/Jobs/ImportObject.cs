using PrineMex.Logging;

namespace PrineMex.BL.Jobs
{
    using System;

    /// <summary>
    /// File import object
    /// </summary>
    [CLSCompliant(false)]
    public class ImportObject
    {
        /// <summary>
        /// Constructor if all properties can be set
        /// </summary>
        /// <param name="filePattern">Pattern of the file name</param>
        /// <param name="action">Action to be executed after recognizing the file</param>
        /// <param name="logSection">Logging section for the import</param>
        public ImportObject(string filePattern, Action<string> action, LogSection logSection)
        {
            // No null checks. ProcessFile expects a non-null pattern and action, and prefixes "*"
            // to the pattern itself.
            FilePattern = filePattern;
            Action = action;
            LogSection = logSection;
        }

        /// <summary>
        /// Gets or sets a file pattern
        /// </summary>
        public string FilePattern { get; set; }

        /// <summary>
        /// Gets or sets an action
        /// </summary>
        public Action<string> Action { get; set; }

        /// <summary>
        /// Gets or sets the logging section for the import
        /// </summary>
        public LogSection LogSection { get; set; }
    }
}
