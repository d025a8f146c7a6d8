using System;
using System.IO;
using Rebex.IO;

namespace Rebex
{
    /// <summary>
    /// Helper routines.
    /// </summary>
    internal static class BatchOperationHelper
    {
        #region BatchOperationStep conversions

        /// <summary>
        /// Step 0 maps to state 0. Any step outside the listed cases throws ArgumentException.
        /// </summary>
        public static TraversingState GetTraversingState(BatchOperationStep step)
        {
            switch (step)
            {
                case 0: return 0;
                case BatchOperationStep.HierarchyRetrieving: return TraversingState.HierarchyRetrieving;
                case BatchOperationStep.HierarchyRetrieved: return TraversingState.HierarchyRetrieved;
                case BatchOperationStep.DirectoryRetrieving: return TraversingState.DirectoryRetrieving;
                case BatchOperationStep.DirectoryRetrieved: return TraversingState.DirectoryRetrieved;

                default: throw new ArgumentException("Invalid BatchOperationStep to convert.", "step");
            }
        }

        /// <summary>
        /// Step 0 maps to 0. Unlisted steps, including the traversing steps, throw.
        /// </summary>
        public static DeleteProgressState GetDeleteProgressState(BatchOperationStep step)
        {
            switch (step)
            {
                case 0: return 0;
                case BatchOperationStep.FileProcessing: return DeleteProgressState.FileDeleting;
                case BatchOperationStep.DirectoryProcessing: return DeleteProgressState.DirectoryProcessing;
                case BatchOperationStep.FileDeleted: return DeleteProgressState.FileDeleted;
                case BatchOperationStep.DirectoryDeleted: return DeleteProgressState.DirectoryDeleted;
                case BatchOperationStep.Completed: return DeleteProgressState.DeleteCompleted;

                default: throw new ArgumentException("Invalid BatchOperationStep to convert.", "step");
            }
        }

        /// <summary>
        /// Step 0 maps to 0. Unlisted steps throw.
        /// </summary>
        public static TransferProgressState GetTransferProgressState(BatchOperationStep step)
        {
            switch (step)
            {
                case 0: return 0;
                case BatchOperationStep.FileProcessing: return TransferProgressState.FileTransferring;
                case BatchOperationStep.FileTransferred: return TransferProgressState.FileTransferred;
                case BatchOperationStep.DirectoryProcessing: return TransferProgressState.DirectoryProcessing;
                case BatchOperationStep.DataBlockProcessed: return TransferProgressState.DataBlockProcessed;
                case BatchOperationStep.Completed: return TransferProgressState.TransferCompleted;
                default: throw new ArgumentException("Invalid BatchOperationStep to convert.", "step");
            }
        }

        #endregion

        #region string, char manipulation

        /// <summary>
        /// Repeats Replace until the length stops changing. Example: "a///b" with "//" replaced by
        /// "/" gives "a//b", then "a/b", then stops. The replacement must not be a longer string
        /// that contains search, or the length keeps changing.
        /// </summary>
        public static string ReplaceBruteforce(string origin, string search, string replacement)
        {
            string result = origin.Replace(search, replacement);
            while (result.Length != origin.Length)
            {
                origin = result;
                result = origin.Replace(search, replacement);
            }

            return origin;
        }

        /// <summary>
        /// Empty text returns false instead of indexing past the end.
        /// </summary>
        public static bool StartsWith(string text, params char[] chars)
        {
            if (text.Length == 0)
                return false;

            return IsCharInArray(text, 0, chars);
        }

        public static bool EndsWith(string text, params char[] chars)
        {
            if (text.Length == 0)
                return false;

            return IsCharInArray(text, text.Length - 1, chars);
        }

        /// <summary>
        /// index must lie inside text. No range check is made here.
        /// </summary>
        public static bool IsCharInArray(string text, int index, params char[] chars)
        {
            char c = text[index];

            return Array.IndexOf(chars, c) >= 0;
        }

        /// <summary>
        /// Unifies given path and returns information about its form.
        /// </summary>
        public static string UnifyPath(string path, char[] allSeparators, bool windows, out bool isDirectory, out bool isSpecialName)
        {
            // (Private) Convert all directory separators to first one.
            char alternative = allSeparators[0];
            // Every separator is folded into the first one. allSeparators must hold at least one
            // char.
            for (int i = 1; i < allSeparators.Length; i++)
                path = path.Replace(allSeparators[i], alternative);

            if (windows) // local
            {
                // Handles a leading letter followed by PlatformHelper.DriveSeparator. When that is the whole path, the
                // whole path goes to LocalPathHelper.GetFullPath. When the third char is not a separator, the first two
                // chars go to LocalPathHelper.GetFullPath and the rest is joined with Path.Combine.
                if (path.Length > 1)
                {
                    if (Char.IsLetter(path[0]))
                    {
                        if (path[1] == PlatformHelper.DriveSeparator)
                        {
                            if (path.Length == 2)
                            {
                                path = LocalPathHelper.GetFullPath(path);
                            }
                            else if (path[2] != alternative)
                            {
                                path = Path.Combine(LocalPathHelper.GetFullPath(path.Substring(0, 2)), path.Remove(0, 2));
                            }
                        }
                    }
                }
            }

            // path must be non-empty. A trailing separator marks a directory and is kept in the
            // returned path.
            isDirectory = path[path.Length - 1] == alternative;
            // The trimmed copy is used only for the special-name test.
            string p = path.Trim(alternative);
            switch (p.Length)
            {
                // A path made only of separators, such as "/", is a directory but not a special
                // name.
                case 0: isSpecialName = false; break;
                case 1: isSpecialName = p[0] == '.'; break;
                case 2: isSpecialName = p.Equals("..", StringComparison.Ordinal); break;
                default:
                    // "a/." and "a/b/.." are special. "a.." is not, because a separator must come
                    // before the dots.
                    isSpecialName = p.EndsWith(alternative + ".", StringComparison.Ordinal)
                                    || p.EndsWith(alternative + "..", StringComparison.Ordinal);
                    break;
            }

            return path;
        }

        public static bool IsDirectoryOrSpecialName(string path, char[] separators)
        {
            bool isDir, isSpecial;
            // Passing false for the windows flag skips drive handling, so only separators and dot
            // names decide the result.
            string unified = UnifyPath(path, separators, false, out isDir, out isSpecial);

            if (!isDir)
                return isSpecial;

            return true;
        }

        public static bool SeemsToBeUnique(string str, char[] separators)
        {
            // True only when an PlatformHelper.WildcardChars char occurs before the StringHelper.LastIndexOfAny position. A -1 from IndexOfAny
            // gives false.
            int lstIndex = str.IndexOfAny(PlatformHelper.WildcardChars);
            int pos = StringHelper.LastIndexOfAny(str, separators);

            return lstIndex >= 0 && lstIndex < pos;
        }

        #endregion
    }
}
