/*
 * Colouring rules of SyntaxRichTextBox: the keywords, the comment marker (a regular expression
 * that starts a comment running to the end of the line) and the colours of keywords, numbers,
 * strings and comments, each class switchable.
 */
using System.Collections.Generic;
using System.Drawing;

namespace commComponents.Calculator
{
    public class SyntaxSettings
    {
        public List<string> Keywords = new List<string>();
        public string Comment = "";
        public Color KeywordColor = Color.Blue;
        public Color IntegerColor = Color.Red;
        public Color StringColor = Color.Gray;
        public Color CommentColor = Color.Green;
        public bool EnableIntegers = true;
        public bool EnableStrings = true;
        public bool EnableComments = true;
    }
}
