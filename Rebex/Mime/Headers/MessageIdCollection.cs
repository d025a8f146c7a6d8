using System;
using System.Collections.Generic;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
    /// <summary>
    /// Provides a collection of Message-IDs.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class MessageIdCollection : HeaderValueCollection, IEnumerable<MessageId>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageIdCollection"/> class.
        /// </summary>
        public MessageIdCollection()
            : base(typeof (MessageId))
        {
        }

        /// <summary>
        /// Parses IDs until the parser is finished. The loop has no other exit, so each
        /// MessageId.Parse call must consume input.
        /// </summary>
        private MessageIdCollection(StringParser parser)
            : this()
        {
            while (true)
            {
                // Commas and semicolons are tolerated as separators in addition to whitespace.
                // Separator-only input yields an empty collection.
                parser.SkipWhite(',', ';');
                if (parser.IsFinished) break;

                // The result of MessageId.Parse is typed as IHeader and cast back to MessageId.
                var item = (MessageId)MessageId.Parse(parser, false);
                Add(item);
            }
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="MessageId"/> to <see cref="MessageIdCollection"/>.
        /// </summary>
        /// <param name="messageId">The message ID.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator MessageIdCollection(MessageId messageId)
        {
            // Null is rejected here, as in Add and the indexer setter, so the collection never
            // holds a null entry.
            if (messageId == null)
                throw new ArgumentNullException("messageId");

            var coll = new MessageIdCollection();
            coll.Add(messageId);
            return coll;
        }

        /// <summary>
        /// Performs a conversion from <see cref="System.String"/> to <see cref="MessageIdCollection"/>.
        /// </summary>
        /// <param name="messageIDs">One or more space separated ID's, each of which must be
        /// encased in "&lt;" and "&gt;" ("&lt;34DG.5-aq@foo.bar&gt; &lt;22asbd@aa.d&gt;").</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator MessageIdCollection(string messageIDs)
        {
            if (messageIDs == null) throw new ArgumentNullException("messageIDs");

            // An empty string parses to an empty collection rather than throwing.
            return new MessageIdCollection(new StringParser(messageIDs));
        }

        /// <summary>
        /// Appends the <see cref="MessageId" /> to the end of the list.
        /// </summary>
        /// <param name="messageId">The message ID.</param>
        /// <returns>The index where the message ID was appended.</returns>
        public int Add(MessageId messageId)
        {
            if (messageId == null) throw new ArgumentNullException("messageId");

            return AddItem(messageId);
        }

        /// <summary>
        /// Gets or sets the <see cref="MessageId" /> at the specified index.
        /// </summary>
        public new MessageId this[int index]
        {
            get { return (MessageId) base[index]; }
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
            foreach (MessageId messageId in this)
            {
                // IDs are separated by a single space, not the comma used by the address and URL
                // collections.
                if (!first) sb.Append(' ');
                first = false;

                sb.Append(messageId);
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
            foreach (MessageId messageId in this)
            {
                if (!first)
                    HeaderEncoder.WriteFold(writer);
                first = false;

                messageId.Encode(writer);
            }
        }

        internal static IHeader Parse(StringParser parser)
        {
            // The parsed collection stays writable and may be empty. There is no placeholder as in
            // MailAddressCollection.Parse.
            return new MessageIdCollection(parser);
        }

        /// <summary>
        /// Copies the elements of the <see cref="Rebex.Mime.Headers.MessageIdCollection"/> to the specified one-dimensional array.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">array is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">index is less than zero.</exception>
        /// <exception cref="System.ArgumentException">The number of elements in the source <see cref="Rebex.Mime.Headers.HeaderValueCollection"/>
        /// is greater than the available space from index to the end of the destination array.</exception>
        public void CopyTo(MessageId[] array, int index)
        {
            base.CopyTo(array, index);
        }

        #region Implementation of IEnumerable<MessageId>

        IEnumerator<MessageId> IEnumerable<MessageId>.GetEnumerator()
        {
            // The generic enumerator wraps the non-generic one through Enumerators.Cast.
            return Enumerators.Cast<MessageId>(GetEnumerator());
        }

        #endregion
    }
}
