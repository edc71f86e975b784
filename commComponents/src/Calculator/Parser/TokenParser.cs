/*
 * Parses an expression in one pass over its characters, with a state machine that alternates
 * between expecting an operand and expecting an operator. Operands go straight into the RPN queue,
 * while operators, parentheses and function starts wait on a stack until precedence moves them
 * out, leaving the queue in postfix order for Evaluator. Every item is also kept in TokenItems in
 * source order, and iif and regulator get queued delimiters with jump indexes. Check then
 * simulates the stack depth the queue needs, and any error message leaves the queue empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using commComponents.Calculator.Functions;
using Msg = commComponents.Resources.Token;

namespace commComponents.Calculator.Parser
{
    /// <summary>
    /// an expression parsed into its items, its RPN queue and its variables.
    /// Syntax: [var :=] expr [;]  with numbers, "text", 'text', true, false, null, variables (name or [any name]),
    /// functions, operators || &amp;&amp; = == &lt;&gt; != &lt; &gt; &lt;= &gt;= + - * / % and unary -, comments /* */ and //
    /// </summary>
    public class Token
    {
        // binary operators, lowest precedence first; unary minus is above all
        private static readonly string[] levels = { " || ", " && ", " = == <> != ", " < > <= >= ", " + - ", " * / % " };

        /// <summary>
        /// Every item in source order, including parentheses, function starts and non-iif
        /// delimiters that never reach the queue.
        /// </summary>
        private TokenItems tokenItems;
        private Queue<TokenItem> rpnQueue = new Queue<TokenItem>();
        private Variables variables = new Variables();

        public Token(string expression)
        {
            tokenItems = new TokenItems(this);
            // A null expression is read as empty, and on error the queue is emptied so that
            // Evaluator reports LastErrorMessage instead.
            LastErrorMessage = Parse(expression ?? "");
            if (LastErrorMessage != "")
                rpnQueue.Clear();
        }

        public TokenItems TokenItems
        {
            get { return tokenItems; }
        }

        /// <summary>
        /// the items in evaluation (postfix) order; empty if the expression is empty or wrong
        /// </summary>
        public Queue<TokenItem> RPNQueue
        {
            get { return rpnQueue; }
        }

        public Variables Variables
        {
            get { return variables; }
        }

        public string LastErrorMessage { get; set; }

        public string LastEvaluationResult { get; internal set; }

        private static int Level(string op)
        {
            // Level is the group's index plus one, or 0 for anything that is not a binary
            // operator; the spaces around each name keep "=" from matching inside "==" or "<=":
            // Level("*") is 6, Level("||") is 1 and Level("&") is 0.
            return Array.FindIndex(levels, l => l.Contains(" " + op + " ")) + 1;
        }

        private TokenItem Add(string name, TokenType type, TokenDataType dataType, bool toQueue)
        {
            TokenItem it = new TokenItem(name, type, dataType);
            tokenItems.Add(it);
            if (toQueue)
                rpnQueue.Enqueue(it);
            return it;
        }

        // moves operators from the stack to the queue down to the first parenthesis or function
        private void PopOperators(Stack<TokenItem> stack, int level)
        {
            // Unary minus ranks 7, above every binary level, so -2 * 3 negates before multiplying.
            // Popping on equal levels makes operators left-associative: in 8 - 3 - 2 the first
            // minus leaves before the second is pushed, giving 8 3 - 2 -, which is 3. Level 0
            // empties all operators down to the nearest parenthesis or function start.
            while (stack.Count > 0 && stack.Peek().TokenItemType == TokenType.Token_Operator
                && (stack.Peek().Arguments == 1 ? 7 : Level(stack.Peek().TokenName)) >= level)
                rpnQueue.Enqueue(stack.Pop());
        }

        /// <returns>the error message, "" if the expression is right</returns>
        private string Parse(string s)
        {
            Stack<TokenItem> stack = new Stack<TokenItem>();
            // Parse_State_Operator follows a finished operand. Parse_State_OperandFunction follows
            // "(" or "name(" and, like Parse_State_Operand, expects an operand, but it also lets
            // ")" close at once with zero arguments.
            ParseState state = ParseState.Parse_State_Operand;
            string assign = null;
            bool ended = false;
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '/' && i + 1 < s.Length && (s[i + 1] == '*' || s[i + 1] == '/'))
                {
                    bool block = s[i + 1] == '*';
                    int e = block ? s.IndexOf("*/", i + 2) : s.IndexOf('\n', i);
                    if (e < 0 && block)
                        return Msg.Error_comment_mism;
                    i = e < 0 ? s.Length : e + (block ? 2 : 1);
                    continue;
                }
                if (ended)
                    return Msg.Error_rule_end;
                bool operand = state != ParseState.Parse_State_Operator;
                // An operand where an operator belongs gets Error_space when whitespace precedes
                // it, as in "x 1", and Error_save_syntax otherwise.
                string misplaced = i > 0 && char.IsWhiteSpace(s[i - 1]) ? Msg.Error_space : Msg.Error_save_syntax;
                if (c == '"' || c == '\'')
                {
                    if (!operand)
                        return c == '"' ? Msg.Error_doublequote : Msg.Error_quote_handling;
                    // A literal runs to the next quote of the same kind with no escapes, so "it's"
                    // may hold the other quote; it is stored without its quotes.
                    int e = s.IndexOf(c, i + 1);
                    if (e < 0)
                        return c == '"' ? Msg.Error_doublequote_mism : Msg.Error_quote_mism;
                    Add(s.Substring(i + 1, e - i - 1), TokenType.Token_Operand, TokenDataType.Token_DataType_String, true);
                    i = e + 1;
                    state = ParseState.Parse_State_Operator;
                }
                else if (c == '[')
                {
                    if (!operand)
                        return Msg.Error_square;
                    // A bracketed name ends at the first "]", may hold spaces and is trimmed, so
                    // "[ my var ]" is the variable "my var"; a "[" before the "]" is an error.
                    int e = s.IndexOfAny(new[] { '[', ']' }, i + 1);
                    if (e < 0)
                        return Msg.Error_close_square;
                    if (s[e] == '[')
                        return Msg.Error_square;
                    string name = s.Substring(i + 1, e - i - 1).Trim();
                    if (name == "")
                        return Msg.Error_variable;
                    AddVariable(name);
                    i = e + 1;
                    state = ParseState.Parse_State_Operator;
                }
                else if (c == ']')
                    return Msg.Error_open_square;
                else if (char.IsDigit(c) || c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1]))
                {
                    if (!operand)
                        return misplaced;
                    int e = i;
                    // Letters and extra dots are taken too, so "3px", "1.2.3" and "1e5" are read
                    // whole and then rejected by TryParse, which allows only a decimal point.
                    while (e < s.Length && (char.IsLetterOrDigit(s[e]) || s[e] == '.' || s[e] == '_'))
                        e++;
                    string num = s.Substring(i, e - i);
                    double d;
                    if (!double.TryParse(num, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d))
                        return Msg.Error_save_token;
                    Add(num, TokenType.Token_Operand, num.Contains(".") ? TokenDataType.Token_DataType_Double : TokenDataType.Token_DataType_Int, true);
                    i = e;
                    state = ParseState.Parse_State_Operator;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    if (!operand)
                        return misplaced;
                    int e = i;
                    while (e < s.Length && (char.IsLetterOrDigit(s[e]) || s[e] == '_'))
                        e++;
                    // Variables keep their case, while functions and keywords match lowercased, so
                    // "TRUE", "Null" and "IIF (" are recognized; whitespace before "(" still makes
                    // a call.
                    string name = s.Substring(i, e - i), lower = name.ToLowerInvariant();
                    while (e < s.Length && char.IsWhiteSpace(s[e]))
                        e++;
                    i = e;
                    state = ParseState.Parse_State_Operator;
                    if (e < s.Length && s[e] == '(')
                    {
                        if (!OperandFunctions.Arity.ContainsKey(lower))
                            return Msg.Error_token_nfound;
                        // The function start only waits on the stack, counting commas into
                        // Arguments for the check at its closing parenthesis.
                        stack.Push(Add(lower, TokenType.Token_Operand_Function_Start, TokenDataType.Token_DataType_None, false));
                        i = e + 1;
                        state = ParseState.Parse_State_OperandFunction;
                    }
                    else if (lower == "true" || lower == "false")
                        Add(lower, TokenType.Token_Operand, TokenDataType.Token_DataType_Boolean, true);
                    else if (lower == "null")
                        Add(lower, TokenType.Token_Operand, TokenDataType.Token_DataType_NULL, true);
                    else
                        AddVariable(name);
                }
                else if (c == '(')
                {
                    // An operand directly before "(" is an error, so "2(3)" is rejected rather
                    // than multiplied.
                    if (!operand)
                        return Msg.Error_open_par;
                    stack.Push(Add("(", TokenType.Token_Open_Parenthesis, TokenDataType.Token_DataType_None, false));
                    i++;
                    state = ParseState.Parse_State_OperandFunction;
                }
                else if (c == ')')
                {
                    PopOperators(stack, 0);
                    if (stack.Count == 0)
                        return Msg.Error_par_mism;
                    // A close right after an operator or comma is an error: "f(a,)" gets
                    // Error_comma_2 and "(1+)" gets Error_save_syntax.
                    if (state == ParseState.Parse_State_Operand)
                        return tokenItems[tokenItems.Count - 1].TokenItemType == TokenType.Token_Operand_Function_Delimiter ? Msg.Error_comma_2 : Msg.Error_save_syntax;
                    TokenItem open = stack.Pop();
                    if (open.TokenItemType == TokenType.Token_Open_Parenthesis)
                        Add(")", TokenType.Token_Close_Parenthesis, TokenDataType.Token_DataType_None, false);
                    else
                    {
                        // Each comma counted one argument and the close adds the last one, or sets
                        // 0 right after "(": round(x, 2) gives 1 + 1 = 2, abs() gives 0 and fails,
                        // and the message shows mid's range 2 to 3 as "2+".
                        int args = open.Arguments = state == ParseState.Parse_State_OperandFunction ? 0 : open.Arguments + 1;
                        int[] arity = OperandFunctions.Arity[open.TokenName];
                        if (args < arity[0] || args > arity[1])
                            return string.Format(Msg.Error_opfunct_mism_2, open.TokenName, " " + open.TokenName, args,
                                arity[0] == arity[1] ? "" + arity[0] : arity[0] + "+");
                        bool iif = OperandFunctions.IsIif(open.TokenName);
                        // The delimiter after the true branch jumps to the last queued item, the
                        // end of the false branch; no stop is queued for iif, so the chosen
                        // branch's value stands for the call.
                        if (iif)
                            open.Link.Jump = rpnQueue.Count - 1;
                        Add(open.TokenName, TokenType.Token_Operand_Function_Stop, TokenDataType.Token_DataType_None, !iif).Arguments = args;
                    }
                    i++;
                    state = ParseState.Parse_State_Operator;
                }
                else if (c == ',')
                {
                    PopOperators(stack, 0);
                    // A comma is valid only directly inside a function call: "(1, 2)" is an error,
                    // and so is a comma right after "(" or after another comma.
                    if (stack.Count == 0 || stack.Peek().TokenItemType != TokenType.Token_Operand_Function_Start)
                        return Msg.Error_comma;
                    if (operand)
                        return Msg.Error_comma_2;
                    TokenItem fn = stack.Peek();
                    fn.Arguments++;
                    // IIF: a delimiter ends the condition (jumps to the false branch) and one ends the true branch (jumps past the false one)
                    bool iif = OperandFunctions.IsIif(fn.TokenName) && fn.Arguments <= 2;
                    // Only the first two commas of an iif are queued. The first delimiter pops the
                    // condition and jumps when it is false; the second always jumps and sets the
                    // first one's Jump to its own index. For iif(c, x, y), queued as c D1 x D2 y,
                    // D1.Jump is 3, so the false path resumes at y.
                    TokenItem delim = Add(",", TokenType.Token_Operand_Function_Delimiter, TokenDataType.Token_DataType_None, iif);
                    if (iif)
                    {
                        delim.ShortCircuit = fn.Arguments == 1 ? IIFShortCircuitState.ShortCircuit_True : IIFShortCircuitState.ShortCircuit_False;
                        if (fn.Link != null)
                            fn.Link.Jump = rpnQueue.Count - 1;
                        fn.Link = delim;
                    }
                    i++;
                    state = ParseState.Parse_State_Operand;
                }
                else if (c == ';')
                {
                    ended = true;
                    i++;
                }
                else if (c == ':')
                {
                    if (i + 1 >= s.Length || s[i + 1] != '=')
                        return Msg.Error_colon;
                    if (assign != null)
                        return Msg.Error_assign_mism;
                    // ":=" is valid only after a single variable at the very start, as in "x := a
                    // + 1" or "[my var] := 2". That variable becomes the assignment start and
                    // leaves the queue, and its stop is queued after the whole right side.
                    if (tokenItems.Count != 1 || tokenItems[0].TokenItemDataType != TokenDataType.Token_DataType_Variable)
                        return Msg.Error_assign;
                    tokenItems[0].TokenItemType = TokenType.Token_Assignemt_Start;
                    assign = tokenItems[0].TokenName;
                    rpnQueue.Clear();
                    i += 2;
                    state = ParseState.Parse_State_Operand;
                }
                else
                {
                    // Two-character operators are tried first so that "<=" is not read as "<" then
                    // "="; "a=-1" reads "=" and then a unary "-", because "=-" is no operator.
                    string op = i + 1 < s.Length && Level(s.Substring(i, 2)) > 0 ? s.Substring(i, 2) : c.ToString();
                    if (Level(op) == 0)
                        return Msg.Error_open;
                    // In operand position only "-" is allowed, as unary minus, so "+5" or "*2" is
                    // an error.
                    if (operand && op != "-")
                        return Msg.Error_save_syntax;
                    // A binary operator first moves out waiting operators of equal or higher
                    // level, while a unary one is pushed without popping.
                    if (!operand)
                        PopOperators(stack, Level(op));
                    stack.Push(Add(op, TokenType.Token_Operator, TokenDataType.Token_DataType_None, false));
                    stack.Peek().Arguments = operand ? 1 : 2;
                    i += op.Length;
                    state = ParseState.Parse_State_Operand;
                }
            }
            PopOperators(stack, 0);
            if (stack.Count > 0)
                return Msg.Error_par_mism;
            if (assign != null)
                Add(assign, TokenType.Token_Assignment_Stop, TokenDataType.Token_DataType_Variable, true);
            return Check();
        }

        private void AddVariable(string name)
        {
            if (!variables.VariableExists(name))
                variables.Add(name);
            Add(name, TokenType.Token_Operand, TokenDataType.Token_DataType_Variable, true);
        }

        // counts the values the queue leaves on the evaluation stack
        private string Check()
        {
            int depth = 0;
            foreach (TokenItem it in rpnQueue)
            {
                // Operators and function stops need their Arguments, and delimiters and assignment
                // stops need one value.
                int need = it.TokenItemType == TokenType.Token_Operand ? 0 : it.TokenItemType == TokenType.Token_Operator ? it.Arguments
                    : it.TokenItemType == TokenType.Token_Operand_Function_Stop ? it.Arguments : 1;
                // Too few values: "x :=" with nothing after it fails at the assignment stop with
                // Error_assign.
                if (depth < need)
                    return it.TokenItemType == TokenType.Token_Operator ? string.Format(Msg.Error_opfunct_mism, it.TokenName, depth, need)
                        : it.TokenItemType == TokenType.Token_Assignment_Stop ? Msg.Error_assign
                        : string.Format(Msg.Error_opfunct_mism_2, it.TokenName, " " + it.TokenName, depth, need);
                // Operands add one and operators and stops push one result back. Both iif
                // delimiters subtract one, though only the first pops at run time, so that the two
                // branches, of which just one runs, count as one value: c D1 x D2 y goes 1, 0, 1,
                // 0, 1. An assignment stop keeps its value.
                if (it.TokenItemType != TokenType.Token_Assignment_Stop)
                    depth += it.TokenItemType == TokenType.Token_Operand ? 1 : it.TokenItemType == TokenType.Token_Operand_Function_Delimiter ? -1 : 1 - need;
            }
            // More than one value left is an error; none, as from an empty expression, is
            // accepted.
            return depth > 1 ? Msg.Error_rpn_queue : "";
        }
    }
}
