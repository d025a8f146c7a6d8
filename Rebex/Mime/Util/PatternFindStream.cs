/*
 * Line sink that records the text of lines starting with two '-' bytes, so that candidate boundary
 * strings can be listed in the order first seen, each only once.
 */
using System.Collections;

namespace Rebex.Mime.Util
{
    /// <summary>
    /// Collects lines that look like MIME boundaries.
    /// </summary>
    /// <exclude />
    internal class PatternFindStream : Rebex.Mime.Util.LineStream
    {
        /// <summary>
        /// Strings already recorded, used only to skip duplicates; found keeps their order.
        /// </summary>
        private readonly System.Collections.Hashtable seen;
        private readonly System.Collections.ArrayList found;
        public PatternFindStream()
        {
			seen = new System.Collections.Hashtable();
			found = new System.Collections.ArrayList();
        }
        public string[] GetBoundaries()
        {
            return (string[])this.found.ToArray(typeof(string));
        }
        /// <summary>
        /// Only ended lines longer than 3 bytes count. The length is capped at 80, then two bytes
        /// are skipped at the start and two dropped at the end. A 10-byte line gives its bytes 3 to
        /// 8, and a 100-byte line gives 76 bytes.
        /// </summary>
        protected override void ProcessLine(byte[] bytes, int index, int count, bool lineEnded)
        {
            if (lineEnded)
            {
                if (count > 3 && bytes[index] == 45 && bytes[index + 1] == 45)
                {
                    if (count > 80)
                    {
                        count = 80;
                    }
                    count -= 2;
                    string text = EncodingTools.Default.GetString(bytes, index + 2, count - 2);
                    if (!this.seen.Contains(text))
                    {
                        this.seen[text] = typeof(object);
                        this.found.Add(text);
                    }
                }
            }
        }
    }
}
