/*
 * Presents an about dialog: the constructor replaces the designer's placeholder caption and
 * heading with this assembly's title and version, and fills the text box from the About resource.
 * The Ok button is also the accept button, so Enter closes the dialog too.
 */
namespace WinNavObjectSplitter
{
    using NavObjectSplitter;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public class AboutForm : Form
    {
        private IContainer components = null;

        public AboutForm()
        {
            this.InitializeComponent();
            this.Text = string.Format(
                CultureInfo.CurrentUICulture, "{0} {1}", AssemblyInfo.Title, AssemblyInfo.Version);
            this.helpBox.Text = string.Format(
                CultureInfo.CurrentUICulture, "{0} {1}", AssemblyInfo.Title, AssemblyInfo.Version);
            // The About resource is a format string: {0} receives this application's version, and
            // {1} the splitter library's title and version joined by a space.
            this.helpTextBox.Text = string.Format(
                CultureInfo.CurrentUICulture,
                Resources.About,
                AssemblyInfo.Version,
                string.Format("{0} {1}", NavObjectSplitter.AssemblyInfo.Title, NavObjectSplitter.AssemblyInfo.Version));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the designer container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region "Initialise Form"

        private GroupBox helpBox;
        private Button buttonOk;
        private RichTextBox helpTextBox;

        /// <summary>
        /// Initialises the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
            this.helpBox = new GroupBox();
            this.helpTextBox = new RichTextBox();
            this.buttonOk = new Button();
            this.helpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpBox
            // 
            this.helpBox.Anchor =
                ((AnchorStyles)(
                    ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.helpBox.Controls.Add(this.helpTextBox);
            this.helpBox.Font = new Font(
                "Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.helpBox.Location = new Point(13, 13);
            this.helpBox.Name = "helpBox";
            this.helpBox.Padding = new Padding(10);
            this.helpBox.Size = new Size(376, 132);
            this.helpBox.TabIndex = 0;
            this.helpBox.TabStop = false;
            this.helpBox.Text = "Windows NAV Object Splitter";
            // 
            // helpTextBox
            // 
            this.helpTextBox.BackColor = SystemColors.Window;
            this.helpTextBox.BorderStyle = BorderStyle.None;
            this.helpTextBox.Dock = DockStyle.Fill;
            this.helpTextBox.Font = new Font(
                "Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.helpTextBox.Location = new Point(10, 25);
            this.helpTextBox.Name = "helpTextBox";
            this.helpTextBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.helpTextBox.Size = new Size(356, 97);
            this.helpTextBox.TabIndex = 0;
            this.helpTextBox.Text = "";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = AnchorStyles.Bottom;
            this.buttonOk.FlatStyle = FlatStyle.Flat;
            this.buttonOk.Location = new Point(164, 151);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(401, 182);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.helpBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AboutForm";
            this.Text = "AboutForm";
            this.helpBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    #endregion
}
