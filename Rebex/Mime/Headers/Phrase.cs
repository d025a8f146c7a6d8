/*
 * Holds a list of header words and renders them as one string, with a space between words except
 * between two consecutive MimeAtom entries. ToString and Length apply that same rule, so the two
 * stay consistent. Parse builds a phrase from a reader by taking dots and file-name characters.
 * EncodeInternal passes the rendered text to HeaderEncoder.EncodeUnstructured with a 76-character
 * line limit.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;

using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
	[Serializable]
	internal class Phrase : IHeader
	{
		#region Constructors

		public Phrase(string source)
		{
			this._words = new ArrayList();
			this._words.Add(new Atom(source));
		}
		private Phrase(ArrayList source)
		{
			this._words = (ArrayList)source.Clone();
		}

		public Phrase()
		{
			this._words = new ArrayList();
		}

		#endregion

		#region IHeader Members

		public IHeader Clone()
		{
			return new Phrase(this._words);
		}

		#endregion

		#region Interface

		/// <summary>
		/// Atoms first pass through MimeAtom.Mimeize. Without a space, the whole phrase collapses
		/// into one Atom holding the joined text. For example, words "a" and "b" plus "c" become
		/// the single atom "a bc".
		/// </summary>
		public void Ownerize(Word word, bool withSpace)
		{
			if (word is Atom)
				word = MimeAtom.Mimeize(word);

			if (withSpace || _words.Count == 0)
				_words.Add(word);

			else
			{
				string atom = this.ToString() + word.ToString();
				_words.Clear();
				_words.Add(new Atom(atom));
			}
		}

		public int Length
		{
			get
			{
				if (_words.Count == 0)
					return 0;

				int length = 0;

				bool wasMimeAtom = false;
				for (int i = 0; i < _words.Count; i++)
				{
					Word w = (Word)_words[i];

					bool isMimeAtom = w is MimeAtom;
					// Counts the separator that ToString inserts. For example, the Atoms "a" and
					// "b" give 1 + 1 + 1 = 3, the length of "a b".
					if (i > 0 && (!isMimeAtom || !wasMimeAtom))
						length += 1;

					length += w.Length;
					wasMimeAtom = isMimeAtom;
				}

				return length;
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			bool wasMimeAtom = false;
			for(int i=0; i< _words.Count; i++)
			{
				Word w = (Word)_words[i];

				bool isMimeAtom = w is MimeAtom;
				if (i > 0 && (!isMimeAtom || !wasMimeAtom))
					sb.Append(' ');

				sb.Append(w.ToString());
				wasMimeAtom = isMimeAtom;
			}

			return sb.ToString();
		}

		/// <includeall/>
		public void Encode(TextWriter writer)
		{
			EncodeInternal(writer, false);
		}

		internal void EncodeInternal(TextWriter writer, bool encodeQuestionMarks)
		{
			if (_words.Count == 0)
				return;

			string str = ToString();
			HeaderEncoder.EncodeUnstructured(writer, str, false, encodeQuestionMarks, 76);
		}
		#endregion

		#region Body parsing

		/// <summary>
		/// Skips whitespace before each token; a dot is taken as its own Atom, and a run of
		/// file-name characters is read as a word.
		/// </summary>
		internal static Phrase Parse(ColumnSeparatedSourceTextReader reader)
		{
			Phrase dest = new Phrase();
			while (true)
			{
				reader.GoToNonWhiteSpace();
				if (reader.EOF)
					return dest;

				if (reader.NextChar == '.')
				{
					dest.Ownerize(new Atom("."), true);
					reader.GetChar();
					reader.GoToNonWhiteSpace();
				}
				else if (StringHelpers.IsMimeFileNameChar(reader.NextChar))
				{
					Word w = reader.GetNextWord();
					dest.Ownerize(w, true);
				}
				else
					break;
			}

			// A character that is neither a dot nor a file-name character ends the phrase and is
			// consumed; reaching EOF returns without consuming anything.
			reader.GetChar();
			return dest;
		}
		#endregion

		#region Fields

		private readonly ArrayList _words;

		#endregion
	}
}
