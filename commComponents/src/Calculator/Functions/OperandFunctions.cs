/*
 * Values in expressions are double, string, bool or null, and these helpers combine and convert
 * them. The parser checks argument counts against Arity and gives the IsIif functions jump
 * delimiters. The evaluator passes Call a function's evaluated arguments and passes Operate the
 * two operands of each binary operator. Num and Bool throw InvalidCastException with a readable
 * message, which the evaluator reports, and FromText turns a variable's stored text back into a
 * typed value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace commComponents.Calculator.Functions
{
    /// <summary>
    /// the functions and operators of the expressions (see FunctionsDesc) and the conversions of their values:
    /// double, string, bool or null (NULL)
    /// </summary>
    internal static class OperandFunctions
    {
        /// <summary>minimum and maximum number of arguments by function name</summary>
        internal static readonly Dictionary<string, int[]> Arity = new Dictionary<string, int[]>
        {
            { "abs", new[] { 1, 1 } }, { "avg", new[] { 1, int.MaxValue } }, { "between", new[] { 3, 3 } },
            { "cos", new[] { 1, 1 } }, { "iif", new[] { 3, 3 } }, { "isbitclear", new[] { 2, 2 } },
            { "isbitset", new[] { 2, 2 } }, { "isfalseornull", new[] { 1, 1 } }, { "isnullorempty", new[] { 1, 1 } },
            { "istrueornull", new[] { 1, 1 } }, { "mid", new[] { 2, 3 } }, { "not", new[] { 1, 1 } },
            { "numericmax", new[] { 1, int.MaxValue } }, { "numericmin", new[] { 1, int.MaxValue } }, { "regulator", new[] { 3, 3 } },
            { "round", new[] { 2, 2 } }, { "sin", new[] { 1, 1 } }, { "sqrt", new[] { 1, 1 } },
        };

        /// <summary>functions that evaluate only the branch their condition chooses</summary>
        internal static bool IsIif(string name)
        {
            // The parser queues no function stop for these two, so the chosen branch's value
            // stands for the whole call and Call, which has no case for them, never receives them.
            return name == "iif" || name == "regulator";
        }

        /// <summary>
        /// Names arrive lowercased by the parser, with a[0] as the first argument; anything thrown
        /// here becomes the evaluator's error message.
        /// </summary>
        internal static object Call(string name, object[] a)
        {
            switch (name)
            {
                case "abs": return Math.Abs(Num(a[0]));
                case "avg": return a.Average(v => Num(v));
                // Inclusive at both ends: between(5, 1, 5) is true.
                case "between": return Num(a[0]) >= Num(a[1]) && Num(a[0]) <= Num(a[2]);
                case "cos": return Math.Cos(Num(a[0]));
                case "isbitclear": return !IsBitSet(a[0], a[1]);
                case "isbitset": return IsBitSet(a[0], a[1]);
                // Only a bool false or null counts, so the literal 'false' stays a string and
                // gives false, while a variable holding "false" arrives as bool through FromText.
                case "isfalseornull": return a[0] == null || false.Equals(a[0]);
                case "isnullorempty": return a[0] == null || "".Equals(a[0]);
                case "istrueornull": return a[0] == null || true.Equals(a[0]);
                case "mid":
                    string s = Text(a[0]);
                    // The third argument is an end index, not a length, and a missing or negative
                    // one means the end of the text: mid("abcdef", 1, 3) is "bc" and mid("abcdef",
                    // 2) is "cdef".
                    int start = (int)Num(a[1]), end = a.Length > 2 ? (int)Num(a[2]) : -1;
                    return s.Substring(start, (end < 0 ? s.Length : end) - start);
                case "not": return !Bool(a[0]);
                case "numericmax": return a.Max(v => Num(v));
                case "numericmin": return a.Min(v => Num(v));
                // Halves round away from zero: round(2.5, 0) is 3 and round(-2.5, 0) is -3.
                case "round": return Math.Round(Num(a[0]), (int)Num(a[1]), MidpointRounding.AwayFromZero);
                case "sin": return Math.Sin(Num(a[0]));
                case "sqrt": return Math.Sqrt(Num(a[0]));
            }
            throw new InvalidOperationException(name);
        }

        // bit [bit] of the number x, or the flag named [bit] in the list "flag1,flag2,..." x
        private static bool IsBitSet(object x, object bit)
        {
            // A numeric bit tests that bit of the truncated number: isbitset(5, 2) shifts binary
            // 101 right by 2, leaving 1, so it is true.
            if (bit is double)
                return ((long)Num(x) >> (int)(double)bit & 1) == 1;
            // Otherwise the text is split on comma, semicolon or bar, and each trimmed flag is
            // matched ignoring case: isbitset("A, b|c", "B") is true.
            return Text(x).Split(',', ';', '|').Any(f => string.Equals(f.Trim(), Text(bit), StringComparison.OrdinalIgnoreCase));
        }

        internal static object Operate(string op, object a, object b)
        {
            switch (op)
            {
                // Concatenates when either side is a string, even numeric text: "1" + 2 is "12",
                // while "5" - 2 is 3 because the other arithmetic goes through Num.
                case "+": return a is string || b is string ? (object)(Text(a) + Text(b)) : Num(a) + Num(b);
                case "-": return Num(a) - Num(b);
                case "*": return Num(a) * Num(b);
                case "/": return Num(a) / Num(b);
                case "%": return Num(a) % Num(b);
                // Both operands are already evaluated at this point, so nothing short-circuits,
                // and each must be a bool or bool text.
                case "&&": return Bool(a) && Bool(b);
                case "||": return Bool(a) || Bool(b);
                case "=":
                case "==": return Same(a, b);
                case "<>":
                case "!=": return !Same(a, b);
            }
            // Only comparisons get here. Two doubles compare numerically and anything else by
            // ordinal text, so the string "10" is less than the number 9 because "10" sorts before
            // "9".
            int c = a is double && b is double ? ((double)a).CompareTo((double)b) : string.CompareOrdinal(Text(a), Text(b));
            return op == "<" ? c < 0 : op == "<=" ? c <= 0 : op == ">" ? c > 0 : c >= 0;
        }

        private static bool Same(object a, object b)
        {
            // null equals only null, so null = "" is false, while true = "true" holds because both
            // sides give the same text.
            if (a == null || b == null)
                return a == b;
            return a is double && b is double ? (double)a == (double)b : Text(a) == Text(b);
        }

        /// <summary>the value of a variable's text</summary>
        internal static object FromText(string v)
        {
            bool b;
            double d;
            if (v == null)
                return null;
            // Bool is tried first, ignoring case, so "True" becomes true; numbers are read in
            // invariant culture with exponents, so "1e3" becomes 1000; anything else stays text.
            if (bool.TryParse(v, out b))
                return b;
            if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return v;
        }

        internal static string Text(object v)
        {
            if (v is bool)
                return (bool)v ? "true" : "false";
            return v is double ? ((double)v).ToString(CultureInfo.InvariantCulture) : (string)v ?? "";
        }

        internal static double Num(object v)
        {
            double d;
            if (v is double)
                return (double)v;
            if (v is string && double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            throw new InvalidCastException("Error: '" + Text(v) + "' is not a number!");
        }

        internal static bool Bool(object v)
        {
            bool b;
            if (v is bool)
                return (bool)v;
            if (v is string && bool.TryParse((string)v, out b))
                return b;
            throw new InvalidCastException("Error: '" + Text(v) + "' is not a boolean!");
        }
    }
}
