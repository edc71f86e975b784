/*
 * Keeps one TokenGroup's tokens in insertion order and reports each added token to that group via
 * UpdateVariables.
 */
using System.Collections;
using System.Collections.Generic;

namespace commComponents.Calculator.Parser
{
    /// <summary>
    /// the tokens of a group
    /// </summary>
    public class Tokens : IEnumerable<Token>
    {
        private List<Token> items = new List<Token>();
        private TokenGroup parent;

        public Tokens(TokenGroup Parent)
        {
            parent = Parent;
        }

        public void Add(Token tk)
        {
            items.Add(tk);
            // Called after the append, so the list already holds tk while the group updates its
            // variables.
            parent.UpdateVariables(tk);
        }

        public IEnumerator<Token> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
