using System;
using System.Drawing;
using System.Windows.Forms;

namespace ADUX1020_Tool
{
    /// <summary>
    /// Start-up splash: runs on its own STA thread (ShowForm), shows the loading progress and the
    /// name of the assembly last loaded, and closes itself once CloseForm has been called from
    /// the UI thread. The static members may be set from any thread; a timer on the splash thread
    /// picks them up.
    /// </summary>
    public class SplashScreenClass : Form
    {
        private static volatile bool ms_closeRequested;
        private static volatile string ms_status = "";
        private static readonly System.Threading.ManualResetEvent ms_shown = new System.Threading.ManualResetEvent(false);
        private static bool ms_waited;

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
        private Timer timerUpdate;

        public SplashScreenClass()
        {
            this.lblTitle = new Label();
            this.lblStatus = new Label();
            this.progressBar = new ProgressBar();
            this.timerUpdate = new Timer();

            this.lblTitle.Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 20);
            this.lblTitle.Size = new Size(336, 30);
            this.lblTitle.Text = "ADUX1020 Tool";
            this.lblStatus.Location = new Point(12, 70);
            this.lblStatus.Size = new Size(336, 20);
            this.progressBar.Location = new Point(12, 95);
            this.progressBar.Size = new Size(336, 18);
            this.timerUpdate.Interval = 50;
            this.timerUpdate.Tick += new EventHandler(timerUpdate_Tick);

            this.ClientSize = new Size(360, 130);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ADUX1020 Tool";
            this.timerUpdate.Start();
        }

        /// <summary>
        /// Thread entry: shows the splash and runs its message loop until it closes.
        /// </summary>
        public static void ShowForm()
        {
            // Styles are set here before the first form, so the main thread's own call cannot
            // switch them while the splash draws (that race breaks the fonts under Mono).
            Application.EnableVisualStyles();
            Application.Run(new SplashScreenClass());
        }

        /// <summary>
        /// Text shown under the title, e.g. the name of the assembly being loaded. The first call
        /// waits (at most 5 s) until the splash has been drawn: the fonts of Mono's GDI+ must not
        /// be set up by two threads at once.
        /// </summary>
        public static void SetStatus(string status)
        {
            ms_status = status;
            if (!ms_waited)
            {
                ms_waited = true;
                ms_shown.WaitOne(5000);
            }
        }

        /// <summary>
        /// Asks the splash to close; returns at once, the splash thread closes the form.
        /// </summary>
        public static void CloseForm()
        {
            ms_closeRequested = true;
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            ms_shown.Set();
            if (ms_closeRequested)
            {
                timerUpdate.Stop();
                Close();
                return;
            }
            lblStatus.Text = ms_status;
            progressBar.Value = (int)(Math.Min(Math.Max(CompletionFraction, 0), 1) * 100);
        }
    }
}
