/*
 * A Windows Forms window collects a source path, a destination path, an operation (split or join),
 * a naming template and a sort flag, then hands them to one NavObjectSplitter.Process and runs it
 * on the UI thread. The process calls back through three delegates. The progress delegate updates
 * the status strip and, on Windows 7, the taskbar. The other two ask the user whether to overwrite
 * a file or create a missing folder. The processingType field, taken from the radio buttons,
 * decides which dialog each browse action opens, which drops are accepted and which Process method
 * Execute calls. The process's configuration fills the naming combo box at start and is written
 * back on quit or close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

namespace WinNavObjectSplitter
{
	public class formMain : Form
	{
		/// <summary>
		/// Filled by InititalizeLocalization with en-US first, then one entry for each subfolder of
		/// the program's folder whose name is an installed culture name.
		/// </summary>
		private List<CultureInfo> uiCultures;
		private ComponentResourceManager uiResources;

		/// <summary>
		/// Created once in LoadConfiguration. Its Configuration is the combo box's data source, so
		/// a new instance would need ResetNamingTemplatesComboBox again.
		/// </summary>
		private NavObjectSplitter.Process process;
		/// <summary>
		/// Mirrors the radio buttons and is set only by SplitJoinChanged. Execute, both Select
		/// methods and both drop paths read it.
		/// </summary>
		private ProcessingType processingType;
		/// <summary>
		/// Every call on this shared instance is guarded by Windows7Integration.RunningOnWin7.
		/// </summary>
		private Windows7Integration win7Integration = Windows7Integration.Instance;
		/// <summary>
		/// Result of testing a dropped path on disk. None means it exists neither as a file nor as
		/// a folder.
		/// </summary>
		private enum DragSource { None, File, Directory };
		private enum ProcessingType { Split, Join };

		private IContainer components;
		private MenuStrip menuStripMain;
		private ToolStripMenuItem toolStripMenuItemFile;
		private ToolStripMenuItem toolStripMenuItemSource;
		private ToolStripMenuItem toolStripMenuItemDestination;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItemQuit;
		private ToolStripMenuItem toolStripMenuItemHelp;
		private ToolStripMenuItem toolStripMenuItemAbout;
		private StatusStrip statusStrip;
		private ToolStripProgressBar toolStripProgressBar;
		private ToolStripStatusLabel toolStripStatusLabel;
		private Label labelSource;
		private Label labelDestination;
		private TextBox textBoxSource;
		private TextBox textBoxDestination;
		private Button buttonSource;
		private Button buttonExecute;
		private Button buttonDestination;
		private GroupBox groupNaming;
		private ComboBox comboBoxNaming;
		private Panel panelOperation;
		private RadioButton radioJoin;
		private RadioButton radioSplit;
		private ToolStripMenuItem toolStripMenuItemExecute;
		private CheckBox checkBoxSortJoined;
		private Panel panelWindow;

		/// <summary>
		/// The steps run in a fixed order: LoadConfiguration creates the process, whose settings
		/// fill the sort check box and which takes the delegates below. SplitJoinChanged then sets
		/// the processing type from the radio buttons.
		/// </summary>
		public formMain()
		{
			InitializeComponent();
			InititalizeLocalization();
			// The window icon is built from the handle of a bitmap resource.
			this.Icon = System.Drawing.Icon.FromHandle(Resources.ApplicationImage32x32.GetHicon());
			LoadConfiguration();
			// SplitJoinChanged overwrites this from radioSplit.Checked, which the designer sets to
			// true, so the two agree at start.
			this.processingType = ProcessingType.Split;
			this.checkBoxSortJoined.Checked = process.Configuration.SortJoined;
			SplitJoinChanged();
			this.process.DelegateProgress = myProgress;
			this.process.DelegateDestinationExists = myExists;
			this.process.DelegateDestinationDirectoryNotExist = myDestDirectoryNotExist;
		}

		/// <summary>
		/// Progress callback from the process. At file number 0 it picks the status text and
		/// taskbar mode. It moves the bar while working or while joined objects are being sorted.
		/// Only the Working state drives the taskbar value.
		/// </summary>
		private void myProgress(object sender, NavObjectSplitter.ProgressEventArgs e)
		{
			if (e.CurrentFileNumber == 0)
			{
				// Any state other than Working, not just Preparing, shows the Preparing text.
				toolStripStatusLabel.Text = e.ProgressState == NavObjectSplitter.ProgressState.Working ? Resources.Working : Resources.Preparing;
				if (e.ProgressState == NavObjectSplitter.ProgressState.Preparing)
				{
					if (Windows7Integration.RunningOnWin7)
					{
						this.win7Integration.SetProgressState(Windows7Integration.TaskbarProgressBarState.Indeterminate);
					}
				}
				else
				{
					if (Windows7Integration.RunningOnWin7)
					{
						this.win7Integration.SetProgressState(Windows7Integration.TaskbarProgressBarState.Normal);
					}
				}
			}
			if (e.ProgressState == NavObjectSplitter.ProgressState.Working || e.SortJoinedObjects)
			{
				// CurrentPercent must stay within the bar's default range of 0 to 100, or setting
				// Value throws.
				toolStripProgressBar.Value = e.CurrentPercent;
				if (e.ProgressState == NavObjectSplitter.ProgressState.Working)
				{
					if (Windows7Integration.RunningOnWin7)
					{
						// The taskbar takes a value and a maximum, so a percent of 40 is passed as
						// 40 out of 100.
						this.win7Integration.SetProgressValue(e.CurrentPercent, 100);
					}
				}
			}
			// The split or join runs on the UI thread, so pumping messages here lets the status
			// strip repaint between callbacks.
			Application.DoEvents();
		}

		private static void myExists(object sender, NavObjectSplitter.DestinationExistsEventArgs e)
		{
			// Resetting to Unspecified makes the loop run at least once. Any dialog result other than the
			// four mapped ones asks again, so the process always gets a definite choice.
			e.Overwrite = NavObjectSplitter.OverwriteType.Unspecified;
			// Only the file name goes into the prompt. For a destination of C:\out\a.txt the user
			// sees a.txt.
			String prompt = string.Format(Resources.DestinationExists, Path.GetFileName(e.DestinationFile));
			while (e.Overwrite == NavObjectSplitter.OverwriteType.Unspecified)
			{
				Application.DoEvents();
				// The same text is passed as both dialog arguments.
				OverwriteForm.OverwriteDialogResult result = OverwriteForm.ShowModalDialog(prompt, prompt);
				Application.DoEvents();
				switch (result)
				{
					case OverwriteForm.OverwriteDialogResult.Yes: e.Overwrite = NavObjectSplitter.OverwriteType.Yes; break;
					case OverwriteForm.OverwriteDialogResult.No: e.Overwrite = NavObjectSplitter.OverwriteType.No; break;
					case OverwriteForm.OverwriteDialogResult.Always: e.Overwrite = NavObjectSplitter.OverwriteType.Always; break;
					case OverwriteForm.OverwriteDialogResult.Never: e.Overwrite = NavObjectSplitter.OverwriteType.Never; break;
				}
			}
		}

		/// <summary>
		/// The user is asked only when the folder is really missing. On No, or when the folder
		/// exists, CreateDirectory is left as the process set it.
		/// </summary>
		private static void myDestDirectoryNotExist(object sender, NavObjectSplitter.DestinationDirectoryNotExistEventArgs e)
		{
			if (!Directory.Exists(e.DirectoryName))
			{
				DialogResult result = MessageBox.Show(String.Format(Resources.DestinationDirectoryNotExist, e.DirectoryName), Resources.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					e.CreateDirectory = true;
				}
			}
		}

		/// <summary>
		/// Must run before anything reads the naming combo box, because the box gets its items from
		/// the process created here.
		/// </summary>
		private void LoadConfiguration()
		{
			this.process = new NavObjectSplitter.Process();
			ResetNamingTemplatesComboBox();
		}

		private void ResetNamingTemplatesComboBox()
		{
			// The combo box is bound to the template list itself. DisplayMember shows each
			// template's Value, and the entry FindActive returns is preselected.
			this.comboBoxNaming.DataSource = this.process.Configuration.NamingTemplates;
			this.comboBoxNaming.DisplayMember = "Value";
			this.comboBoxNaming.SelectedItem = this.process.Configuration.NamingTemplates.FindActive();
		}

		/// <summary>
		/// Writes the user's choices into the process configuration and saves it. A failed save
		/// shows a warning and is otherwise swallowed, so quitting or closing still goes on.
		/// </summary>
		private void SaveConfiguration()
		{
			NavObjectSplitter.NamingTemplate changeTemplate = (NavObjectSplitter.NamingTemplate)this.comboBoxNaming.SelectedItem;
			NavObjectSplitter.NamingTemplate activeTemplate = process.Configuration.NamingTemplates.FindActive();
			// The Active flag moves only when both templates exist and differ. If no template was
			// active, a new selection is not recorded.
			if ((changeTemplate != null) && (activeTemplate != null) && (!changeTemplate.Equals(activeTemplate)))
			{
				activeTemplate.Active = false;
				changeTemplate.Active = true;
			}
			process.Configuration.SortJoined = checkBoxSortJoined.Checked;
			try
			{
				process.Configuration.Save();
			}
			catch
			{
				MessageBox.Show(Resources.ErrorWritingConfig, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Builds the culture list, then replaces every caption set by the designer with text from
		/// Resources, and attaches hints to the inputs.
		/// </summary>
		private void InititalizeLocalization()
		{
			this.uiResources = new ComponentResourceManager(typeof(formMain));
			this.uiCultures = new List<CultureInfo>();
			List<string> installedCultures = GetInstalledCultures();

			this.uiCultures.Add(CultureInfo.GetCultureInfo("en-US"));
			// Subfolder names are matched exactly against installed culture names. A folder named
			// de-DE is added when that culture is installed; a folder named bin is not.
			string[] otherLocalizations = Directory.GetDirectories(this.GetExecutionDirectory());
			foreach (string otherLocalization in otherLocalizations)
			{
				string cultureName = Path.GetFileName(otherLocalization);
				if (installedCultures.Contains(cultureName))
				{
					CultureInfo culture = CultureInfo.GetCultureInfo(cultureName);
					this.uiCultures.Add(culture);
				}
			}

			this.toolStripMenuItemAbout.Text = Resources.MenuAbout;
			this.toolStripMenuItemDestination.Text = Resources.MenuDestination;
			this.toolStripMenuItemExecute.Text = Resources.MenuExecute;
			this.toolStripMenuItemFile.Text = Resources.MenuFile;
			this.toolStripMenuItemHelp.Text = Resources.MenuHelp;
			this.toolStripMenuItemQuit.Text = Resources.MenuQuit;
			this.toolStripMenuItemSource.Text = Resources.MenuSource;
			this.labelDestination.Text = Resources.Destination;
			this.labelSource.Text = Resources.Source;
			this.radioJoin.Text = Resources.Join;
			this.radioSplit.Text = Resources.Split;
			this.buttonExecute.Text = Resources.Execute;
			this.groupNaming.Text = Resources.FileNaming;
			this.checkBoxSortJoined.Text = Resources.Sort;
			this.toolStripStatusLabel.Text = Resources.Idle;

			// One ToolTip serves all controls. AutoPopDelay of 10000 ms keeps each hint up for ten
			// seconds. A label, its text box and its button share one hint.
			ToolTip hints = new ToolTip();
			hints.AutoPopDelay = 10000;
			hints.SetToolTip(this.comboBoxNaming, Resources.TooltipFileNaming);
			hints.SetToolTip(this.panelOperation, Resources.TooltipOperation);
			hints.SetToolTip(this.radioSplit, Resources.TooltipOperation);
			hints.SetToolTip(this.radioJoin, Resources.TooltipOperation);
			hints.SetToolTip(this.checkBoxSortJoined, Resources.TooltipSort);
			hints.SetToolTip(this.labelSource, Resources.TooltipSource);
			hints.SetToolTip(this.textBoxSource, Resources.TooltipSource);
			hints.SetToolTip(this.buttonSource, Resources.TooltipSource);
			hints.SetToolTip(this.labelDestination, Resources.TooltipDestination);
			hints.SetToolTip(this.textBoxDestination, Resources.TooltipDestination);
			hints.SetToolTip(this.buttonDestination, Resources.TooltipDestination);
		}

		private string GetExecutionDirectory()
		{
			// CodeBase is a file URI. LocalPath turns it into a disk path, and GetDirectoryName
			// then drops the file name, leaving the program's folder.
			string codeBase = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
			codeBase = Path.GetDirectoryName(codeBase);
			return codeBase;
		}

		private List<string> GetInstalledCultures()
		{
			// Only the culture names are kept, such as en-US, for the Contains test in
			// InititalizeLocalization.
			CultureInfo[] installedCultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
			List<string> result = new List<string>();
			foreach (CultureInfo installedCulture in installedCultures)
			{
				result.Add(installedCulture.Name);
			}
			return result;
		}

		private void Execute()
		{
			// The panel is disabled until the run ends, also when it ends in an exception.
			// FormClosing reads panelWindow.Enabled to block closing during a run.
			this.EnableControls(false);
			try
			{
				// Timing starts before TestParameters, so the elapsed time includes the parameter
				// check.
				DateTime timeStart = DateTime.Now;

				switch (this.processingType)
				{
					case ProcessingType.Split:
						// Both paths are trimmed of quotes and spaces and made absolute against
						// the current directory.
						this.process.Source = this.FullPath(this.textBoxSource.Text);
						this.process.Destination = this.FullPath(this.textBoxDestination.Text);
						// The combo box text is used rather than its selected item, so a template
						// that was typed but not yet validated still applies.
						this.process.FileNamingTemplate = this.comboBoxNaming.Text;
						this.process.OperationType = NavObjectSplitter.OperationType.Split;
						// Each run starts with no overwrite answer, so the user is asked again on
						// the first existing file.
						this.process.OverwriteType = NavObjectSplitter.OverwriteType.Unspecified;
						// Sorting applies only to join, so it is forced off for split whatever the
						// check box shows.
						this.process.SortJoinedObjects = false;
						// When the parameters fail, the error is shown and the controls are enabled
						// again. No timing statistic is written, nor when a refused folder ends the run.
						if (!this.process.TestParameters(false))
						{
							MessageBox.Show(this.process.LastError.Message, Resources.Error);
							return;
						}
						if (!this.process.Split())
						{
							return;
						}
						break;
					case ProcessingType.Join:
						this.process.Source = this.FullPath(this.textBoxSource.Text);
						this.process.Destination = this.FullPath(this.textBoxDestination.Text);
						// Join writes a single destination file, so no naming template is passed.
						this.process.FileNamingTemplate = string.Empty;
						this.process.OperationType = NavObjectSplitter.OperationType.Join;
						this.process.OverwriteType = NavObjectSplitter.OverwriteType.Unspecified;
						this.process.SortJoinedObjects = this.checkBoxSortJoined.Checked;
						if (!this.process.TestParameters(false))
						{
							MessageBox.Show(this.process.LastError.Message, Resources.Error);
							return;
						}
						if (!this.process.Join())
						{
							return;
						}

						break;
				}
				DateTime timeStop = DateTime.Now;
				TimeSpan timeElapsed = timeStop - timeStart;

				// Rate is files per second, from milliseconds: 50 files in 2000 ms gives 50*1000/2000
				// = 25. A run shorter than the clock's step counts as 1 ms.
				this.toolStripStatusLabel.Text = String.Format(Resources.ProcessingStatistic, this.process.NumberOfFiles, Math.Round(timeElapsed.TotalMilliseconds, 0), Math.Round((this.process.NumberOfFiles * 1000L) / Math.Max(timeElapsed.TotalMilliseconds, 1), 0));

				// The statistic stays visible. Five seconds later the timer resets the progress
				// bar but keeps the text.
				this.SetIdleStatus();
			}
			finally
			{
				this.EnableControls(true);
			}
		}

		private string CorrectPath(string p)
		{
			// Only the ends are trimmed. An input of "C:\a b\x.txt" with its quotes and a trailing
			// space becomes C:\a b\x.txt, and spaces inside are kept.
			return p.Trim(new char[] { '"', ' ' });
		}

		/// <summary>
		/// An empty path stays empty, so TestParameters reports it instead of FileInfo throwing.
		/// </summary>
		private string FullPath(string p)
		{
			p = this.CorrectPath(p);
			return p.Length == 0 ? p : Path.GetFullPath(p);
		}

		/// <summary>
		/// Each call creates its own timer, which fires once and then disables itself in
		/// timer_Tick.
		/// </summary>
		private void SetIdleStatus()
		{
			Timer statusTimer = new Timer();
			statusTimer.Enabled = true;
			statusTimer.Interval = 5000;
			statusTimer.Tick += new EventHandler(timer_Tick);
			statusTimer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			Timer timer = (Timer)sender;
			timer.Enabled = false;
			// Passing false keeps the statistic text and resets only the progress bar and taskbar
			// state.
			this.ClearStatus(false);
		}

		/// <summary>
		/// Resets the bar to 0 and, when clearText is set, shows the idle text. The taskbar reset
		/// is skipped while the process has no main window handle, as when the constructor reaches
		/// here through SplitJoinChanged before the form is shown.
		/// </summary>
		private void ClearStatus(bool clearText)
		{
			this.toolStripProgressBar.Value = 0;
			Process p = Process.GetCurrentProcess();
			if (p != null)
			{
				if (p.MainWindowHandle != IntPtr.Zero)
				{
					if (Windows7Integration.RunningOnWin7)
					{
						this.win7Integration.SetProgressState(Windows7Integration.TaskbarProgressBarState.NoProgress);
					}
				}
			}
			if (clearText)
			{
				this.toolStripStatusLabel.Text = Resources.Idle;
			}
		}

		/// <summary>
		/// panelWindow holds every input and button, and the menu strip holds the menu commands.
		/// Disabling both stops a second run from being started while the progress callback pumps
		/// messages.
		/// </summary>
		private void EnableControls(bool enable)
		{
			this.panelWindow.Enabled = enable;
			this.menuStripMain.Enabled = enable;
			this.Cursor = enable ? Cursors.Default : Cursors.WaitCursor;
		}

		/// <summary>
		/// Split needs one source file, so a file-open dialog is used. Join reads a folder, so a
		/// folder browser is used. On cancel the text box is left unchanged.
		/// </summary>
		private void SelectSource()
		{
			this.ClearStatus(true);
			DialogResult ret;
			string source;
			string initialDirectory;
			this.GetBestSource(out source, out initialDirectory);
			switch (this.processingType)
			{
				case ProcessingType.Split:
					OpenFileDialog fdo = new OpenFileDialog();
					fdo.Filter = Resources.TextObjectFileFilter;
					fdo.Title = Resources.SelectSourceFileDialogTitle;
					fdo.InitialDirectory = initialDirectory;
					fdo.FileName = Path.GetFileName(source);
					ret = fdo.ShowDialog();
					if (ret == DialogResult.OK)
					{
						this.textBoxSource.Text = fdo.FileName;
					}
					break;
				case ProcessingType.Join:
					FolderBrowserDialog ffb = new FolderBrowserDialog();
					ffb.ShowNewFolderButton = true;
					ffb.Description = Resources.SelectSourceFolderDialogTitle;
					ffb.SelectedPath = initialDirectory;
					ret = ffb.ShowDialog();
					if (ret == DialogResult.OK)
					{
						this.textBoxSource.Text = ffb.SelectedPath;
					}
					break;
			}


		}

		/// <summary>
		/// Mirrors SelectSource. Split writes into a folder, and join writes one file chosen with a
		/// save dialog.
		/// </summary>
		private void SelectDestination()
		{
			this.ClearStatus(true);
			DialogResult ret;
			string destination;
			string initialDirectory;
			this.GetBestDestination(out destination, out initialDirectory);
			switch (this.processingType)
			{
				case ProcessingType.Split:
					FolderBrowserDialog ffb = new FolderBrowserDialog();
					ffb.ShowNewFolderButton = true;
					ffb.SelectedPath = initialDirectory;
					ffb.Description = Resources.SelectDestinationFolderDialogTitle;
					ret = ffb.ShowDialog();
					if (ret == DialogResult.OK)
					{
						this.textBoxDestination.Text = ffb.SelectedPath;
					}
					break;
				case ProcessingType.Join:
					SaveFileDialog fso = new SaveFileDialog();
					fso.FileName = Path.GetFileName(destination);
					fso.Filter = Resources.TextObjectFileFilter;
					fso.InitialDirectory = initialDirectory;
					fso.Title = Resources.SelectDestinationFileDialogTitle;
					ret = fso.ShowDialog();
					if (ret == DialogResult.OK)
					{
						this.textBoxDestination.Text = fso.FileName;
					}
					break;
			}

		}

		/// <summary>
		/// Takes the first match in this order: the source text as an existing file, which also
		/// preselects its name; the source as a folder; the destination as a folder; the
		/// destination's parent folder. With no match both outputs stay empty.
		/// </summary>
		private void GetBestSource(out string source, out string initialDirectory)
		{
			source = string.Empty;
			initialDirectory = string.Empty;
			if (File.Exists(this.CorrectPath(this.textBoxSource.Text)))
			{
				source = this.CorrectPath(this.textBoxSource.Text);
				initialDirectory = Path.GetDirectoryName(source);
			}
			else if (Directory.Exists(this.CorrectPath(this.textBoxSource.Text)))
			{
				initialDirectory = this.CorrectPath(this.textBoxSource.Text);
			}
			else if (Directory.Exists(this.CorrectPath(this.textBoxDestination.Text)))
			{
				initialDirectory = this.CorrectPath(this.textBoxDestination.Text);
			}
			else if (!string.IsNullOrEmpty(this.textBoxDestination.Text) && Directory.Exists(Path.GetDirectoryName(this.CorrectPath(this.textBoxDestination.Text))))
			{
				initialDirectory = Path.GetDirectoryName(this.CorrectPath(this.textBoxDestination.Text));
			}
		}

		/// <summary>
		/// Same order as GetBestSource, with the destination box checked first and the source box
		/// used as the fallback.
		/// </summary>
		private void GetBestDestination(out string destination, out string initialDirectory)
		{
			destination = string.Empty;
			initialDirectory = string.Empty;
			if (File.Exists(this.CorrectPath(this.textBoxDestination.Text)))
			{
				destination = this.CorrectPath(this.textBoxDestination.Text);
				initialDirectory = Path.GetDirectoryName(destination);
			}
			else if (Directory.Exists(this.CorrectPath(this.textBoxDestination.Text)))
			{
				initialDirectory = this.CorrectPath(this.textBoxDestination.Text);
			}
			else if (Directory.Exists(this.CorrectPath(this.textBoxSource.Text)))
			{
				initialDirectory = this.CorrectPath(this.textBoxSource.Text);
			}
			else if (!string.IsNullOrEmpty(this.textBoxSource.Text) && Directory.Exists(Path.GetDirectoryName(this.CorrectPath(this.textBoxSource.Text))))
			{
				initialDirectory = Path.GetDirectoryName(this.CorrectPath(this.textBoxSource.Text));
			}
		}

		private void About()
		{
			this.ClearStatus(true);
			using (AboutForm aboutForm = new AboutForm())
			{
				aboutForm.ShowDialog();
			}
		}

		/// <summary>
		/// Both radios' handlers call this, so one switch can run it more than once. It reads only
		/// radioSplit.Checked, so every call picks the same branch.
		/// </summary>
		private void SplitJoinChanged()
		{
			this.ClearStatus(true);
			if (this.radioSplit.Checked)
			{
				this.processingType = ProcessingType.Split;
				this.checkBoxSortJoined.Enabled = false;
				this.buttonSource.Image = Resources.Write16;
				this.buttonDestination.Image = Resources.Folder16;
				// The text boxes are swapped when they look like the other mode's layout. After a
				// split of a.txt into folder out, switching to join gives source out and
				// destination a.txt. A second call then sees a folder as source and a file as
				// destination, and swaps nothing.
				if (Directory.Exists(this.CorrectPath(this.textBoxSource.Text)) || File.Exists(this.CorrectPath(this.textBoxDestination.Text)))
				{
					string swap = this.textBoxDestination.Text;
					this.textBoxDestination.Text = this.textBoxSource.Text;
					this.textBoxSource.Text = swap;
				}
			}
			else
			{
				this.processingType = ProcessingType.Join;
				this.checkBoxSortJoined.Enabled = true;
				this.buttonSource.Image = Resources.Folder16;
				this.buttonDestination.Image = Resources.Write16;
				if (File.Exists(this.CorrectPath(this.textBoxSource.Text)) || Directory.Exists(this.CorrectPath(this.textBoxDestination.Text)))
				{
					string swap = this.textBoxDestination.Text;
					this.textBoxDestination.Text = this.textBoxSource.Text;
					this.textBoxSource.Text = swap;
				}
			}
		}

		private void toolStripMenuItemQuit_Click(object sender, EventArgs e)
		{
			// Saves before exiting so the chosen template and sort flag persist.
			this.SaveConfiguration();
			Application.Exit();
		}

		private void toolStripMenuItemExecute_Click(object sender, EventArgs e)
		{
			this.Execute();
		}

		private void buttonExecute_Click(object sender, EventArgs e)
		{
			this.Execute();
		}

		private void buttonSource_Click(object sender, EventArgs e)
		{
			this.SelectSource();
		}

		private void toolStripMenuItemSource_Click(object sender, EventArgs e)
		{
			this.SelectSource();
		}

		private void buttonDestination_Click(object sender, EventArgs e)
		{
			this.SelectDestination();
		}

		private void toolStripMenuItemDestination_Click(object sender, EventArgs e)
		{
			this.SelectDestination();
		}

		private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
		{
			this.About();
		}

		private void radioSplit_CheckedChanged(object sender, EventArgs e)
		{
			this.SplitJoinChanged();
		}

		private void radioJoin_CheckedChanged(object sender, EventArgs e)
		{
			this.SplitJoinChanged();
		}

		private void formMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Closing the window by any route saves the configuration before the application
			// exits.
			this.SaveConfiguration();
			Application.Exit();
		}

		private void formMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The panel is disabled only during Execute. Because the progress callback pumps
			// messages, a close request can arrive mid-run and is refused here.
			if (!this.panelWindow.Enabled)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Text typed into the combo box that matches no template's Value is added as a new
		/// template and selected. Empty text is ignored, and a match changes nothing.
		/// </summary>
		private void comboBoxNaming_Validated(object sender, EventArgs e)
		{
			NavObjectSplitter.NamingTemplateList templates = this.process.Configuration.NamingTemplates;
			string templateValue = this.comboBoxNaming.Text;
			if (string.IsNullOrEmpty(templateValue))
			{
				return;
			}
			NavObjectSplitter.NamingTemplate template = templates.FindByValue(this.comboBoxNaming.Text);
			if (template == null)
			{
				templates.Add(new NavObjectSplitter.NamingTemplate(templateValue, true));
				this.comboBoxNaming.SelectedItem = templates.FindByValue(templateValue);
			}
		}

		/// <summary>
		/// Accepts exactly one dropped path and returns it only when it fits the target box. In
		/// split the source box takes a file and the destination box a folder; in join it is the
		/// reverse. Otherwise the effect is None and the result empty.
		/// </summary>
		private string GetDragSource(IDataObject data, object sender, out DragDropEffects effect)
		{
			effect = DragDropEffects.None;
			string[] files = (string[])data.GetData(DataFormats.FileDrop);
			// A drop that is not a file list gives null from GetData, but the GetDataPresent test
			// short-circuits before Length is read.
			if (data.GetDataPresent(DataFormats.FileDrop) && files.Length == 1)
			{
				DragSource dragSource = DragSource.None;
				if (File.Exists(files[0]))
				{
					dragSource = DragSource.File;
				}
				else if (Directory.Exists(files[0]))
				{
					dragSource = DragSource.Directory;
				}
				if (!string.IsNullOrEmpty(files[0]))
				{
					if (sender.Equals(this.textBoxSource))
					{
						if (this.processingType == ProcessingType.Split && dragSource == DragSource.File)
						{
							effect = DragDropEffects.Copy;
						}
						else if (this.processingType == ProcessingType.Join && dragSource == DragSource.Directory)
						{
							effect = DragDropEffects.Copy;
						}
					}
					else if (sender.Equals(this.textBoxDestination))
					{
						if (this.processingType == ProcessingType.Split && dragSource == DragSource.Directory)
						{
							effect = DragDropEffects.Copy;
						}
						else if (this.processingType == ProcessingType.Join && dragSource == DragSource.File)
						{
							effect = DragDropEffects.Copy;
						}
					}
				}
			}
			if (effect != DragDropEffects.Copy)
			{
				return string.Empty;
			}
			return files[0];
		}

		private void textBoxSource_DragEnter(object sender, DragEventArgs e)
		{
			DragDropEffects effect;
			// Enter only sets the cursor effect; the returned path is ignored.
			this.GetDragSource(e.Data, sender, out effect);
			e.Effect = effect;
		}

		private void textBoxSource_DragDrop(object sender, DragEventArgs e)
		{
			DragDropEffects effect;
			// The drop repeats the same test and fills the box only when it is accepted.
			string path = this.GetDragSource(e.Data, sender, out effect);
			e.Effect = effect;
			if (effect == DragDropEffects.Copy)
			{
				this.textBoxSource.Text = path;
			}
		}

		private void textBoxDestination_DragEnter(object sender, DragEventArgs e)
		{
			DragDropEffects effect;
			this.GetDragSource(e.Data, sender, out effect);
			e.Effect = effect;
		}

		private void textBoxDestination_DragDrop(object sender, DragEventArgs e)
		{
			DragDropEffects effect;
			string path = this.GetDragSource(e.Data, sender, out effect);
			e.Effect = effect;
			if (effect == DragDropEffects.Copy)
			{
				this.textBoxDestination.Text = path;
			}
		}

		private void formMain_DragEnter(object sender, DragEventArgs e)
		{
			// The form accepts any file drop on entry, and DragDrop filters the paths.
			e.Effect = DragDropEffects.None;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void formMain_DragDrop(object sender, DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			// At most two paths are used; a larger drop changes nothing. Each file goes to the box
			// that takes files in the current mode, each folder to the other box, and a later path
			// of the same kind overwrites an earlier one. In split, dropping a.txt and folder out
			// sets source a.txt and destination out.
			if (e.Data.GetDataPresent(DataFormats.FileDrop) && files != null && files.Length <= 2)
			{
				foreach (string file in files)
				{
					if (File.Exists(file))
					{
						if (this.processingType == ProcessingType.Split)
						{
							this.textBoxSource.Text = file;
						}
						else
						{
							this.textBoxDestination.Text = file;
						}
					}
					else if (Directory.Exists(file))
					{
						if (this.processingType == ProcessingType.Split)
						{
							this.textBoxDestination.Text = file;
						}
						else
						{
							this.textBoxSource.Text = file;
						}
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires every event handler. It starts with radioSplit checked and
		/// enables dropping on the form and both text boxes. The captions set here are replaced
		/// afterwards by InititalizeLocalization.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSource = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDestination = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemExecute = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.labelSource = new System.Windows.Forms.Label();
			this.labelDestination = new System.Windows.Forms.Label();
			this.textBoxSource = new System.Windows.Forms.TextBox();
			this.textBoxDestination = new System.Windows.Forms.TextBox();
			this.buttonExecute = new System.Windows.Forms.Button();
			this.groupNaming = new System.Windows.Forms.GroupBox();
			this.checkBoxSortJoined = new System.Windows.Forms.CheckBox();
			this.panelOperation = new System.Windows.Forms.Panel();
			this.radioJoin = new System.Windows.Forms.RadioButton();
			this.radioSplit = new System.Windows.Forms.RadioButton();
			this.comboBoxNaming = new System.Windows.Forms.ComboBox();
			this.buttonDestination = new System.Windows.Forms.Button();
			this.buttonSource = new System.Windows.Forms.Button();
			this.panelWindow = new System.Windows.Forms.Panel();
			this.menuStripMain.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.groupNaming.SuspendLayout();
			this.panelOperation.SuspendLayout();
			this.panelWindow.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStripMain
			// 
			this.menuStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemFile,
			this.toolStripMenuItemHelp});
			this.menuStripMain.Location = new System.Drawing.Point(0, 0);
			this.menuStripMain.Name = "menuStripMain";
			this.menuStripMain.Size = new System.Drawing.Size(514, 24);
			this.menuStripMain.TabIndex = 0;
			this.menuStripMain.Text = "menuStripMain";
			// 
			// toolStripMenuItemFile
			// 
			this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemSource,
			this.toolStripMenuItemDestination,
			this.toolStripMenuItemExecute,
			this.toolStripSeparator1,
			this.toolStripMenuItemQuit});
			this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
			this.toolStripMenuItemFile.Size = new System.Drawing.Size(37, 20);
			this.toolStripMenuItemFile.Text = "&File";
			// 
			// toolStripMenuItemSource
			// 
			this.toolStripMenuItemSource.Image = Resources.Folder16;
			this.toolStripMenuItemSource.Name = "toolStripMenuItemSource";
			this.toolStripMenuItemSource.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.toolStripMenuItemSource.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemSource.Text = "&Source...";
			this.toolStripMenuItemSource.Click += new System.EventHandler(this.toolStripMenuItemSource_Click);
			// 
			// toolStripMenuItemDestination
			// 
			this.toolStripMenuItemDestination.Image = Resources.Write16;
			this.toolStripMenuItemDestination.Name = "toolStripMenuItemDestination";
			this.toolStripMenuItemDestination.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.toolStripMenuItemDestination.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemDestination.Text = "&Destination...";
			this.toolStripMenuItemDestination.Click += new System.EventHandler(this.toolStripMenuItemDestination_Click);
			// 
			// toolStripMenuItemExecute
			// 
			this.toolStripMenuItemExecute.Name = "toolStripMenuItemExecute";
			this.toolStripMenuItemExecute.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.toolStripMenuItemExecute.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemExecute.Text = "&Execute";
			this.toolStripMenuItemExecute.Click += new System.EventHandler(this.toolStripMenuItemExecute_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(182, 6);
			// 
			// toolStripMenuItemQuit
			// 
			this.toolStripMenuItemQuit.Name = "toolStripMenuItemQuit";
			this.toolStripMenuItemQuit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.toolStripMenuItemQuit.Size = new System.Drawing.Size(185, 22);
			this.toolStripMenuItemQuit.Text = "&Quit";
			this.toolStripMenuItemQuit.Click += new System.EventHandler(this.toolStripMenuItemQuit_Click);
			// 
			// toolStripMenuItemHelp
			// 
			this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemAbout});
			this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
			this.toolStripMenuItemHelp.Size = new System.Drawing.Size(44, 20);
			this.toolStripMenuItemHelp.Text = "&Help";
			// 
			// toolStripMenuItemAbout
			// 
			this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
			this.toolStripMenuItemAbout.Size = new System.Drawing.Size(107, 22);
			this.toolStripMenuItemAbout.Text = "&About";
			this.toolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripProgressBar,
			this.toolStripStatusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 125);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
			this.statusStrip.Size = new System.Drawing.Size(514, 22);
			this.statusStrip.TabIndex = 1;
			this.statusStrip.Text = "statusStrip";
			// 
			// toolStripProgressBar
			// 
			this.toolStripProgressBar.Name = "toolStripProgressBar";
			this.toolStripProgressBar.Size = new System.Drawing.Size(150, 16);
			this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabel.Text = "toolStripStatusLabel1";
			// 
			// labelSource
			// 
			this.labelSource.AutoSize = true;
			this.labelSource.Location = new System.Drawing.Point(12, 6);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new System.Drawing.Size(41, 13);
			this.labelSource.TabIndex = 2;
			this.labelSource.Text = "Source";
			// 
			// labelDestination
			// 
			this.labelDestination.AutoSize = true;
			this.labelDestination.Location = new System.Drawing.Point(12, 32);
			this.labelDestination.Name = "labelDestination";
			this.labelDestination.Size = new System.Drawing.Size(60, 13);
			this.labelDestination.TabIndex = 3;
			this.labelDestination.Text = "Destination";
			// 
			// textBoxSource
			// 
			this.textBoxSource.AllowDrop = true;
			this.textBoxSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxSource.Location = new System.Drawing.Point(88, 3);
			this.textBoxSource.Name = "textBoxSource";
			this.textBoxSource.Size = new System.Drawing.Size(381, 20);
			this.textBoxSource.TabIndex = 0;
			this.textBoxSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxSource_DragDrop);
			this.textBoxSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxSource_DragEnter);
			// 
			// textBoxDestination
			// 
			this.textBoxDestination.AllowDrop = true;
			this.textBoxDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxDestination.Location = new System.Drawing.Point(88, 29);
			this.textBoxDestination.Name = "textBoxDestination";
			this.textBoxDestination.Size = new System.Drawing.Size(381, 20);
			this.textBoxDestination.TabIndex = 2;
			this.textBoxDestination.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxDestination_DragDrop);
			this.textBoxDestination.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxDestination_DragEnter);
			// 
			// buttonExecute
			// 
			this.buttonExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonExecute.Location = new System.Drawing.Point(430, 60);
			this.buttonExecute.Name = "buttonExecute";
			this.buttonExecute.Size = new System.Drawing.Size(71, 36);
			this.buttonExecute.TabIndex = 6;
			this.buttonExecute.Text = "Execute";
			this.buttonExecute.UseVisualStyleBackColor = true;
			this.buttonExecute.Click += new System.EventHandler(this.buttonExecute_Click);
			// 
			// groupNaming
			// 
			this.groupNaming.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupNaming.Controls.Add(this.checkBoxSortJoined);
			this.groupNaming.Controls.Add(this.panelOperation);
			this.groupNaming.Controls.Add(this.comboBoxNaming);
			this.groupNaming.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupNaming.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.groupNaming.Location = new System.Drawing.Point(11, 55);
			this.groupNaming.Name = "groupNaming";
			this.groupNaming.Size = new System.Drawing.Size(413, 42);
			this.groupNaming.TabIndex = 15;
			this.groupNaming.TabStop = false;
			this.groupNaming.Text = "File naming";
			// 
			// checkBoxSortJoined
			// 
			this.checkBoxSortJoined.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxSortJoined.AutoSize = true;
			this.checkBoxSortJoined.Location = new System.Drawing.Point(362, 17);
			this.checkBoxSortJoined.Name = "checkBoxSortJoined";
			this.checkBoxSortJoined.Size = new System.Drawing.Size(45, 17);
			this.checkBoxSortJoined.TabIndex = 6;
			this.checkBoxSortJoined.Text = "Sort";
			this.checkBoxSortJoined.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxSortJoined.UseVisualStyleBackColor = true;
			// 
			// panelOperation
			// 
			this.panelOperation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panelOperation.AutoSize = true;
			this.panelOperation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelOperation.Controls.Add(this.radioJoin);
			this.panelOperation.Controls.Add(this.radioSplit);
			this.panelOperation.Location = new System.Drawing.Point(224, 10);
			this.panelOperation.Name = "panelOperation";
			this.panelOperation.Size = new System.Drawing.Size(111, 26);
			this.panelOperation.TabIndex = 5;
			// 
			// radioJoin
			// 
			this.radioJoin.AutoSize = true;
			this.radioJoin.Location = new System.Drawing.Point(64, 6);
			this.radioJoin.Name = "radioJoin";
			this.radioJoin.Size = new System.Drawing.Size(44, 17);
			this.radioJoin.TabIndex = 8;
			this.radioJoin.Text = "Join";
			this.radioJoin.UseVisualStyleBackColor = true;
			this.radioJoin.CheckedChanged += new System.EventHandler(this.radioJoin_CheckedChanged);
			// 
			// radioSplit
			// 
			this.radioSplit.AutoSize = true;
			this.radioSplit.Checked = true;
			this.radioSplit.Location = new System.Drawing.Point(3, 6);
			this.radioSplit.Name = "radioSplit";
			this.radioSplit.Size = new System.Drawing.Size(45, 17);
			this.radioSplit.TabIndex = 7;
			this.radioSplit.TabStop = true;
			this.radioSplit.Text = "Split";
			this.radioSplit.UseVisualStyleBackColor = true;
			this.radioSplit.CheckedChanged += new System.EventHandler(this.radioSplit_CheckedChanged);
			// 
			// comboBoxNaming
			// 
			this.comboBoxNaming.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxNaming.FormattingEnabled = true;
			this.comboBoxNaming.Location = new System.Drawing.Point(4, 15);
			this.comboBoxNaming.Name = "comboBoxNaming";
			this.comboBoxNaming.Size = new System.Drawing.Size(177, 21);
			this.comboBoxNaming.TabIndex = 4;
			this.comboBoxNaming.Validated += new System.EventHandler(this.comboBoxNaming_Validated);
			// 
			// buttonDestination
			// 
			this.buttonDestination.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDestination.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.buttonDestination.Image = Resources.Write16;
			this.buttonDestination.Location = new System.Drawing.Point(469, 27);
			this.buttonDestination.Name = "buttonDestination";
			this.buttonDestination.Size = new System.Drawing.Size(32, 23);
			this.buttonDestination.TabIndex = 3;
			this.buttonDestination.UseVisualStyleBackColor = true;
			this.buttonDestination.Click += new System.EventHandler(this.buttonDestination_Click);
			// 
			// buttonSource
			// 
			this.buttonSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.buttonSource.Image = Resources.Folder16;
			this.buttonSource.Location = new System.Drawing.Point(469, 2);
			this.buttonSource.Name = "buttonSource";
			this.buttonSource.Size = new System.Drawing.Size(32, 23);
			this.buttonSource.TabIndex = 1;
			this.buttonSource.UseVisualStyleBackColor = true;
			this.buttonSource.Click += new System.EventHandler(this.buttonSource_Click);
			// 
			// panelWindow
			// 
			this.panelWindow.Controls.Add(this.textBoxSource);
			this.panelWindow.Controls.Add(this.groupNaming);
			this.panelWindow.Controls.Add(this.labelSource);
			this.panelWindow.Controls.Add(this.buttonExecute);
			this.panelWindow.Controls.Add(this.labelDestination);
			this.panelWindow.Controls.Add(this.buttonDestination);
			this.panelWindow.Controls.Add(this.textBoxDestination);
			this.panelWindow.Controls.Add(this.buttonSource);
			this.panelWindow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelWindow.Location = new System.Drawing.Point(0, 24);
			this.panelWindow.Name = "panelWindow";
			this.panelWindow.Size = new System.Drawing.Size(514, 101);
			this.panelWindow.TabIndex = 16;
			// 
			// formMain
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(514, 147);
			this.Controls.Add(this.panelWindow);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menuStripMain);
			this.HelpButton = true;
			this.MainMenuStrip = this.menuStripMain;
			this.MinimumSize = new System.Drawing.Size(530, 185);
			this.Name = "formMain";
			this.Text = "Win NAV Object Splitter";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.formMain_DragDrop);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formMain_FormClosed);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.formMain_DragEnter);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formMain_FormClosing);
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.groupNaming.ResumeLayout(false);
			this.groupNaming.PerformLayout();
			this.panelOperation.ResumeLayout(false);
			this.panelOperation.PerformLayout();
			this.panelWindow.ResumeLayout(false);
			this.panelWindow.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
