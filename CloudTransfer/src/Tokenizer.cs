/*
 * Reads characters one at a time and groups consecutive characters of the same class into tokens,
 * with one token of lookahead. Subclasses supply ClassifyChar. AdvanceToken builds the next token,
 * and TryPeekToken fetches one ahead without changing the current token.
 */
using System.IO;
using System.Text;

/// <summary>
/// Splits text read from a reader into tokens of characters of the same class.
/// </summary>
internal abstract class Tokenizer
{
    private TextReader reader;
    private IToken current;
    private IToken peeked;

    /// <summary>
    /// Classifies a character; returns true when the character ends the current token.
    /// </summary>
    protected abstract bool ClassifyChar(char character, int? currentType, out int characterType);

    protected Tokenizer(TextReader reader)
    {
        this.reader = reader;
    }

    public IToken GetCurrent()
    {
        return this.current;
    }

    public bool TryPeekToken(out IToken token)
    {
        if (this.peeked != null)
        {
            token = this.peeked;
            return true;
        }

        // Advancing overwrites current, so it is saved and restored. The fetched token waits in
        // peeked, and later peeks or the next AdvanceToken return it without reading input again.
        IToken saved = this.current;
        if (this.AdvanceToken())
        {
            this.peeked = this.current;
            token = this.current;
            this.current = saved;
            return true;
        }

        this.peeked = null;
        token = null;
        this.current = saved;
        return false;
    }

    public bool AdvanceToken()
    {
        if (this.peeked != null)
        {
            this.current = this.peeked;
            this.peeked = null;
            return true;
        }

        IToken previous = this.GetCurrent();
        int? tokenType = null;
        StringBuilder text = null;
        bool done = false;
        int next;
        while (!done && (next = this.reader.Peek()) >= 0)
        {
            char character = (char)next;
            int characterType;
            done = this.ClassifyChar(character, tokenType, out characterType);
            // The first character always starts a token and is consumed. A later character of
            // another class is left unread to begin the next token, and a true from ClassifyChar
            // ends the token. With letters and digits in different classes, ab12 gives ab and then
            // 12.
            if (!tokenType.HasValue)
            {
                tokenType = characterType;
                text = new StringBuilder();
                text.Append(character);
                this.reader.Read();
            }
            else if (tokenType == characterType)
            {
                text.Append(character);
                this.reader.Read();
            }
            else
            {
                done = true;
            }
        }

        if (tokenType.HasValue)
        {
            IToken token = new IToken();
            token.SetText(text.ToString());
            token.SetType(tokenType.Value);
            this.current = token;
        }

        // At end of input no token is built and current stays as it was, so the result is false;
        // before the first token, GetCurrent returns null.
        return !object.ReferenceEquals(previous, this.current);
    }
}
