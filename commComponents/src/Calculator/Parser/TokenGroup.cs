using System.Text.RegularExpressions;

namespace commComponents.Calculator.Parser
{
    /// <summary>
    /// rappresenta un gruppo di token
    /// </summary>
    public class TokenGroup
    {
        private Tokens tokens;
        private Variables variables;

        public TokenGroup()
        {
            tokens = new Tokens(this);
            variables = new Variables();
        }

        /// <summary>
        /// Gets the Tokens of a group
        /// </summary>
        public Tokens Tokens
        {
            get { return tokens; }
        }

        /// <summary>
        /// Gets the Variables of a Group
        /// </summary>
        public Variables Variables
        {
            get { return variables; }
        }

        #region Internal Members - For internal use
        internal void UpdateVariables(Token tk)
        {
            foreach (Variable v in tk.Variables)
            {
                if (!variables.VariableExists(v.VariableName))
                    variables.Add(v.VariableName);
            }
        }
        #endregion

        /// <summary>
        /// Evaluates een group
        /// </summary>
        /// <returns>True if at least one token failed to evaluate, false otherwise</returns>
        public bool EvaluateGroup()
        {
            string result = "";
            string errorMessage = "";
            bool anyFailed = false;
            //We iterate throug all tokens
            foreach (Token tk in tokens)
            {
                foreach (Variable v in tk.Variables)
                {
                    //we chech if Variable exists and updates its value
                    if (variables.VariableExists(v.VariableName)) {
                        v.VariableValue = variables[v.VariableName].VariableValue;
                    }
                }

                if (tk.TokenItems.Count > 0 && tk.RPNQueue.Count > 0)
                {
                    //if we have some tokens to evaluate (original expression is not empty i,e "() as expression)
                    tk.LastErrorMessage = "";
                }

                Evaluator ev = new Evaluator(tk);
                if (!ev.Evaluate(out result, out errorMessage))
                {
                    tk.LastErrorMessage = errorMessage;
                    anyFailed = true;
                }
            }
            return anyFailed;
        }

    }
}
