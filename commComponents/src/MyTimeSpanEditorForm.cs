/*
 * Dialog that edits a TimeSpan as days, hours, minutes and seconds for MyTimeSpanEditor. The
 * caller reads getNewValue after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace commComponents
{
    /// <summary>
    /// Builds one labelled numeric field for each of the starting TimeSpan's days, hours, minutes
    /// and seconds, plus OK and Cancel buttons. getNewValue recombines the four fields into a new
    /// TimeSpan, so milliseconds in the starting value are not carried over.
    /// </summary>
    public class MyTimeSpanEditorForm : Form
    {
        private NumericUpDown days;
        private NumericUpDown hours;
        private NumericUpDown minutes;
        private NumericUpDown seconds;

        public MyTimeSpanEditorForm(TimeSpan value)
        {
            SuspendLayout();
            // Each value must lie between 0 and the field's maximum, or the assignment in AddField
            // throws. A negative span, or one over 3650 days, cannot be shown.
            days = AddField("Days", 0, 3650, value.Days);
            hours = AddField("Hours", 1, 23, value.Hours);
            minutes = AddField("Minutes", 2, 59, value.Minutes);
            seconds = AddField("Seconds", 3, 59, value.Seconds);
            Button okButton = new Button();
            okButton.Location = new Point(52, 136);
            okButton.Size = new Size(75, 25);
            okButton.Text = "OK";
            // Setting DialogResult makes the button close the modal dialog without a click
            // handler.
            okButton.DialogResult = DialogResult.OK;
            Button cancelButton = new Button();
            cancelButton.Location = new Point(133, 136);
            cancelButton.Size = new Size(75, 25);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(220, 173);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Time span";
            ResumeLayout(false);
        }

        /// <summary>
        /// Rows sit 30 px apart, so row 3 puts its field at y 102. Maximum is set before Value
        /// because the default maximum of 100 would reject a day count such as 365.
        /// </summary>
        private NumericUpDown AddField(string caption, int row, int max, int value)
        {
            Label label = new Label();
            label.Location = new Point(12, 15 + row * 30);
            label.Size = new Size(80, 20);
            label.Text = caption;
            NumericUpDown field = new NumericUpDown();
            field.Location = new Point(100, 12 + row * 30);
            field.Size = new Size(108, 20);
            field.Maximum = max;
            field.Value = value;
            Controls.Add(label);
            Controls.Add(field);
            return field;
        }

        public void setTitle(string name)
        {
            Text = name;
        }

        public TimeSpan getNewValue()
        {
            // Fields holding 2, 3, 4 and 5 give the span 2.03:04:05.
            return new TimeSpan((int)days.Value, (int)hours.Value, (int)minutes.Value, (int)seconds.Value);
        }
    }
}
