namespace commComponents.Calculator.Parser
{
    /// <summary>
    /// one item of a parsed expression: operand, operator, parenthesis, function part or assignment
    /// </summary>
    public class TokenItem
    {
        internal TokenItems parent;
        internal int Jump;          // RPN index an IIF delimiter jumps to
        internal TokenItem Link;    // while parsing: the IIF delimiter waiting for its jump

        public TokenItem(string name, TokenType type, TokenDataType dataType)
        {
            TokenName = name;
            TokenItemType = type;
            TokenItemDataType = dataType;
        }

        public string TokenName { get; private set; }
        public TokenType TokenItemType { get; internal set; }
        public TokenDataType TokenItemDataType { get; private set; }
        /// <summary>operands an operator or function takes</summary>
        public int Arguments { get; internal set; }
        public IIFShortCircuitState ShortCircuit { get; internal set; }

        public override string ToString()
        {
            return TokenName;
        }
    }
}
