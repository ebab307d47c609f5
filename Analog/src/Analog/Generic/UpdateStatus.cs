/*
 * The dialog that reports an update's progress and outcome, built once by InitializeComponent with
 * every button and the progress bar hidden. The constructor creates the window handle at once, so
 * SetDownloadFailState can switch to the dialog's own thread even when called first from a worker.
 * That method rearranges the dialog into a failure layout, and okButton_Click ends it.
 */
namespace Analog.Generic
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Properties = global::DataClass.Properties;

    /// <summary>
    /// The update dialog AutoUpdate drives: an icon, a message, a progress bar and OK / Update / Cancel
    /// buttons whose texts, places, visibility and Click handlers AutoUpdate sets for each state.
    /// </summary>
    public class UpdateStatus : Form
    {
        public PictureBox pictureBox1;
        public Label lblUpadateInfo;
        public ProgressBar DownloadProgressBar;
        public Button okButton;
        public Button BtnUpdate;
        public Button BtnCancel;

        /// <summary>
        /// Creates the window handle at once, so SetDownloadFailState from the worker thread is
        /// always passed to the thread that created the dialog.
        /// </summary>
        public UpdateStatus()
        {
            this.InitializeComponent();
            this.CreateHandle();
        }

        /// <summary>
        /// Shows that the update files could not be downloaded, with only OK left to close the
        /// dialog; callable from any thread.
        /// </summary>
        public void SetDownloadFailState()
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call without waiting; on the dialog's thread
                // InvokeRequired is false, so the call falls through.
                this.BeginInvoke(new MethodInvoker(this.SetDownloadFailState));
                return;
            }
            this.Size = new Size(350, 150);
            this.lblUpadateInfo.Text = "\nDownload failed.\nThe update server could not be reached.";
            this.pictureBox1.Image = Properties.Resources.Error;
            this.DownloadProgressBar.Visible = false;
            this.BtnUpdate.Visible = false;
            this.BtnCancel.Visible = false;
            // The location is set again because AutoUpdate can move this button in other states.
            this.okButton.Location = new Point(120, 73);
            this.okButton.Visible = true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;   // ends a modal ShowDialog, enabling its owner again
            // Hide also covers a dialog shown without ShowDialog, where setting DialogResult alone
            // leaves it visible.
            this.Hide();
        }

        /// <summary>
        /// The label is docked to the top with 50 px of left padding, so its text clears the 32 px
        /// icon at x 12. It is added last, so it lies behind the icon.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.lblUpadateInfo = new Label();
            this.DownloadProgressBar = new ProgressBar();
            this.okButton = new Button();
            this.BtnUpdate = new Button();
            this.BtnCancel = new Button();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(12, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // lblUpadateInfo
            // 
            this.lblUpadateInfo.Dock = DockStyle.Top;
            this.lblUpadateInfo.Name = "lblUpadateInfo";
            this.lblUpadateInfo.Padding = new Padding(50, 0, 0, 0);
            this.lblUpadateInfo.Size = new Size(334, 68);
            this.lblUpadateInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // DownloadProgressBar
            // 
            this.DownloadProgressBar.Location = new Point(12, 76);
            this.DownloadProgressBar.Name = "DownloadProgressBar";
            this.DownloadProgressBar.Size = new Size(310, 18);
            this.DownloadProgressBar.Style = ProgressBarStyle.Marquee;
            this.DownloadProgressBar.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(120, 73);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(90, 25);
            this.okButton.Text = "OK";
            this.okButton.Visible = false;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // BtnUpdate
            // 
            this.BtnUpdate.Location = new Point(62, 73);
            this.BtnUpdate.Name = "BtnUpdate";
            this.BtnUpdate.Size = new Size(90, 25);
            this.BtnUpdate.Text = "Update";
            this.BtnUpdate.Visible = false;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Location = new Point(184, 73);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new Size(90, 25);
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.Visible = false;
            // 
            // UpdateStatus
            // 
            this.ClientSize = new Size(334, 141);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.DownloadProgressBar);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.BtnUpdate);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.lblUpadateInfo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Software Update";
            this.ResumeLayout(false);
        }
    }
}
