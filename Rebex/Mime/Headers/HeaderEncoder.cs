using System.Text;
using System.IO;
using System;

using Rebex.Mime.Headers;
using Rebex.Mime.Util;
using System.Globalization;

namespace Rebex.Mime.Headers
{
	internal abstract class HeaderEncoder
	{
		protected HeaderEncoder()
		{
		}

		/// <summary>
		/// Encodes an unstructured text header using RFC 2047 if needed.
		/// </summary>
		/// <param name="writer">The TextWriter where the encoded header should be written.</param>
		/// <param name="text">The text to encode.</param>
		/// <param name="allowToken">Is token allowed.</param>
		/// <param name="forceQuoted">Force quoted text.</param>
		/// <param name="charsPerLine">The number of characters per line we should try to get.</param>
		public static void EncodeUnstructured(TextWriter writer, string text, bool allowToken, bool forceQuoted, int charsPerLine)
		{
			HeaderLineWriter sw = writer as HeaderLineWriter;

			int linepos;
			// A plain TextWriter has no column tracking, so the value is never folded and stays on
			// one line.
			if (sw == null)
			{
				charsPerLine = int.MaxValue;
				linepos = 0;
			}
			else
			{
				linepos = sw.Column;
			}

			bool quoted = forceQuoted;
			// Text that already contains "=?" always goes out as encoded words, so a literal "=?"
			// cannot be read back as the start of one.
			bool encoded = text.IndexOf("=?") >= 0;
			bool folded = false;

			if (!encoded)
			{
				StringBuilder builder = new StringBuilder();
				int lastwhite = -1;
				int quotingCharsCount = 0;

				for (int i = 0; i < text.Length; i++)
				{
					char ch = text[i];

					if (ch == ' ' || ch == '\t')
					{
						lastwhite = builder.Length;
					}
					else if (ch < ' ' || ch > 127)
					{
						encoded = true;
						break;
					}
					else if (!allowToken)
					{
						if (ch == '"' || ch == '\\')
						{
							quoted = true;
							quotingCharsCount++;
						}
						else if (!quoted && !HeaderCharHelper.IsTokenChar(ch))
							quoted = true;
					}

					linepos++;

					// add escaping chars ('\'), quotes ('"') etc
					if (sw != null && linepos + quotingCharsCount >= charsPerLine)
					{
						// On the first overflow, when sw.L is set, the whole value is moved to a
						// fresh line once (sw.B below) instead of folding; the column is reduced
						// by what that line already used.
						if (!folded && sw.AtValueStart)
						{
							lastwhite = -1;
							linepos -= sw.Column;
							folded = true;
							builder.Append(ch);
							continue;
						}

						// Without whitespace to fold at, or when the value must be quoted, the
						// value falls back to encoded words.
						if (lastwhite == -1 || quoted)
						{
							encoded = true;
							break;
						}

						// fold
						builder.Insert(lastwhite, "\r\n");
						// The CRLF goes before the whitespace, which then opens the new line.
						// Example: length 80, whitespace at 70; after the insert the length is 82
						// and the column is 82 - 70 - 2 = 10.
						linepos = builder.Length - lastwhite - 2;
						lastwhite = -1;
					}

					builder.Append(ch);
				}

				// The folded builder is used only for plain output; quoted output writes the
				// unfolded text.
				if (!quoted && !encoded)
				{
					if (folded)
						sw.MoveToNewLine();
					text = builder.ToString();
				}
			}

			if (encoded)
			{
				EncodeWords(writer, text, charsPerLine);
			}
			else if (quoted)
			{
				writer.Write(HeaderCharHelper.Quote(text, '"', '"'));
			}
			else
			{
				writer.Write(text);
			}
		}

		/// <summary>
		/// Encodes the text using RFC 2047.
		/// </summary>
		/// <param name="writer">The TextWriter where the encoded header should be written.</param>
		/// <param name="text">The text to encode.</param>
		/// <param name="charsPerLine">The number of characters per line we should try to get (at most 96).</param>
		public static void EncodeWords(TextWriter writer, string text, int charsPerLine)
		{
			HeaderLineWriter sw = writer as HeaderLineWriter;

			System.Text.Encoding charSetEncoding;

			if (sw != null)
			{
				charSetEncoding = sw.Charset;
			}
			else
			{
				charSetEncoding = null;
			}

			byte[] source;
			charSetEncoding = HeaderCharHelper.ChooseCharset(charSetEncoding, null, text, out source);

			string charSet = charSetEncoding.WebName.ToLower(CultureInfo.InvariantCulture);

			var base64Data = Convert.ToBase64String(source, 0, source.Length);
			var qData = HeaderCharHelper.QEncode(source, 0, source.Length);
			string encoding;
			string data;
			bool isQEncoding;
			// Picks the shorter form; on a tie Q is used.
			if (base64Data.Length < qData.Length)
			{
				encoding = "B";
				data = base64Data;
				isQEncoding = false;
			}
			else
			{
				encoding = "Q";
				data = qData;
				isQEncoding = true;
			}

			if (sw == null)
			{
				writer.Write("=?");
				writer.Write(charSet);
				writer.Write("?");
				writer.Write(encoding);
				writer.Write("?");
				writer.Write(data);
				writer.Write("?=");
				return;
			}

			charsPerLine = Math.Min(96, charsPerLine); // must not exceed 96 (software can not decode a lot of encoded chars at the time)
			// Example: "utf-8" with "B" gives 96 - (8 + 5 + 1) = 82, which Encoder further caps at
			// 76.
			int maxEncChars = charsPerLine - (8 + charSet.Length + encoding.Length);

			Encoder encoder = new Encoder(text, charSetEncoding, isQEncoding, maxEncChars);
			bool stillInEncoding = false;
			string word = encoder.NextWord();
			// An empty first word means the first chunk is too long for the current line, so fold
			// before opening the encoded word.
			if (word.Length == 0)
			{
				sw.Fold('\t');
				word = encoder.NextWord();
			}

			while (word != null)
			{
				// An empty word closes the current encoded word so the next chunk starts a new
				// one.
				if (word.Length == 0)
				{
					word = encoder.NextWord();
					if (stillInEncoding)
					{
						writer.Write("?=");
						writer.Write(' ');
						stillInEncoding = false;
					}
					continue;
				}

				if (stillInEncoding)
				{
					if (sw.Column >= charsPerLine)
					{
						writer.Write("?=");
						stillInEncoding = false;

						sw.Fold('\t');
					}
				}
				else
				{
					// Folds before opening a word that would not fit on this line.
					if (sw.Column >= (maxEncChars - word.Length))
						sw.Fold('\t');
				}

				if (!stillInEncoding)
				{
					writer.Write("=?");
					writer.Write(charSet);
					writer.Write("?");
					writer.Write(encoding);
					writer.Write("?");
					stillInEncoding = true;

					writer.Write(word);
					word = encoder.NextWord();
				}
				else
				{
					writer.Write(word);
					word = encoder.NextWord();
				}
			}
			if (stillInEncoding)
				writer.Write("?=");
		}

		/// <summary>
		/// Unfolds the specified header value.
		/// </summary>
		/// <param name="value">An header value.</param>
		/// <returns>An unfolded value.</returns>
		public static string Unfold(string value)
		{
			// replace folding CRLFs with TAB
			value = value.Replace("\n\t", "\t");

			// remove folding CRLFs
			value = value.Replace("\n ", "\t");

			// remove dangling CRLFs
			value = value.Replace("\n", "");

			return value;
		}

		/// <summary>
		/// Encodes the fold for header.
		/// </summary>
		/// <param name="writer">The writer.</param>
		public static void WriteFold(TextWriter writer)
		{
			HeaderLineWriter sw = writer as HeaderLineWriter;

			if (sw == null)
			{
				writer.Write(' ');
				return;
			}

			sw.WriteSpaceOrFold(' ', '\t');
		}

		public static void WriteFolded(TextWriter writer, string value, int charsPerLine)
		{
			HeaderLineWriter sw = writer as HeaderLineWriter;

			int linepos;
			if (sw == null)
			{
				charsPerLine = int.MaxValue;
			}
			else
			{
				linepos = sw.Column;
			}

			// Each tab becomes a fold, or a space on a plain writer; empty parts are skipped, so
			// adjacent tabs give a single break.
			string[] parts = value.Split('\t');
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				if (part.Length == 0)
					continue;

				// add space or "\r\n\t" for folding, if needed
				if (i > 0)
				{
					if (sw == null)
					{
						writer.Write(' ');
					}
					else
					{
						writer.Write("\r\n\t");
					}
				}

				writer.Write(part);
			}
		}

		private class Encoder
		{
			private readonly System.Text.Encoder encoder;
			private readonly char[] _buff;
			private readonly byte[] _buff64;
			private int _pos;
			private string buffer;
			private readonly bool IsQEncode;
			private int maxCharsPerLine;

			/// <summary>
			/// Creates a new instance of Encoder.
			/// </summary>
			/// <param name="text">The text to encode.</param>
			/// <param name="charset">The character set encoding.</param>
			/// <param name="isQEncoding">Whether Q encoding is used instead of Base64.</param>
			/// <param name="charsPerLine">The maximum number of encoded characters per line.</param>
			public Encoder(string text, System.Text.Encoding charset, bool isQEncoding, int charsPerLine)
			{
				_buff = text.ToCharArray();
				encoder = charset.GetEncoder();
				IsQEncode = isQEncoding;
				_pos = 0;
				maxCharsPerLine = Math.Min(charsPerLine, 76);
				_buff64 = new byte[maxCharsPerLine * 2];
			}

			/// <summary>
			/// Returns next word that should be used in the encoded header.
			/// </summary>
			/// <returns>The next encoded word, an empty string to force a new line, or null at the end.</returns>
			public string NextWord()
			{
				if (buffer != null)
				{
					string str = buffer;
					buffer = null;
					return str;
				}

				if (_pos == _buff.Length)
					return null;

				int bytecount = 0;
				while (true)
				{

					// Flushing only on the last char keeps a surrogate pair together; the first
					// half yields no bytes and the loop continues.
					int res = encoder.GetBytes(_buff, _pos, 1, _buff64, bytecount, _pos < _buff.Length - 1);
					_pos += 1;
					bytecount += res;

					if (res > 0)
					{
						if (IsQEncode)
						{
							return HeaderCharHelper.QEncode(_buff64, 0, bytecount);
						}

						if (bytecount > maxCharsPerLine)
						{
							// Need to emit a return value but the remaining
							// string with the current enc value should be
							// returned on next call. Hence we store it.
							this.buffer = Convert.ToBase64String(_buff64, 0, bytecount);
							// we return an empty string to force next line
							return "";
						}

						// Chunks end on a multiple of 3 bytes, so only the last chunk carries
						// Base64 padding and chunks can be joined inside one encoded word.
						if ((bytecount % 3 == 0) || (_pos == _buff.Length))
						{
							// we ended on the line 
							break;
						}
					}
				}
				return Convert.ToBase64String(_buff64, 0, bytecount);
			}
		}
	}
}
