/// <summary>
/// Immutable element for a binary operation: an operator name and left and right bdf operands.
/// Name, style and layout go to ElementBase, and everything is fixed in the constructor and read
/// only through getters.
/// </summary>
internal sealed class TwoOperandExpression : ElementBase
{
    public TwoOperandExpression(string name, string operatorName, bdf leftOperand, bdf rightOperand, ElementStyle style, ElementLayout layout) : base(name, style, layout)
    {
        this.operatorName = operatorName;
        this.leftOperand = leftOperand;
        this.rightOperand = rightOperand;
    }

    public string GetOperatorName()
    {
        return operatorName;
    }

    public bdf GetLeftOperand()
    {
        return leftOperand;
    }

    public bdf GetRightOperand()
    {
        return rightOperand;
    }

    private readonly string operatorName;
    private readonly bdf leftOperand;
    private readonly bdf rightOperand;
}
