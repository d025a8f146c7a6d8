using System;
using System.Collections.Generic;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
    /// <summary>
    /// Holds a collection of the URLs included in List-* header references.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class ListCommandUrlCollection : HeaderValueCollection, IEnumerable<ListCommandUrl>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListCommandUrlCollection"/> class.
        /// </summary>
        public ListCommandUrlCollection()
            : base(typeof (ListCommandUrl))
        {
        }

        /// <summary>
        /// Parses URLs until the parser is finished. The loop has no other exit, so each
        /// ListCommandUrl.Parse call must consume input.
        /// </summary>
        private ListCommandUrlCollection(StringParser parser)
            : this()
        {
            while (true)
            {
                // Commas, semicolons and a leading '<' are skipped before every URL. Empty or
                // separator-only input yields an empty collection.
                parser.SkipWhite(',', ';', '<');
                if (parser.IsFinished) break;

                ListCommandUrl item = ListCommandUrl.Parse(parser);
                Add(item);
            }
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="ListCommandUrl"/> to <see cref="ListCommandUrlCollection"/>.
        /// </summary>
        /// <param name="url">The list-post URL.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator ListCommandUrlCollection(ListCommandUrl url)
        {
            // Null is rejected here, as in Add and the indexer setter, so the collection never
            // holds a null entry.
            if (url == null) throw new ArgumentNullException("url");
            
            var coll = new ListCommandUrlCollection();
            coll.Add(url);
            return coll;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.String"/> to <see cref="ListCommandUrlCollection"/>.
        /// </summary>
        /// <param name="urls">One or more URLs, separated by commas ','.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator ListCommandUrlCollection(string urls)
        {
            if (urls == null) throw new ArgumentNullException("urls");

            // An empty string parses to an empty collection rather than throwing.
            return new ListCommandUrlCollection(new StringParser(urls));
        }

        /// <summary>
        /// Appends the <see cref="ListCommandUrl" /> to the end of the list.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>The index where the URL was appended.</returns>
        public int Add(ListCommandUrl url)
        {
            if (url == null) throw new ArgumentNullException("url");

            return AddItem(url);
        }

        /// <summary>
        /// Gets or sets the <see cref="ListCommandUrl" /> at the specified index.
        /// </summary>
        public new ListCommandUrl this[int index]
        {
            get { return (ListCommandUrl) base[index]; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                base[index] = value;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            bool first = true;
            foreach (ListCommandUrl url in this)
            {
                // A ", " separator goes before every item but the first. An empty collection gives
                // "".
                if (!first) sb.Append(", ");
                first = false;

                sb.Append(url);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes the header in its encoded form to the specified writer.
        /// </summary>
        /// <param name="writer">The writer where the encoded header is written to.</param>
        public override void Encode(System.IO.TextWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            bool first = true;
            foreach (ListCommandUrl url in this)
            {
                if (!first)
                {
                    // Encoded items are separated by a comma plus HeaderEncoder.WriteFold (a space or a fold), not by the
                    // literal ", " used in ToString.
                    writer.Write(",");
                    HeaderEncoder.WriteFold(writer);
                }
                first = false;

                url.Encode(writer);
            }
        }

        /// <summary>
        /// Constructs an instance of the header.
        /// </summary>
        /// <param name="parser">The parser that contains the header value. The parser
        /// is positioned to point after the header line, value and terminator.</param>
        /// <returns>Specific implementation of the header defined by <see cref="IHeader"/>
        /// interface.</returns>
        internal static IHeader Parse(StringParser parser)
        {
            // The parsed header collection stays writable, unlike MailAddressCollection.Parse,
            // which marks its result read-only.
            return new ListCommandUrlCollection(parser);
        }

        /// <summary>
        /// Copies the elements of the <see cref="Rebex.Mime.Headers.HeaderValueCollection"/> to the specified one-dimensional array.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">array is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">index is less than zero.</exception>
        /// <exception cref="System.ArgumentException">The number of elements in the source <see cref="Rebex.Mime.Headers.HeaderValueCollection"/>
        /// is greater than the available space from index to the end of the destination array.</exception>
        public void CopyTo(ListCommandUrl[] array, int index)
        {
            base.CopyTo(array, index);
        }

        #region Implementation of IEnumerable<ListCommandUrl>

        IEnumerator<ListCommandUrl> IEnumerable<ListCommandUrl>.GetEnumerator()
        {
            // The generic enumerator wraps the non-generic one through Enumerators.Cast.
            return Enumerators.Cast<ListCommandUrl>(GetEnumerator());
        }

        #endregion
    }
}
