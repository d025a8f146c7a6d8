using System;
using System.Collections.Generic;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
    /// <summary>
    /// Represents collection of electronic mail addresses
    /// or references to lists of addresses.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class MailAddressCollection : HeaderValueCollection, IEnumerable<MailAddress>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddressCollection"/> class.
        /// </summary>
        public MailAddressCollection()
            : base(typeof (MailAddress))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddressCollection"/> class.
        /// </summary>
        /// <param name="addresses">e-mail addresses</param>
        public MailAddressCollection(string addresses)
            : this()
        {
            // An empty string yields an empty collection. Only Parse adds the
            // undisclosed-recipients placeholder.
            if (addresses == null) throw new ArgumentNullException("addresses");
            
            Populate(new StringParser(addresses));
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="MailAddress"/> to <see cref="MailAddressCollection"/>.
        /// </summary>
        /// <param name="mailbox">The mail address.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator MailAddressCollection(MailAddress mailbox)
        {
            if (mailbox == null) throw new ArgumentNullException("mailbox");
            
            var coll = new MailAddressCollection();
            coll.Add(mailbox);
            return coll;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.String"/> to <see cref="MailAddressCollection"/>.
        /// </summary>
        /// <param name="addresses">e-mail addresses</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator MailAddressCollection(string addresses)
        {
            if (addresses == null) throw new ArgumentNullException("addresses");

            return new MailAddressCollection(addresses);
        }

        /// <summary>
        /// Creates an instance of <see cref="MailAddress" /> from
        /// specified e-mail address and appends it to the end of the list.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>The index where the <see cref="MailAddress" /> was appended.</returns>
        public int Add(string address)
        {
            if (address == null) throw new ArgumentNullException("address");

            return AddItem(new MailAddress(address));
        }

        /// <summary>
        /// Appends the <see cref="MailAddress" /> to the end of the list.
        /// </summary>
        /// <param name="address">The e-mail address.</param>
        /// <returns>The index where the address was appended.</returns>
        public int Add(MailAddress address)
        {
            // Null is rejected, so enumerating and encoding never meet a null entry.
            if (address == null) throw new ArgumentNullException("address");

            return AddItem(address);
        }

        /// <summary>
        /// Gets or sets the <see cref="MailAddress" /> at the specified index.
        /// </summary>
        public new MailAddress this[int index]
        {
            get { return (MailAddress) base[index]; }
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
            foreach (MailAddress address in this)
            {
                if (!first)
                    sb.Append(", ");
                first = false;

                sb.Append(address);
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
            foreach (MailAddress address in this)
            {
                if (!first)
                {
                    writer.Write(",");
                    // Encoded entries are separated by a comma plus HeaderEncoder.WriteFold (a space or a fold), not by the
                    // literal ", " used in ToString.
                    HeaderEncoder.WriteFold(writer);
                }
                first = false;

                address.Encode(writer);
            }
        }

        /// <summary>
        /// Group entries are not added directly. Only the last group seen is kept, and only when no
        /// ordinary address was found: "Team:; a@b" gives just a@b.
        /// </summary>
        private void Populate(StringParser addresses)
        {
            MailAddress undisc = null;
            while (true)
            {
                // Commas, semicolons and a stray '>' are skipped between entries, including the
                // ';' left after a group.
                addresses.SkipWhite(',', ';', '>');
                if (addresses.IsFinished) break;

                // This cast holds because MailAddress.Parse always returns a new MailAddress.
                var addr = (MailAddress)MailAddress.Parse(addresses);
                if (addr.IsGroup) undisc = addr;
                else if (!addr.IsEmpty) Add(addr);
            }

            if (Count == 0 && undisc != null)
                Add(undisc);
        }

        internal static IHeader Parse(StringParser parser)
        {
            var list = new MailAddressCollection();
            list.Populate(parser);

            // allow for collection of "Undisclosed recipients:;"
            if (list.Count == 0)
                list.Add(new MailAddress("Undisclosed recipients:;", ""));

            // Parsed header values are read-only. Collections built through the public
            // constructors stay writable.
            list.SetReadOnly();
            return list;
        }

        /// <summary>
        /// Copies the elements of the <see cref="Rebex.Mime.Headers.MailAddressCollection"/> to the specified one-dimensional array.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">array is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">index is less than zero.</exception>
        /// <exception cref="System.ArgumentException">The number of elements in the source <see cref="Rebex.Mime.Headers.MailAddressCollection"/>
        /// is greater than the available space from index to the end of the destination array.</exception>
        public void CopyTo(MailAddress[] array, int index)
        {
            base.CopyTo(array, index);
        }

        #region Implementation of IEnumerable<MailAddress>

        IEnumerator<MailAddress> IEnumerable<MailAddress>.GetEnumerator()
        {
            return Enumerators.Cast<MailAddress>(GetEnumerator());
        }

        #endregion
    }
}
