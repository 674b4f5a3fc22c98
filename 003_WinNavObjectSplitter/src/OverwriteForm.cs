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
            labelText.AutoSize = true;
            labelText.MaximumSize = new Size(400, 0);
            labelText.Location = new Point(12, 12);
            labelText.Text = text;

            FlowLayoutPanel panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.AutoSize = true;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Controls.Add(this.CreateButton("buttonNever", Resources.Never, OverwriteDialogResult.Never));
            panelButtons.Controls.Add(this.CreateButton("buttonAlways", Resources.Always, OverwriteDialogResult.Always));
            panelButtons.Controls.Add(this.CreateButton("buttonNo", Resources.No, OverwriteDialogResult.No));
            panelButtons.Controls.Add(this.CreateButton("buttonYes", Resources.Yes, OverwriteDialogResult.Yes));

            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(labelText);
            this.Controls.Add(panelButtons);
        }

        private Button CreateButton(string name, string text, OverwriteDialogResult buttonResult)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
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
                return form.result;
            }
        }
    }
}
