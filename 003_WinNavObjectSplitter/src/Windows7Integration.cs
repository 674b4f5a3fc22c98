/*
 * Reports progress on the main window's taskbar button through the shell's taskbar COM object.
 * Instance hands out one shared wrapper. Its TaskbarList3 property creates the COM object and
 * calls HrInit on first use, before any progress call reaches it. Each SetProgressState or
 * SetProgressValue call looks up the current process's main window handle anew and passes it along
 * with the values. RunningOnWin7 only tests the OS version, and none of the other members consults
 * it.
 */
namespace WinNavObjectSplitter
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Shows the progress on the taskbar button of the main window through the shell's
    /// ITaskbarList3, which Windows 7 and later provide.
    /// </summary>
    public class Windows7Integration
    {
        /// <summary>
        /// The TBPF_* flags of ITaskbarList3.SetProgressState.
        /// </summary>
        public enum TaskbarProgressBarState
        {
            NoProgress = 0,
            Indeterminate = 1,
            Normal = 2
        }

        [ComImport]
        [Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ITaskbarList3
        {
            // ITaskbarList and ITaskbarList2, declared for their places in the table
            void HrInit();
            void AddTab(IntPtr hwnd);
            void DeleteTab(IntPtr hwnd);
            void ActivateTab(IntPtr hwnd);
            void SetActiveAlt(IntPtr hwnd);
            void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fullscreen);
            // ITaskbarList3
            void SetProgressValue(IntPtr hwnd, ulong completed, ulong total);
            void SetProgressState(IntPtr hwnd, TaskbarProgressBarState state);
        }

        /// <summary>
        /// ComImport class for the shell's TaskbarList class ID. Calling new TaskbarList() creates
        /// the COM object, which TaskbarList3 then casts to the interface.
        /// </summary>
        [ComImport]
        [Guid("56fdf344-fd6d-11d0-958a-006097c9a090")]
        [ClassInterface(ClassInterfaceType.None)]
        private class TaskbarList
        {
        }

        private static Windows7Integration instance;
        private ITaskbarList3 taskbarList;

        public static Windows7Integration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Windows7Integration();
                }
                return instance;
            }
        }

        public static bool RunningOnWin7
        {
            get
            {
                // Windows 7 reports NT 6.1. So Windows 8, reporting 6.2, also passes, while Vista,
                // at 6.0, does not.
                return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);
            }
        }

        private ITaskbarList3 TaskbarList3
        {
            get
            {
                if (this.taskbarList == null)
                {
                    this.taskbarList = (ITaskbarList3)new TaskbarList();
                    this.taskbarList.HrInit();
                }
                return this.taskbarList;
            }
        }

        private static IntPtr MainWindowHandle
        {
            get { return Process.GetCurrentProcess().MainWindowHandle; }
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            this.TaskbarList3.SetProgressState(MainWindowHandle, state);
        }

        public void SetProgressValue(long current, long maximum)
        {
            // The shell fills the bar by current over maximum, so 25 and 100 show a quarter. The
            // longs are cast to ulong to fit the COM signature.
            this.TaskbarList3.SetProgressValue(MainWindowHandle, (ulong)current, (ulong)maximum);
        }
    }
}
