using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ADUX1020_Tool
{
    /// <summary>
    /// Start-up splash: runs on its own STA thread (ShowForm), shows the loading progress and the
    /// name of the assembly last loaded, and closes once CloseForm has been called from the UI
    /// thread. Under Mono, GDI+ text must not be measured or drawn by two threads at once, so the
    /// splash thread works only in step with the main thread: each SetStatus from the main thread
    /// lets it show the new status and waits (at most 5 s) until it has drawn it; between steps,
    /// and after CloseForm, it does nothing.
    /// </summary>
    public class SplashScreenClass : Form
    {
        private static readonly Thread ms_mainThread = Thread.CurrentThread;
        private static readonly AutoResetEvent ms_step = new AutoResetEvent(false);
        private static readonly AutoResetEvent ms_done = new AutoResetEvent(false);
        private static volatile bool ms_closeRequested;
        private static volatile string ms_status = "";

        /// <summary>
        /// Progress from 0 to 1, advanced by IncrementPerDll for each loaded assembly.
        /// </summary>
        public static double CompletionFraction;
        public static double IncrementPerDll;
        /// <summary>
        /// Number of DLLs found beside the executable.
        /// </summary>
        public static int dllcount;

        private Label lblTitle;
        private Label lblStatus;
        private ProgressBar progressBar;

        /// <summary>
        /// Runs on the main thread, as Program.Main sets IncrementPerDll before it starts the
        /// splash thread. Mono's WindowsFormsSynchronizationContext posts every completion to one
        /// control, made by the first thread that makes a control: here the main thread, whose
        /// message loop outlives the splash.
        /// </summary>
        static SplashScreenClass()
        {
            new WindowsFormsSynchronizationContext();
        }

        public SplashScreenClass()
        {
            this.lblTitle = new Label();
            this.lblStatus = new Label();
            this.progressBar = new ProgressBar();

            this.lblTitle.Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 20);
            this.lblTitle.Size = new Size(336, 30);
            this.lblTitle.Text = "ADUX1020 Tool";
            this.lblStatus.Location = new Point(12, 70);
            this.lblStatus.Size = new Size(336, 20);
            this.progressBar.Location = new Point(12, 95);
            this.progressBar.Size = new Size(336, 18);

            this.ClientSize = new Size(360, 130);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ADUX1020 Tool";
        }

        /// <summary>
        /// Thread entry: makes, updates and draws the splash at each step SetStatus gives, and
        /// closes it at CloseForm.
        /// </summary>
        public static void ShowForm()
        {
            Application.EnableVisualStyles();
            SplashScreenClass splash = null;
            while (true)
            {
                ms_step.WaitOne();
                if (ms_closeRequested)
                {
                    break;
                }
                if (splash == null)
                {
                    splash = new SplashScreenClass();
                    splash.Show();
                }
                splash.lblStatus.Text = ms_status;
                splash.progressBar.Value = (int)(Math.Min(Math.Max(CompletionFraction, 0), 1) * 100);
                Application.DoEvents();
                splash.Refresh();
                ms_done.Set();
            }
            if (splash != null)
            {
                splash.Close();
            }
            ms_done.Set();
        }

        /// <summary>
        /// Text shown under the title, e.g. the name of the assembly being loaded. Called on the
        /// main thread, it waits (at most 5 s) until the splash has drawn it; on any other thread
        /// it only keeps the text for the next step.
        /// </summary>
        public static void SetStatus(string status)
        {
            ms_status = status;
            if (Thread.CurrentThread == ms_mainThread && !ms_closeRequested)
            {
                ms_step.Set();
                if (!ms_done.WaitOne(5000))
                {
                    // A splash that has not answered is given no more steps, so that the two
                    // threads do not get out of step and draw at once.
                    ms_closeRequested = true;
                }
            }
        }

        /// <summary>
        /// Closes the splash; returns once the splash thread has closed it (at most 5 s).
        /// </summary>
        public static void CloseForm()
        {
            ms_closeRequested = true;
            ms_step.Set();
            ms_done.WaitOne(5000);
        }
    }
}
