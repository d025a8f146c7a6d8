/*
 * Keeps an Exchange ID and optional change key in two forms: the form given in standard Base64,
 * and a marked form ending in '-'. The marked ID uses URL-safe Base64 and the marked change key
 * padded standard Base64. The constructor tells the form from the trailing '-' and derives the
 * other one, so both are fixed once built.
 */
using System;

namespace Rebex.Net
{
    internal class ExchangeId
    {
		private readonly string encodedId;
		private readonly string encodedChangeKey;
		private readonly string originalEncodedId;
		private readonly string originalEncodedChangeKey;

		internal ExchangeId(string id, string changeKey)
		{
			if (id == null)
				throw new ArgumentNullException("id");
			
			if (id.Length == 0)
				throw new ArgumentException("ID cannot be empty.", "id");

			// A lone "-" is only the marker with no data behind it.
			if (id.Equals("-", StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("ID does not have a valid value.", "id");

			if (changeKey != null)
			{
				if (changeKey.Length == 0)
					throw new ArgumentException("Change key cannot be empty.", "changeKey");

				if (changeKey.Equals("-", StringComparison.OrdinalIgnoreCase))
					throw new ArgumentException("Change key does not have a valid value.", "changeKey");
			}

			bool isAlreadyEncoded = !id.EndsWith("-", StringComparison.OrdinalIgnoreCase);
			// A missing change key takes the ID's form. For ID "AB-" with change key "CD", the ID
			// is marked and the key is not, so the check below throws.
			bool isChangeKeyAlreadyEncoded = changeKey != null ? !changeKey.EndsWith("-", StringComparison.OrdinalIgnoreCase) : isAlreadyEncoded;

			if (isAlreadyEncoded != isChangeKeyAlreadyEncoded)
				throw new ArgumentException("ID and Change key value mismatched.");

			if (isAlreadyEncoded)
			{
				this.originalEncodedId = id;
				this.originalEncodedChangeKey = changeKey;

				// Invalid Base64 throws FormatException here, which the ID wrapper constructors
				// turn into ArgumentException.
				byte[] idBytes = Convert.FromBase64String(id);
				byte[] changekeyBytes = null;

				if (changeKey != null)
					changekeyBytes = Convert.FromBase64String(changeKey);

				this.encodedId = string.Format("{0}-", Utils.EncodeBase64String(idBytes, Utils.Base64EncodingType.Url));
				// With no change key none is stored; the change key uses padded
				// standard Base64, not URL-safe.
				this.encodedChangeKey = changekeyBytes != null ? string.Format("{0}-", Utils.EncodeBase64String(changekeyBytes, Utils.Base64EncodingType.StandardPadding)) : null;
			}
			else
			{
				this.encodedId = id;
				this.encodedChangeKey = changeKey;

				// Strips the '-' marker before decoding; the ID is decoded with the
				// Url setting.
				var tmpId = id.TrimEnd(new char[] { '-' });
				var tmpIdBytes = Utils.DecodeBase64FromString(tmpId, Utils.Base64EncodingType.Url);
				this.originalEncodedId = Convert.ToBase64String(tmpIdBytes);

				if (changeKey != null)
				{
					var tmpKey = changeKey.TrimEnd(new char[] { '-' });
					var tmpKeyBytes = Utils.DecodeBase64FromString(tmpKey, Utils.Base64EncodingType.StandardPadding);
					// When this yields null, OriginalEncodedChangeKey stays null though
					// EncodedChangeKey holds the given key.
					if (tmpKeyBytes != null)
						this.originalEncodedChangeKey = Convert.ToBase64String(tmpKeyBytes);
				}
			}
		}

		internal string EncodedId
		{
			get { return this.encodedId; }
		}

		internal string EncodedChangeKey
		{
			get { return this.encodedChangeKey; }
		}

		internal string OriginalEncodedId
		{
			get { return this.originalEncodedId; }
		}

		internal string OriginalEncodedChangeKey
		{
			get { return this.originalEncodedChangeKey; }
		}
		
		public override string ToString()
		{
			// Gives the marked form, same as EncodedId.
			return this.encodedId;
		}
    }
}
