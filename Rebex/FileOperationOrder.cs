using System;
using Rebex.IO;

namespace Rebex
{
    /// <summary>
    /// Base class for different kinds of orders.
    /// </summary>
    internal class FileOperationOrder
    {
        /// <summary>
        /// This is the highest UTF-16 code unit. Under ordinal comparison, a delimited path sorts
        /// after any path that extends the same prefix.
        /// </summary>
        private const char Delimiter = '\uFFFF';

        private FileOperationManager m_operationsManager;
        private FileSystemItemWrapper m_localItem;

        private string m_targetPath;
        private string m_originalLocalLink;

        public bool HasError;

        public bool IsRequested;

        public bool OnlyInDirectory;

        public int IgnoredDelayedDownloads;


        public FileOperationOrder(FileSystemItemWrapper localItem, FileOperationManager operationsManager, string targetPath)
        {
            m_localItem = localItem;
            m_operationsManager = operationsManager;
            m_targetPath = targetPath;
        }


        /// <summary>
        /// Local item reperesenting this order.
        /// </summary>
        public FileSystemItemWrapper LocalItem
        {
            get { return m_localItem; }
        }


        /// <summary>
        /// Operations, which owns this order.
        /// </summary>
        public FileOperationManager OperationsManager
        {
            get { return m_operationsManager; }
        }

        /// <summary>
        /// Path to item in local filesystem.
        /// </summary>
        public string LocalPath
        {
            get { return m_localItem.Path; }
        }


        /// <summary>
        /// Target local link.
        /// </summary>
        public string TargetLocalLink
        {
            get { return m_originalLocalLink; }
            set { m_originalLocalLink = value; }
        }


        /// <summary>
        /// Path of order in target storage.
        /// </summary>
        public string TargetPath
        {
            get { return m_targetPath; }
        }


        /// <summary>
        /// Checks name in local item against wildcards.
        /// </summary>
        public bool IsNameValid(char[] wildcards, FileSetMatchMode wildcardMatchMode)
        {
            // Matching is done by the owning FileOperationManager on the full local path, not on the name alone.
            return m_operationsManager.Matches(m_localItem.Path, wildcards, wildcardMatchMode);
        }


        /// <summary>
        /// Rewrites local item (link VS non-link).
        /// </summary>
        public void SetLocalItemEnforced(FileSystemItemWrapper item)
        {
            // Replaced unconditionally. The target path is filled below only when the item is a
            // link and no target is set.
            m_localItem = item;

            // if link is being created, then do not ignore target
            if (item.IsLink && m_targetPath == null)
                m_targetPath = item.Path;
        }


        /// <summary>
        /// Adds delimiter to the end of order and groups not containing
        /// wildcard mask will be sorted before ones containing it.
        /// </summary>
        /// <param name="wildcards">Wildcards to check if masks are included.</param>
        public void AddDelimiter(char[] wildcards)
        {
            m_targetPath = m_targetPath.TrimEnd(wildcards);
            if (m_targetPath.Length == 0 || m_targetPath[m_targetPath.Length - 1] != Delimiter)
                m_targetPath += Delimiter;
        }


        /// <summary>
        /// Checks if in the order will be done only part of the specified for upload path (can be done when uploading).
        /// </summary>
        public bool IsSubstituted(char[] wildcards)
        {
            // Splits the target at the StringHelper.LastIndexOfAny position. The result is true only when the tail
            // repeats and the last two occurrences inside the head are identical. Example:
            // "/r/d/d/d" split at 6 has tail "/d", head "/r/d/d", occurrences at 4 and 2, and both
            // pieces are "/d", so the result is true.
            int wildNdx = StringHelper.LastIndexOfAny(m_targetPath, wildcards);
            if (wildNdx <= 0)
                return false;

            string ord0 = m_targetPath.Substring(wildNdx);
            string ord0sub = m_targetPath.Substring(0, wildNdx);

            int ind = ord0sub.LastIndexOf(ord0, StringComparison.Ordinal);
            if (ind <= 0)
                return false;

            string ordered = ord0sub.Substring(ind);
            string substituted = ord0sub.Substring(0, ind);

            int k = substituted.LastIndexOf(ord0, StringComparison.Ordinal);
            if (k < 0)
                return false;

            string realSubstitutedPath = substituted.Substring(k);

            return ordered == realSubstitutedPath;
        }

        public override string ToString()
        {
            return m_localItem.Path;
        }
    }
}
