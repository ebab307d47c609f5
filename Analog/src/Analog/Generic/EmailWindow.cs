/*
 * Builds a fixed-size dialog that shows a read-only, multi-line update request the user can select
 * and copy. The request is filled from the installed major version and today's date, and a single
 * button closes the dialog.
 */
namespace Analog.Generic
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The update request AutoUpdate offers after repeated download failures: the text to send to
    /// Northwind Instruments, Inc. for the latest version, selectable for copying.
    /// </summary>
    public class EmailWindow : Form
    {
        private Label lblInfo;
        private TextBox txtRequest;
        private Button btnClose;

        public EmailWindow()
        {
            // Must run first, because txtRequest stays null until this call creates it.
            this.InitializeComponent();
            // Lines are joined with "\r\n" because a multiline TextBox breaks lines only on that
            // pair. The date is written as yyyy-MM-dd.
            this.txtRequest.Text = "Update request\r\n" +
                "Product: ADPD103 OpenMarket WaveTool\r\n" +
                "Installed version: " + AutoUpdate.Instance.AppVerMajor + "\r\n" +
                "Date: " + DateTime.Now.ToString("yyyy-MM-dd") + "\r\n\r\n" +
                "The automatic update could not download the latest version. Please send it to me.";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.txtRequest = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(360, 32);
            this.lblInfo.Text = "Send this update request by e-mail to Northwind Instruments, Inc.:";
            // 
            // txtRequest
            // 
            this.txtRequest.Location = new Point(12, 44);
            this.txtRequest.Multiline = true;
            this.txtRequest.Name = "txtRequest";
            this.txtRequest.ReadOnly = true;
            this.txtRequest.Size = new Size(360, 110);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(147, 164);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 25);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // EmailWindow
            // 
            this.ClientSize = new Size(384, 201);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtRequest);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Update Request";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
