/*
 * Runs a parsed token's RPN queue on a stack of values. Operands push literals or the current text
 * of their variable, converted by FromText. Operators and function stops pop their operands and
 * push the result, iif delimiters move the read index, and an assignment stop writes the top value
 * into its variable. The single value left is returned as text, and any exception thrown becomes
 * the error message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using commComponents.Calculator.Functions;
using Msg = commComponents.Resources.Token;

namespace commComponents.Calculator.Parser
{
    /// <summary>
    /// evaluates the RPN queue of a token with the values of its variables
    /// </summary>
    public class Evaluator
    {
        private Token token;

        public Evaluator(Token tk)
        {
            token = tk;
        }

        /// <returns>false if the token has a parse error or fails to evaluate (errorMessage tells why)</returns>
        public bool Evaluate(out string result, out string errorMessage)
        {
            result = "";
            // An empty queue means either an empty expression, which succeeds with result "", or a
            // parse error, whose message is reported.
            errorMessage = token.RPNQueue.Count == 0 ? token.LastErrorMessage ?? "" : "";
            TokenItem[] q = token.RPNQueue.ToArray();
            Stack<object> stack = new Stack<object>();
            try
            {
                for (int i = 0; i < q.Length; i++)
                {
                    TokenItem it = q[i];
                    switch (it.TokenItemType)
                    {
                        case TokenType.Token_Operand:
                            stack.Push(Value(it));
                            break;
                        case TokenType.Token_Operator:
                            object b = stack.Pop();
                            // Unary minus negates one value; otherwise b is the right operand
                            // because it was pushed last, and the second Pop gives the left one.
                            stack.Push(it.Arguments == 1 ? -OperandFunctions.Num(b) : OperandFunctions.Operate(it.TokenName, stack.Pop(), b));
                            break;
                        // For iif(c, x, y) the queue is c D1 x D2 y at indexes 0 to 4, with
                        // D1.Jump 3 and D2.Jump 4: a false c sets i to 3, so the loop resumes at
                        // y, while a true c runs x and D2 then skips past y.
                        case TokenType.Token_Operand_Function_Delimiter:
                            // IIF: after the condition jump to the false branch if it is false, after the true branch jump past the false one
                            if (it.ShortCircuit == IIFShortCircuitState.ShortCircuit_False || !OperandFunctions.Bool(stack.Pop()))
                                i = it.Jump;
                            break;
                        case TokenType.Token_Operand_Function_Stop:
                            object[] args = new object[it.Arguments];
                            // Filled from the back so that args[0] is the first argument.
                            for (int n = args.Length - 1; n >= 0; n--)
                                args[n] = stack.Pop();
                            stack.Push(OperandFunctions.Call(it.TokenName, args));
                            break;
                        case TokenType.Token_Assignment_Stop:
                            // Peek leaves the value on the stack, so the assigned value is also
                            // the result; it is stored as text.
                            token.Variables[it.TokenName].VariableValue = OperandFunctions.Text(stack.Peek());
                            break;
                    }
                }
                if (stack.Count > 1)
                    errorMessage = Msg.Error_rpn_stack;
                else if (stack.Count == 1)
                    result = OperandFunctions.Text(stack.Pop());
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            // result is set only after the whole queue has run, so a failed evaluation stores "".
            token.LastEvaluationResult = result;
            return errorMessage == "";
        }

        private object Value(TokenItem it)
        {
            switch (it.TokenItemDataType)
            {
                case TokenDataType.Token_DataType_Variable: return OperandFunctions.FromText(token.Variables[it.TokenName].VariableValue);
                case TokenDataType.Token_DataType_String: return it.TokenName;
                case TokenDataType.Token_DataType_Boolean: return it.TokenName == "true";
                case TokenDataType.Token_DataType_NULL: return null;
            }
            return double.Parse(it.TokenName, CultureInfo.InvariantCulture);
        }
    }
}
