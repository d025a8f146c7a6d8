/// <summary>
/// Builds an operand node from the request only when the current token is the end of input or a
/// comma; any other token raises a resolution exception with a context-derived message.
/// </summary>
internal sealed class ArgumentParser : OptionBase
{
    public ArgumentParser(string identifier, int orderByColumn) : base(identifier, orderByColumn)
    {
    }
    internal override VisitableNode6 ParseOperand(bool descending, RouteRequest request)
    {
        if (HasMoreOperands(false))
        {
            throw new ResolutionException(ErrorMessages2.GetMessage(ParserContext.GetErrorCode()));
        }
        return new VisitableNode6(request);
    }
    internal override bool HasMoreOperands(bool paging)
    {
        // End and Comma are the only tokens that stop an operand, so any other current token
        // counts as another operand.
        return (ParserContext.CurrentToken().Kind != TokenKind.End) && (ParserContext.CurrentToken().Kind != TokenKind.Comma);
    }
}
