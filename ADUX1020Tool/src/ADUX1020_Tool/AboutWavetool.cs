/*
 * Builds a small fixed-size About dialog entirely in code: two labels and an OK button at absolute
 * pixel positions in a 284 by 105 client area. The version label is left public so a caller can
 * overwrite its text before showing the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ADUX1020_Tool
{
    /// <summary>
    /// The About box; the main window writes the version text into labelVersion before showing it.
    /// </summary>
    public class AboutWavetool : Form
    {
        private Label labelProductName;
        /// <summary>
        /// Public so code outside the form can set its Text; the "Version" text assigned below is
        /// only a placeholder.
        /// </summary>
        public Label labelVersion;
        private Button okButton;

        public AboutWavetool()
        {
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.okButton = new Button();

            this.labelProductName.Location = new Point(12, 15);
            this.labelProductName.Size = new Size(260, 20);
            this.labelProductName.Text = "ADUX1020 Tool";
            this.labelVersion.Location = new Point(12, 40);
            this.labelVersion.Size = new Size(260, 20);
            this.labelVersion.Text = "Version";
            // With DialogResult set, a click closes a modal dialog and reports OK, so no Click
            // handler is needed.
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(197, 70);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "OK";

            // Lets the Enter key press the OK button too.
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(284, 105);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.okButton);
            // A fixed border with no maximize or minimize box keeps the hand-placed layout from
            // being resized.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
        }
    }
}
