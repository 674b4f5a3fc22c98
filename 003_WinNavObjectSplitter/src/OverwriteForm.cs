/*
 * Builds a fixed-size dialog in code: a message label and four buttons, each with a Click handler
 * that stores that button's answer in result and closes the form. ShowModalDialog shows the form
 * modally, reads result once ShowDialog returns, then disposes the form. A dialog shut any other
 * way yields None.
 */
namespace WinNavObjectSplitter
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks whether an existing destination file is overwritten: Yes or No for this file, Always
    /// or Never for the rest of the run.
    /// </summary>
    public class OverwriteForm : Form
    {
        /// <summary>
        /// None is the result of a dialog closed without one of the four buttons.
        /// </summary>
        public enum OverwriteDialogResult { None, Yes, No, Always, Never };

        private OverwriteDialogResult result = OverwriteDialogResult.None;

        public OverwriteForm(string text, string caption)
        {
            Label labelText = new Label();
            labelText.Name = "labelText";
            labelText.Bounds = new Rectangle(12, 12, 408, 48);
            labelText.Text = text;
            this.Controls.Add(labelText);
            // Buttons sit 81 pixels apart, a 75-pixel width plus a 6-pixel gap. For example, Yes
            // spans 102 to 177 and No starts at 183.
            this.Controls.Add(this.CreateButton("buttonYes", Resources.Yes, OverwriteDialogResult.Yes, 102));
            this.Controls.Add(this.CreateButton("buttonNo", Resources.No, OverwriteDialogResult.No, 183));
            this.Controls.Add(this.CreateButton("buttonAlways", Resources.Always, OverwriteDialogResult.Always, 264));
            this.Controls.Add(this.CreateButton("buttonNever", Resources.Never, OverwriteDialogResult.Never, 345));

            this.Text = caption;
            this.ClientSize = new Size(432, 101);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        private Button CreateButton(string name, string text, OverwriteDialogResult buttonResult, int left)
        {
            Button button = new Button();
            button.Name = name;
            button.Bounds = new Rectangle(left, 66, 75, 23);
            button.Text = text;
            // The anonymous handler captures this call's buttonResult, so each button keeps its
            // own answer.
            button.Click += delegate
            {
                this.result = buttonResult;
                this.Close();
            };
            return button;
        }

        public static OverwriteDialogResult ShowModalDialog(string text, string caption)
        {
            using (OverwriteForm form = new OverwriteForm(text, caption))
            {
                form.ShowDialog();
                // Read inside the using block, after ShowDialog has returned and before the form
                // is disposed.
                return form.result;
            }
        }
    }
}
