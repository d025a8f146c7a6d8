/*
 * Parses an optional parenthesized list of named options into a VisitableNode6. ParseOptions reads
 * each option name and dispatches on it. Most options call ReadOptionValue, which takes the raw
 * source text after '=' up to a ';' or the list's closing ')' and advances the tokens past it. Two
 * options hand off to the nested parsers instead. Values collect in locals and go to the node
 * together; when no '(' follows, IsClauseEnd judges the token found instead.
 */
#region

using System.Linq;

#endregion

internal sealed class OptionsClauseParser : OptionBase
{
    public OptionsClauseParser(string name, int id) : base(name, id)
    {
    }

    /// <summary>
    /// A local stays null unless its option appears, and an option given twice keeps its last
    /// value. The list's closing ')' is not consumed here.
    /// </summary>
    internal override VisitableNode6 ParseOptions(bool nested, RouteRequest request)
    {
        ParsedClause clause = null;
        SourceItem item = null;
        VisitableNode15 nestedClause = null;
        VisitableNode5 nestedOption = null;
        long? firstNumber = null;
        long? secondNumber = null;
        ClauseFlag? flag = null;

        if (ParserContext.CurrentToken().Kind == TokenKind.OpenParen)
        {
            while (ParserContext.PeekToken().Kind != TokenKind.CloseParen)
            {
                string name = ParserContext.Advance().Value;

                if (name == StringLookup.GetString(-588456829))
                {
                    // Each branch advances once more before reading, since ReadOptionValue
                    // requires '=' as the current token.
                    ParserContext.Advance();
                    string clauseText = ReadOptionValue();
                    ClauseFactory factory = new ClauseFactory(GetParseContext());
                    clause = factory.ParseClause(clauseText);
                }
                else if (name == StringLookup.GetString(-588456819))
                {
                    ParserContext.Advance();
                    string itemText = ReadOptionValue();
                    ClauseFactory factory = new ClauseFactory(GetParseContext());
                    // Single throws unless the text parses to exactly one item.
                    item = factory.ParseItems(itemText).Single();
                }
                else if (name == StringLookup.GetString(-588456804))
                {
                    ParserContext.Advance();
                    string numberText = ReadOptionValue();
                    long number;
                    // TryParse rejects decimals, empty text and values outside the long range:
                    // "12" gives 12, but "1.5" throws with the text in the message.
                    if (!long.TryParse(numberText, out number))
                    {
                        throw new ResolutionException(ErrorMessages2.InvalidFirstNumber(numberText));
                    }
                    firstNumber = number;
                }
                else if (name == StringLookup.GetString(-588457109))
                {
                    ParserContext.Advance();
                    string numberText = ReadOptionValue();
                    long number;
                    if (!long.TryParse(numberText, out number))
                    {
                        throw new ResolutionException(ErrorMessages2.InvalidSecondNumber(numberText));
                    }
                    secondNumber = number;
                }
                else if (name == StringLookup.GetString(-588457097))
                {
                    ParserContext.Advance();
                    string flagText = ReadOptionValue();
                    // The value must equal one of two looked-up strings exactly; anything else is
                    // reported with the parser's text.
                    if (flagText == StringLookup.GetString(-588457132))
                    {
                        flag = ClauseFlag.Primary;
                    }
                    else if (flagText == StringLookup.GetString(-588457181))
                    {
                        flag = ClauseFlag.Secondary;
                    }
                    else
                    {
                        throw new ResolutionException(ErrorMessages2.UnexpectedToken(ParserContext.GetText()));
                    }
                }
                else if (name == StringLookup.GetString(-588461059))
                {
                    ParserContext.Advance();
                    // These two options skip ReadOptionValue and are read by the nested parsers
                    // straight after the name.
                    nestedClause = ParseNestedClause();
                }
                else if (name == StringLookup.GetString(-588457142))
                {
                    ParserContext.Advance();
                    nestedOption = ParseNestedOption();
                }
                else
                {
                    throw new ResolutionException(ErrorMessages2.UnexpectedToken(ParserContext.GetText()));
                }
            }
        }
        else if (IsClauseEnd(nested))
        {
            throw new ResolutionException(ErrorMessages2.UnexpectedToken(ParserContext.GetText()));
        }

        return new VisitableNode6(request, clause, item, firstNumber, secondNumber, flag, nestedClause, nestedOption);
    }

    /// <summary>
    /// Returns true when the current token is neither End nor Comma, and, when allowSemiColon is
    /// set, not SemiColon either; ParseOptions passes its nested flag here.
    /// </summary>
    internal override bool IsClauseEnd(bool allowSemiColon)
    {
        if (!allowSemiColon)
        {
            return ParserContext.CurrentToken().Kind != TokenKind.End
                && ParserContext.CurrentToken().Kind != TokenKind.Comma;
        }

        return ParserContext.CurrentToken().Kind != TokenKind.End
            && ParserContext.CurrentToken().Kind != TokenKind.Comma
            && ParserContext.CurrentToken().Kind != TokenKind.SemiColon;
    }

    private string ReadOptionValue()
    {
        // The value text starts at the parser position reached after stepping past '='.
        if (ParserContext.CurrentToken().Kind != TokenKind.Equal)
        {
            throw new ResolutionException(ErrorMessages2.UnexpectedToken(ParserContext.GetText()));
        }

        ParserContext.Advance();
        // The value is raw source text from the current position, not token text. For example, "a
        // b;c" gives "a b". Without a ';', the value ends before the ')' closing the list.
        string value = ParserContext.GetText().Substring(ParserContext.GetPosition());
        value = value.Split(';').First();

        // Skips the value's tokens and then the ';' itself; the last value may instead end at the
        // closing parenthesis of the list, which is left for the caller. Parentheses opened inside
        // the value are skipped with it.
        int depth = 0;
        // A ';' ends the scan even inside parentheses, matching the Split above; depth only keeps
        // a nested ')' from ending it.
        while (ParserContext.PeekToken().Kind != TokenKind.SemiColon
            && (depth > 0 || ParserContext.PeekToken().Kind != TokenKind.CloseParen)
            && ParserContext.PeekToken().Kind != TokenKind.End)
        {
            TokenKind kind = ParserContext.Advance().Kind;
            if (kind == TokenKind.OpenParen)
            {
                depth++;
            }
            else if (kind == TokenKind.CloseParen)
            {
                depth--;
            }
        }

        // When the value ended at ';', Split has already cut the text, so only the ')' case needs
        // trimming.
        if (ParserContext.PeekToken().Kind == TokenKind.SemiColon)
        {
            ParserContext.Advance();
        }
        else
        {
            // The text is cut at the ')' that closes the list, not at one closing a nested '('.
            int end = 0;
            int open = 0;
            // For "f(x)) z" the '(' raises open to 1 and the first ')' lowers it to 0, so the loop
            // stops at index 4, giving "f(x)"; with no closing ')' the whole text is kept.
            while (end < value.Length && (value[end] != ')' || open > 0))
            {
                if (value[end] == '(')
                {
                    open++;
                }
                else if (value[end] == ')')
                {
                    open--;
                }
                end++;
            }
            value = value.Substring(0, end);
        }
        return value;
    }
}
