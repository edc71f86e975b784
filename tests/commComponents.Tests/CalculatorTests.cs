/*
 * Checks the expression parser and evaluator. A Token parses text into an RPN queue and collects
 * its variables, an Evaluator runs that queue, and a TokenGroup evaluates several tokens over one
 * shared variable table. The Eval helpers set x only when the expression uses it, then return the
 * evaluator's success flag, result and error text. The tests cover operator precedence, each
 * built-in function, iif evaluating only the branch it picks, and the exact message given for each
 * kind of malformed expression.
 */
using System.Linq;
using commComponents.Calculator.Parser;
using Xunit;

namespace commComponents.Tests
{
    public class CalculatorTests
    {
        private static bool Eval(string expression, string x, out string result, out string error)
        {
            Token tk = new Token(expression);
            // An expression without x has no such variable, so the value is set only when the
            // parser found one. A null argument stores null, which is what isfalseornull(x) then
            // tests.
            if (tk.Variables.VariableExists("x"))
                tk.Variables["x"].VariableValue = x;
            return new Evaluator(tk).Evaluate(out result, out error);
        }

        private static string Eval(string expression, string x = null)
        {
            string result, error;
            // The evaluator's error becomes the assertion message, so a failing row shows why
            // evaluation failed.
            Assert.True(Eval(expression, x, out result, out error), error);
            return result;
        }

        [Fact]
        public void Group_SharesVariables_AndReportsParseError()
        {
            TokenGroup group = new TokenGroup();
            // [X] is written in square brackets and in upper case, yet the group lists only x, y
            // and z, so it names the same variable as x. The trailing // comment is ignored, and
            // "()" holds nothing.
            Token sum = new Token("x + 1"), product = new Token("[X] * y;"), assign = new Token("z := x * 10 // comment"), empty = new Token("()");
            foreach (Token tk in new[] { sum, product, assign, empty })
                group.Tokens.Add(tk);
            Assert.Equal(new[] { "x", "y", "z" }, group.Variables.Select(v => v.VariableName));
            group.Variables["x"].VariableValue = "3";
            group.Variables["y"].VariableValue = "2.5";

            // EvaluateGroup returns false while no token fails and true once one does, as the bad
            // token below shows. With x = 3 and y = 2.5: 3 + 1 = 4, 3 * 2.5 = 7.5, and z := 3 * 10
            // stores 30 in the assign token's variable table.
            Assert.False(group.EvaluateGroup());
            Assert.Equal("4", sum.LastEvaluationResult);
            Assert.Equal("7.5", product.LastEvaluationResult);
            Assert.Equal("30", assign.Variables["z"].VariableValue);
            Assert.Equal("", empty.LastErrorMessage);

            Token bad = new Token("(x + 1");
            group.Tokens.Add(bad);
            Assert.True(group.EvaluateGroup());
            // One failing token does not stop the rest: sum still evaluates and keeps an empty
            // error.
            Assert.Equal("Error: parenthesis are not well closed", bad.LastErrorMessage);
            Assert.Equal("", sum.LastErrorMessage);
        }

        [Theory]
        [InlineData("1 + 2 * 3", "7")]
        [InlineData("(1 + 2) * 3", "9")]
        [InlineData("10 - 4 - 3", "3")]
        [InlineData("-2 * 3 + 10 % 4", "-4")]
        [InlineData("2 * -(1 + 2) / 4", "-1.5")]
        [InlineData("1 + 2 < 4 && 3 = 3 || false", "true")]
        [InlineData("\"a\" + 1 <> 'a1'", "false")]
        public void Operators_FollowPrecedenceAndParentheses(string expression, string expected)
        {
            Assert.Equal(expected, Eval(expression));
        }

        [Theory]
        [InlineData("abs(-4)", null, "4")]
        [InlineData("avg(2, 4, x)", "9", "5")]
        [InlineData("between(5, 1, 10)", null, "true")]
        [InlineData("round(cos(90), 2)", null, "-0.45")]
        [InlineData("iif(x > 2, \"big\", \"small\")", "1", "small")]
        [InlineData("isbitclear(x, \"Vital\")", "Alarm", "true")]
        [InlineData("isbitset(x, \"Vital\") && isbitset(5, 2)", "Vital,Alarm", "true")]
        [InlineData("isfalseornull(x)", null, "true")]
        [InlineData("isnullorempty(x)", "", "true")]
        [InlineData("istrueornull(x)", "false", "false")]
        [InlineData("mid(\"ciao\", 1, 2) + mid(\"ciao\", 2) + mid(\"kitchen\", 1, -1)", null, "iaoitchen")]
        [InlineData("not(true)", null, "false")]
        [InlineData("numericMax(2, 5)", null, "5")]
        [InlineData("numericMin(2, 5)", null, "2")]
        [InlineData("regulator(false, 1, 2)", null, "2")]
        [InlineData("round(x / 7, 2)", "10", "1.43")]
        [InlineData("round(sin(90), 2)", null, "0.89")]
        [InlineData("sqrt(9)", null, "3")]
        public void Functions_FollowTheirDescriptions(string expression, string x, string expected)
        {
            Assert.Equal(expected, Eval(expression, x));
        }

        [Fact]
        public void Iif_EvaluatesOnlyTheChosenBranch()
        {
            string result, error;
            // sqrt of a non-number fails on its own. The iif rows that follow would fail the same
            // way if the branch not taken were evaluated. In the nested row the outer condition is
            // false, and x = 2 > 1 picks 3.
            Assert.False(Eval("sqrt(\"no\")", null, out result, out error));
            Assert.Equal("Error: 'no' is not a number!", error);
            Assert.Equal("1", Eval("iif(true, 1, sqrt(\"no\"))"));
            Assert.Equal("3", Eval("iif(false, iif(true, sqrt(\"no\"), 0), iif(x > 1, 3, sqrt(\"no\"))) ", "2"));
            // A condition that is not a boolean, here 7, makes iif fail rather than pick a branch.
            Assert.False(Eval("iif(x, 1, 2)", "7", out result, out error));
        }

        [Theory]
        [InlineData("(1 + 2", "Error: parenthesis are not well closed")]
        [InlineData("1 + 2)", "Error: parenthesis are not well closed")]
        [InlineData("5 +", "Error: wrong operators number for +! Operator+ has 1 input(s) (instead of 2)")]
        [InlineData("abs(1, 2)", "Error: wrong operators' number for abs! Divider abs has 2 input(s) (instead of 1)")]
        [InlineData("foo(1)", "Error: Unknown token!")]
        [InlineData("1 $ 2", "Error: Unknown opertator!")]
        [InlineData("1 + * 2", "Error: there is a wrong syntax!")]
        [InlineData("5 6", "Error: wrong space management!")]
        [InlineData("1.2.3", "Error: wrong token syntax!")]
        [InlineData("5 (1)", "Error: parenthesis is not allowed!")]
        [InlineData("1, 2", "Error: comma not expected!")]
        [InlineData("avg(1,, 2)", "Error: incorrect comma management!")]
        [InlineData("\"abc", "Error: double quotes are not well closed!")]
        [InlineData("x 'a'", "Error: wrong quotes management!")]
        [InlineData("'abc", "Error: single quotes are not well closed!")]
        [InlineData("[ab + 1", "Error: square brackets are not well closed!")]
        [InlineData("ab] + 1", "Error: must open square before close!")]
        [InlineData("[] + 1", "Error: wrong variable name!")]
        [InlineData("1 /* open", "Error: comments are not well closed!")]
        [InlineData("x : 2", "Error: wrong colon!")]
        [InlineData("1 := 2", "Error: wrong assign!")]
        [InlineData("x := y := 1", "Error: only one assign is allowed!")]
        [InlineData("1; 2", "Error: no more tokens are expected!")]
        public void BadExpression_ReportsParseError(string expression, string message)
        {
            Token tk = new Token(expression);
            string result, error;
            Assert.Equal(message, tk.LastErrorMessage);
            // A malformed expression is rejected while the Token is built: its queue stays empty,
            // and Evaluate returns false with the parser's message unchanged.
            Assert.Empty(tk.RPNQueue);
            Assert.False(new Evaluator(tk).Evaluate(out result, out error));
            Assert.Equal(message, error);
        }
    }
}
