/*
 * Starts the Windows Forms application: rendering settings are applied before any window exists,
 * then the main form's message loop runs until it closes.
 */
namespace WinNavObjectSplitter
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// Program entry point.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new formMain());
        }
    }
}
