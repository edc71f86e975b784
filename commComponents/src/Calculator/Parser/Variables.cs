/*
 * Holds named variables in insertion order and finds them by name, ignoring case; VariableExists
 * is just a lookup that tests for null, and Add starts each variable with a null value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace commComponents.Calculator.Parser
{
    public class Variable
    {
        public Variable(string name)
        {
            VariableName = name;
        }

        public string VariableName { get; private set; }
        /// <summary>the value as text; null is the NULL value</summary>
        public string VariableValue { get; set; }
    }

    /// <summary>
    /// variables by name, case-insensitive
    /// </summary>
    public class Variables : IEnumerable<Variable>
    {
        private List<Variable> items = new List<Variable>();

        public bool VariableExists(string name)
        {
            return this[name] != null;
        }

        public void Add(string name)
        {
            // No duplicate check: adding "x" after "X" keeps both, and lookups always return the
            // earlier one.
            items.Add(new Variable(name));
        }

        public Variable this[string name]
        {
            // List.Find returns the first match, or null when there is none, which VariableExists
            // relies on.
            get { return items.Find(v => string.Equals(v.VariableName, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator<Variable> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
