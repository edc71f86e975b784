/*
 * Recolours the text of a RichTextBox as it is edited. After each key release other than plain
 * cursor movement, OnKeyUp finds the line around the caret and ProcessLine paints it: the line is
 * reset to black, regex passes for keywords, numbers, strings and comments each overwrite earlier
 * colours, and ExtraProcessing then colours brackets, operators and ~-delimited spans character by
 * character. Colouring moves the selection and sets SelectionColor, so WndProc drops WM_PAINT
 * while m_bPaint is false. CompileKeywords must run after the keyword list changes, and
 * ProcessAllLines recolours everything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;


namespace commComponents.Calculator
{
    public class SyntaxRichTextBox : RichTextBox
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Static, so one instance's recolouring suppresses painting in every SyntaxRichTextBox
        /// until it finishes.
        /// </summary>
        private static bool m_bPaint = true;
        private SyntaxSettings m_settings = new SyntaxSettings();
        private int m_nContentLength;
        private int m_nLineLength;
        private int m_nLineStart;
        private int m_nLineEnd;
        private string m_strLine = "";
        private int m_nCurSelection;
        private string m_strKeywords = "";

        public SyntaxRichTextBox()
        {
            // Required for Windows Forms Component Designer support
            this.InitializeComponent();
        }

        public SyntaxRichTextBox(System.ComponentModel.IContainer container) {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            this.InitializeComponent();
        }

        /// <summary>
        /// Declared without override, so it hides the inherited Clear: a call through a TextBoxBase
        /// reference runs the base version and skips this font and colour reset.
        /// </summary>
        public void Clear()
        {
            this.Text = "";
            this.Font = new Font("Courier New", 12.0f);
            this.SelectionColor = Color.Black;
        }

        public SyntaxSettings Settings
        {
            get
            {
                return m_settings;
            }
        }

        /// <summary>
        /// Process WIN32 message
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_PAINT = 0x000F;
            if (m.Msg == WM_PAINT)
            {
                if (m_bPaint)
                {
                    base.WndProc(ref m);
                }
                else
                {
                    // While recolouring, paint messages never reach the base control, so the
                    // selection jumps between spans are not drawn.
                    m.Result = System.IntPtr.Zero;
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Process text changing event
        /// </summary>
        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // KeyData carries modifier bits, so only unmodified navigation keys are skipped;
            // Shift+Left, for example, still recolours the line.
            if (e.KeyData == Keys.Left ||
                e.KeyData == Keys.Right ||
                e.KeyData == Keys.Home ||
                e.KeyData == Keys.End ||
                e.KeyData == Keys.Up ||
                e.KeyData == Keys.Down)
            {
                return;
            }

            m_nContentLength = this.TextLength;
            int nCurSelectionStart = this.SelectionStart;
            int nCurSelectionLength = this.SelectionLength;
            m_bPaint = false;

            // get start position of line
            m_nLineStart = nCurSelectionStart;
            // Walk back to just after the previous '\n'. For text "ab\ncd" with the caret at 4,
            // index 3 is 'c' and index 2 is '\n', so the line starts at 3.
            while (m_nLineStart > 0)
            {
                if (this.Text[m_nLineStart - 1] == '\n')
                {
                    break;
                }
                m_nLineStart--;
            }

            // get length of line
            m_nLineEnd = nCurSelectionStart;
            // Walk forward to the next '\n' or the end of text; in the same example the scan stops
            // at 5, giving length 2 and the line "cd".
            while (m_nLineEnd < this.Text.Length)
            {
                if (this.Text[m_nLineEnd] == '\n')
                {
                    break;
                }
                m_nLineEnd++;
            }
            m_nLineLength = m_nLineEnd - m_nLineStart;
            m_strLine = this.Text.Substring(m_nLineStart, m_nLineLength);

            // recolour the current line
            ProcessLine();

            m_bPaint = true;
        }

        /// <summary>
        /// Change color
        /// </summary>
        private void ProcessLine()
        {
            // save start position
            int nCurSelectionStart = this.SelectionStart;

            // set font color
            this.SelectionStart = m_nLineStart;
            // Resetting the line to black clears colours from before the edit; each later pass
            // overwrites earlier ones, so the comment pass wins over keywords and numbers inside a
            // comment.
            this.SelectionLength = m_nLineLength;
            this.SelectionColor = Color.Black;

            // set keywords color
            ProcessRegex(m_strKeywords, Settings.KeywordColor);

            // set integers color
            if (Settings.EnableIntegers)
            {
                // Digits with an optional fractional part, so "12.75" is one match; word
                // boundaries keep digits inside identifiers such as "x2" uncoloured.
                ProcessRegex("\\b(?:[0-9]*\\.)?[0-9]+\\b", Settings.IntegerColor);
            }

            // set strings color
            if (Settings.EnableStrings)
            {
                // A double-quoted run allowing backslash escapes and not crossing a line break; an
                // unterminated quote stays uncoloured.
                ProcessRegex("\"[^\"\\\\\\r\\n]*(?:\\\\.[^\"\\\\\\r\\n]*)*\"", Settings.StringColor);
            }

            // set comments color
            if (Settings.EnableComments && !String.IsNullOrEmpty(Settings.Comment))
            {
                // The comment marker is used as a regex, so its metacharacters keep their pattern
                // meaning; .*$ takes the rest of the single line in m_strLine.
                ProcessRegex(Settings.Comment + ".*$", Settings.CommentColor);
            }

            // Runs after the regex passes, so bracket and operator colours override them, even
            // inside strings and comments.
            if (m_nLineLength > 0)
            {
                ExtraProcessing(m_nLineStart, m_nLineLength);
            }

            // restore start position
            this.SelectionStart = nCurSelectionStart;
            // The caret returns with an empty selection and black colour, so newly typed text is
            // not coloured like the last span.
            this.SelectionLength = 0;
            this.SelectionColor = Color.Black;
            m_nCurSelection = nCurSelectionStart;
        }

        /// <summary>
        /// Scans the range char by char. Two '~' mark an inclusive green span: with Start 10 and
        /// text "~ab~", start_ext is 10, the second '~' is at 13 and the span length is 4. A '~'
        /// without a partner gets no green.
        /// </summary>
        private void ExtraProcessing(int Start, int Length)
        {
            this.SelectionStart = Start;
            this.SelectionLength = Length;
            String text = this.SelectedText;
            bool start_ext_found = false;
            int start_ext = 0;
            int end_ext = 0;
            int pos = 0;

            
            foreach (char c in text)
            {
                if (c == '[' || c == ']')
                {
                    this.SelectionStart = Start + pos;
                    this.SelectionLength = 1;
                    this.SelectionColor = Color.Purple;
                }
                else if (c == '(' || c == ')')
                {
                    this.SelectionStart = Start + pos;
                    this.SelectionLength = 1;
                    this.SelectionColor = Color.CadetBlue;
                }
                else if (c == '^' || c == '*' || c == '/' || c == '%' || c == '+' || c == '-' )
                {
                    this.SelectionStart = Start + pos;
                    this.SelectionLength = 1;
                    this.SelectionColor = Color.Navy;
                }
                else if (c == '<' || c == '=' || c == '>')
                {
                    this.SelectionStart = Start + pos;
                    this.SelectionLength = 1;
                    this.SelectionColor = Color.Gray;
                }
                else if (c == '~')
                {
                    if (start_ext_found)
                    {
                        start_ext_found = false;
                        end_ext = Start + pos;
                        this.SelectionStart = start_ext;
                        this.SelectionLength = (end_ext - start_ext) + 1;
                        this.SelectionColor = Color.Green;
                    }
                    else
                    {
                        start_ext_found = true;
                        start_ext = Start + pos;
                    }
                }
                pos++;
            }
        }

        /// <summary>
        /// A new case-insensitive Regex is built on every call; match positions within m_strLine
        /// are shifted by m_nLineStart to get text offsets.
        /// </summary>
        private void ProcessRegex(string strRegex, Color color)
        {
            RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Compiled;
            Regex regex = new Regex(strRegex, options);

            for (Match match = regex.Match(m_strLine); match.Success; match = match.NextMatch())
            {
                int nStart = m_nLineStart + match.Index;
                int nLength = match.Length;
                this.SelectionStart = nStart;
                this.SelectionLength = nLength;
                this.SelectionColor = color;
            }
        }

        /// <summary>
        /// Compile keywords for searching
        /// </summary>
        public void CompileKeywords()
        {
            // add pre-defined keywords
            m_strKeywords = "";
            // For keywords "sin" and "cos" the pattern becomes "\bsin\b|\bcos\b". Keywords go in
            // unescaped, so regex characters in them act as pattern syntax.
            for (int n = 0; n < Settings.Keywords.Count; n++)
            {
                String strKeyword = Settings.Keywords[n];

                if (n == Settings.Keywords.Count - 1)
                {
                    m_strKeywords += "\\b" + strKeyword + "\\b";
                }
                else
                {
                    m_strKeywords += "\\b" + strKeyword + "\\b|";
                }
            }
        }

        /// <summary>
        /// Process all lines
        /// </summary>
        public void ProcessAllLines()
        {
            m_bPaint = false;

            int nLineStart = 0, nLineEnd = 0;
            int nCurSelectionStart = this.SelectionStart;

            // Line offsets advance by each line's length plus one, which relies on a single '\n'
            // between lines in Text.
            for (int i = 0; i < this.Lines.Length; ++i)
            {
                m_strLine = this.Lines[i];

                m_nLineStart = nLineStart;
                m_nLineEnd = m_nLineStart + m_strLine.Length;
                m_nLineLength = m_strLine.Length;
                ProcessLine();

                nLineStart += m_strLine.Length + 1;
            }

            // A pass over the whole text lets a ~ pair span several lines, which the per-line
            // passes cannot do.
            ExtraProcessing(0, this.Text.Length);


            m_bPaint = true;

            // The caret ends at the end of the text rather than where it was.
            this.SelectionStart = this.TextLength;
            this.SelectionLength = 0;
            this.SelectionColor = Color.Black;
        }
    }
}
