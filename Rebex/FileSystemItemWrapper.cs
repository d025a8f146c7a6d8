using System;
using Rebex.IO;

namespace Rebex
{

    /// <summary>
    /// File system item wrapper that carries its own name and path.
    /// </summary>
    internal class FileSystemItemWrapper : FileSystemItem
    {

        /// <summary>
        /// Name and path are stored separately from the wrapped item, so they can differ from that
        /// item's own values.
        /// </summary>
        private FileSystemItem m_fsItem;
        private string m_name;
        private string m_path;
        private FileSystemItem m_originalLink;

        public FileSystemItemWrapper(LocalItem localItem)
            : this(localItem, localItem.Name, localItem.FullPath)
        {
        }


        public FileSystemItemWrapper(FileSystemItem fsItem, string name, string path)
        {
            m_fsItem = fsItem;
            m_name = name;
            m_path = path;
        }


        /// <summary>
        /// Uses the same string for both the name and the path.
        /// </summary>
        public static FileSystemItemWrapper FromPath(string path)
        {
            return new FileSystemItemWrapper(LocalFileSystemItem.Create(path, path), path, path);
        }

        public FileSystemItem InnerItem
        {
            get { return m_fsItem; }
        }

        public bool IsLocal
        {
            get
            {
                // True only when the wrapped item is a LocalFileSystemItem.
                return m_fsItem is LocalFileSystemItem;
            }
        }

        public FileSystemItem OriginalLink
        {
            get { return m_originalLink; }
            set { m_originalLink = value; }
        }

        public override string Name
        {
            get { return m_name; }
        }

        public override string Path
        {
            get { return m_path; }
        }

        public override bool IsLink
        {
            // Also reported as a link when OriginalLink is set, even if the wrapped item is not
            // itself a link.
            get { return m_fsItem.IsLink || OriginalLink != null; }
        }

        public override long Length
        {
            get { return m_fsItem.Length; }
        }

        public override bool IsFile
        {
            get { return m_fsItem.IsFile; }
        }

        public override bool IsDirectory
        {
            get { return m_fsItem.IsDirectory; }
        }

        protected override DateTime? GetLastWriteTime()
        {
            return m_fsItem.LastWriteTime;
        }

        protected override DateTime? GetLastAccessTime()
        {
            return m_fsItem.LastAccessTime;
        }

        protected override DateTime? GetCreationTime()
        {
            return m_fsItem.CreationTime;
        }

        public override string ToString()
        {
            return m_path;
        }
    }
}
