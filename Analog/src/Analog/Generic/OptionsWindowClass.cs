/*
 * Holds the settings the rest of the program reads through one shared form: UDP port numbers, the
 * remote address, the sound flag, the sample count and the encodeData switch. Callers set
 * isBoardConnected and ApplyConfigDelegate and then call Open. Load locks or unlocks the inputs
 * from isBoardConnected, and OK copies the text boxes into the port fields, parses the address
 * and, while connected, runs the delegate. Other code reads the values back through the Port
 * properties, GetRemoteIP and the public fields, so every reader sees this single instance.
 */
namespace Analog.Generic
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Net.Sockets;
    using System.Windows.Forms;

    /// <summary>
    /// Options dialog shared through Instance. Closing and OK only hide it, so control values and
    /// port fields survive between openings.
    /// </summary>
    public class OptionsWindowClass : Form
    {
        private IContainer components;
        /// <summary>
        /// Default port numbers. The designer text of the masked boxes repeats the same values, so
        /// a changed default has to be changed in both places. Gesture and proximity share 50009.
        /// </summary>
        private const int DEFAULT_RAWDATAPORT = 50007;
        private const int DEFAULT_GESTUREPORT = 50009;
        private const int DEFAULT_PROXPORT = 50009;
        private const int DEFAULT_CMDPORT = 50001;
        private const int DEFAULT_RSPPORT = 50002;
        private const string ALPHABETS = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Stored ports start at the defaults and change only through OK (while no board is
        /// connected) or Reset to Default. The text boxes hold their own text, so edits left after
        /// Cancel stay in the boxes but reach these fields only at the next OK.
        /// </summary>
        private int m_portCommand = DEFAULT_CMDPORT;
        private int m_portResponse = DEFAULT_RSPPORT;
        private int m_portRawData = DEFAULT_RAWDATAPORT;
        private int m_portGestureData = DEFAULT_GESTUREPORT;
        private int m_portProxData = DEFAULT_PROXPORT;
        /// <summary>
        /// Created when the type is first used. Every caller gets this one form, which is why
        /// closing must hide rather than dispose it.
        /// </summary>
        private static readonly OptionsWindowClass m_instance = new OptionsWindowClass();
        private string boardID = string.Empty;
        /// <summary>
        /// Set to 1 after the folder browser returns; the next FormClosing is then cancelled once
        /// and the flag goes back to -1.
        /// </summary>
        private int FormCloseClick = -1;
        private FolderBrowserDialog adbFolderBrowserDialog;
        /// <summary>
        /// Read by Load to lock the inputs and by OK to choose between reading ports and pushing
        /// the configuration; callers set it before Open.
        /// </summary>
        public bool isBoardConnected;
        public bool enableSound;
        /// <summary>
        /// Mirrors nudSamplesCount; set by the constructor and on every ValueChanged.
        /// </summary>
        public int sdSnrSamplesCount = 50;
        private ApplyConfig applyDelegate;
        private string remoteIPString = string.Empty;
        /// <summary>
        /// Value returned by GetRemoteIP. The constructor replaces IPAddress.Any with the host's
        /// first IPv4 address, and OK replaces it with the parsed box text.
        /// </summary>
        private IPAddress remoteIP = IPAddress.Any;
        private TabControl tabControl1;
        private TabPage tabGeneral;
        private TabPage tabPage2;
        private Label lblFirmwareVersion;
        private GroupBox groupBox1;
        private Label lblDevice;
        private Label lblPlatform;
        private GroupBox groupBox2;
        private CheckBox checkBoxEnable;
        private Button btnDefault;
        private Button btnOk;
        private Button btnCancel;
        private GroupBox gbPortConfig;
        private Label label3;
        private Label label1;
        public MaskedTextBox mtbCmdPort;
        public MaskedTextBox mtbGestureDataPort;
        public MaskedTextBox mtbRawDataPort;
        private ToolTip toolTipTools;
        private GroupBox groupBox4;
        public MaskedTextBox mtbRespPort;
        private Label label4;
        /// <summary>
        /// No control in this form changes it. SendPacketThroughUDP reads it to choose between hex
        /// text and raw bytes.
        /// </summary>
        public bool encodeData = true;
        private FolderBrowserDialog folderBrowserDialog1;
        private GroupBox groupBox5;
        private Label label7;
        public NumericUpDown nudSamplesCount;
        public TextBox tb_FWversion;
        public TextBox tb_DeviceName;
        public TextBox tb_MCUPlatform;
        private TextBox tb_IpAddress;
        private Label LblIpAddr;

        /// <summary>
        /// Seeds the samples count from the designer value and prefills the address box with the
        /// first IPv4 address of this host.
        /// </summary>
        public OptionsWindowClass()
        {
            // InitializeComponent must run first, because the next lines read nudSamplesCount and
            // write tb_IpAddress, which it creates.
            this.InitializeComponent();
            this.adbFolderBrowserDialog = new FolderBrowserDialog();
            this.sdSnrSamplesCount = (int) this.nudSamplesCount.Value;
            // The instance is built by a static field initializer, so this DNS lookup runs when
            // the type is first used. An exception here surfaces to that first user as a type
            // initialization failure.
            this.remoteIP = this.GetIPAddress();
            this.tb_IpAddress.Text = this.remoteIP.ToString();
        }

        private void adbDirBrowse_Click(object sender, EventArgs e)
        {
            this.adbFolderBrowserDialog.ShowDialog();
            this.FormCloseClick = 1;
        }

        /// <summary>
        /// The proximity port has no text box, so only its stored value is reset. applyDelegate
        /// must be assigned through ApplyConfigDelegate before this runs.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            this.PortRawData = DEFAULT_RAWDATAPORT;
            this.PortGestureData = DEFAULT_GESTUREPORT;
            this.PortProxData = DEFAULT_PROXPORT;
            this.PortCommand = DEFAULT_CMDPORT;
            this.PortResponse = DEFAULT_RSPPORT;
            // The gesture port box is hidden by InitializeComponent, but its text is still reset
            // here and read on OK.
            this.mtbRawDataPort.Text = DEFAULT_RAWDATAPORT.ToString();
            this.mtbGestureDataPort.Text = DEFAULT_GESTUREPORT.ToString();
            this.mtbCmdPort.Text = DEFAULT_CMDPORT.ToString();
            this.mtbRespPort.Text = DEFAULT_RSPPORT.ToString();
            this.applyDelegate();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Ports are read from the text boxes only while no board is connected; when connected,
            // the stored values stay as they are.
            if (!this.isBoardConnected)
            {
                // Convert.ToUInt16 throws on an empty or partly filled mask and on a port above
                // 65535. Ports parsed before the failing field keep their new values, and the
                // return leaves the dialog open with sound and address unchanged.
                try
                {
                    this.PortRawData = Convert.ToUInt16(this.mtbRawDataPort.Text);
                    this.PortGestureData = Convert.ToUInt16(this.mtbGestureDataPort.Text);
                    this.PortCommand = Convert.ToUInt16(this.mtbCmdPort.Text);
                    this.PortResponse = Convert.ToUInt16(this.mtbRespPort.Text);
                }
                catch
                {
                    MessageBox.Show("Port number(s) should not be empty or above 65535");
                    return;
                }
            }
            // checkBoxEnable lives in groupBox2, which InitializeComponent hides, so the user
            // cannot tick it from this form. OK still copies its state into enableSound every
            // time.
            if (this.checkBoxEnable.Checked)
            {
                this.enableSound = true;
            }
            else
            {
                this.enableSound = false;
            }
            // The new configuration is pushed only while a board is connected.
            if (this.isBoardConnected)
            {
                this.applyDelegate();
            }
            // Text that does not parse falls back to the host's first IPv4 address, which is also
            // written back into the box.
            try
            {
                this.remoteIP = IPAddress.Parse(this.tb_IpAddress.Text);
            }
            catch
            {
                this.remoteIP = this.GetIPAddress();
                this.tb_IpAddress.Text = this.remoteIP.ToString();
            }
            // Ends the modal Open; a modal dialog is hidden, not disposed, so the shared instance
            // stays usable.
            base.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form. Hidden at start are the sound and sample-count groups, the gesture
        /// port box and Reset to Default. Cancel carries DialogResult.Cancel, so it ends the modal
        /// Open without reading any control. The port boxes use the mask 00000, which admits at
        /// most five digits.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabControl1 = new TabControl();
            this.tabGeneral = new TabPage();
            this.groupBox5 = new GroupBox();
            this.label7 = new Label();
            this.nudSamplesCount = new NumericUpDown();
            this.groupBox2 = new GroupBox();
            this.checkBoxEnable = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.tb_MCUPlatform = new TextBox();
            this.tb_FWversion = new TextBox();
            this.tb_DeviceName = new TextBox();
            this.lblDevice = new Label();
            this.lblFirmwareVersion = new Label();
            this.lblPlatform = new Label();
            this.tabPage2 = new TabPage();
            this.tb_IpAddress = new TextBox();
            this.LblIpAddr = new Label();
            this.gbPortConfig = new GroupBox();
            this.groupBox4 = new GroupBox();
            this.mtbRespPort = new MaskedTextBox();
            this.label4 = new Label();
            this.mtbCmdPort = new MaskedTextBox();
            this.label3 = new Label();
            this.mtbGestureDataPort = new MaskedTextBox();
            this.mtbRawDataPort = new MaskedTextBox();
            this.label1 = new Label();
            this.btnDefault = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.toolTipTools = new ToolTip(this.components);
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.nudSamplesCount.BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gbPortConfig.SuspendLayout();
            this.groupBox4.SuspendLayout();
            base.SuspendLayout();
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(0x13, 0x11);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(0x18d, 0xd6);
            this.tabControl1.TabIndex = 0;
            this.tabGeneral.BackColor = SystemColors.ControlLightLight;
            this.tabGeneral.Controls.Add(this.groupBox5);
            this.tabGeneral.Controls.Add(this.groupBox2);
            this.tabGeneral.Controls.Add(this.groupBox1);
            this.tabGeneral.Location = new Point(4, 0x16);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new Padding(3);
            this.tabGeneral.Size = new Size(0x185, 188);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.nudSamplesCount);
            this.groupBox5.Location = new Point(0x116, 0x53);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(0xb5, 0x3d);
            this.groupBox5.TabIndex = 0x18;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Sensor Evaluation";
            this.groupBox5.Visible = false;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(7, 0x18);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x68, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Number Of Samples:";
            this.toolTipTools.SetToolTip(this.label7, "Numer Samples for SD and SNR calculation");
            this.nudSamplesCount.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSamplesCount.Location = new Point(0x73, 0x16);
            this.nudSamplesCount.Maximum = new decimal(new int[] { 0x2710, 0, 0, 0 });
            this.nudSamplesCount.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudSamplesCount.Name = "nudSamplesCount";
            this.nudSamplesCount.Size = new Size(0x34, 20);
            this.nudSamplesCount.TabIndex = 0;
            this.toolTipTools.SetToolTip(this.nudSamplesCount, "Number of Samples for SD and SNR calculation");
            this.nudSamplesCount.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.nudSamplesCount.ValueChanged += new EventHandler(this.nudSamplesCount_ValueChanged);
            this.groupBox2.Controls.Add(this.checkBoxEnable);
            this.groupBox2.Location = new Point(0x116, 0x15);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0xb5, 0x3a);
            this.groupBox2.TabIndex = 0x16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Gesture Sounds";
            this.groupBox2.Visible = false;
            this.checkBoxEnable.AutoSize = true;
            this.checkBoxEnable.Location = new Point(0x13, 0x19);
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new Size(0x3b, 0x11);
            this.checkBoxEnable.TabIndex = 0;
            this.checkBoxEnable.Text = "Enable";
            this.toolTipTools.SetToolTip(this.checkBoxEnable, "Enabling this option will give you a beep sound whenever\r\ngestures are detected.");
            this.checkBoxEnable.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.tb_MCUPlatform);
            this.groupBox1.Controls.Add(this.tb_FWversion);
            this.groupBox1.Controls.Add(this.tb_DeviceName);
            this.groupBox1.Controls.Add(this.lblDevice);
            this.groupBox1.Controls.Add(this.lblFirmwareVersion);
            this.groupBox1.Controls.Add(this.lblPlatform);
            this.groupBox1.Location = new Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x10a, 0x8a);
            this.groupBox1.TabIndex = 0x15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Board Settings";
            this.tb_MCUPlatform.Location = new Point(120, 0x40);
            this.tb_MCUPlatform.Name = "tb_MCUPlatform";
            this.tb_MCUPlatform.ReadOnly = true;
            this.tb_MCUPlatform.Size = new Size(100, 20);
            this.tb_MCUPlatform.TabIndex = 0x19;
            this.tb_FWversion.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tb_FWversion.Location = new Point(120, 0x6a);
            this.tb_FWversion.Name = "tb_FWversion";
            this.tb_FWversion.ReadOnly = true;
            this.tb_FWversion.Size = new Size(0x63, 0x16);
            this.tb_FWversion.TabIndex = 0x18;
            this.tb_DeviceName.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tb_DeviceName.Location = new Point(120, 0x13);
            this.tb_DeviceName.Name = "tb_DeviceName";
            this.tb_DeviceName.ReadOnly = true;
            this.tb_DeviceName.Size = new Size(0x63, 0x16);
            this.tb_DeviceName.TabIndex = 0x17;
            this.lblDevice.AutoSize = true;
            this.lblDevice.Location = new Point(14, 0x18);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new Size(0x29, 13);
            this.lblDevice.TabIndex = 0x13;
            this.lblDevice.Text = "Device";
            this.lblFirmwareVersion.AutoSize = true;
            this.lblFirmwareVersion.Location = new Point(14, 0x6f);
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            this.lblFirmwareVersion.Size = new Size(0x57, 13);
            this.lblFirmwareVersion.TabIndex = 14;
            this.lblFirmwareVersion.Text = "Firmware Version";
            this.lblPlatform.AutoSize = true;
            this.lblPlatform.Location = new Point(14, 0x43);
            this.lblPlatform.Name = "lblPlatform";
            this.lblPlatform.Size = new Size(0x2d, 13);
            this.lblPlatform.TabIndex = 0x12;
            this.lblPlatform.Text = "Platform";
            this.tabPage2.BackColor = SystemColors.ControlLightLight;
            this.tabPage2.Controls.Add(this.tb_IpAddress);
            this.tabPage2.Controls.Add(this.LblIpAddr);
            this.tabPage2.Controls.Add(this.gbPortConfig);
            this.tabPage2.Location = new Point(4, 0x16);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(0x185, 188);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "UDP Configuration";
            this.tb_IpAddress.Location = new Point(0xe9, 0x11);
            this.tb_IpAddress.Name = "tb_IpAddress";
            this.tb_IpAddress.Size = new Size(0x79, 20);
            this.tb_IpAddress.TabIndex = 0x22;
            this.tb_IpAddress.KeyPress += new KeyPressEventHandler(this.tb_IpAddress_KeyPress);
            this.LblIpAddr.AutoSize = true;
            this.LblIpAddr.Location = new Point(0x20, 0x15);
            this.LblIpAddr.Name = "LblIpAddr";
            this.LblIpAddr.Size = new Size(0xb5, 13);
            this.LblIpAddr.TabIndex = 0x1f;
            this.LblIpAddr.Text = "Enter UDP Transfer Tool IP Address:";
            this.gbPortConfig.Controls.Add(this.groupBox4);
            this.gbPortConfig.Controls.Add(this.mtbGestureDataPort);
            this.gbPortConfig.Controls.Add(this.mtbRawDataPort);
            this.gbPortConfig.Controls.Add(this.label1);
            this.gbPortConfig.Location = new Point(15, 0x30);
            this.gbPortConfig.Name = "gbPortConfig";
            this.gbPortConfig.Size = new Size(0x15c, 0x79);
            this.gbPortConfig.TabIndex = 0x1b;
            this.gbPortConfig.TabStop = false;
            this.gbPortConfig.Text = "Port Number Configuration";
            this.groupBox4.Controls.Add(this.mtbRespPort);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.mtbCmdPort);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Location = new Point(11, 0x2a);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(0xf9, 0x49);
            this.groupBox4.TabIndex = 0x1c;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Remote Mode";
            this.mtbRespPort.Location = new Point(0x86, 0x2c);
            this.mtbRespPort.Mask = "00000";
            this.mtbRespPort.Name = "mtbRespPort";
            this.mtbRespPort.Size = new Size(100, 20);
            this.mtbRespPort.TabIndex = 0x24;
            this.mtbRespPort.Text = "50002";
            this.mtbRespPort.ValidatingType = typeof(int);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(11, 0x2f);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x53, 13);
            this.label4.TabIndex = 0x23;
            this.label4.Text = "Response Port :";
            this.toolTipTools.SetToolTip(this.label4, "Tell the Client to receive the response from the specified port number.");
            this.mtbCmdPort.Location = new Point(0x86, 0x12);
            this.mtbCmdPort.Mask = "00000";
            this.mtbCmdPort.Name = "mtbCmdPort";
            this.mtbCmdPort.Size = new Size(100, 20);
            this.mtbCmdPort.TabIndex = 0x22;
            this.mtbCmdPort.Text = "50001";
            this.mtbCmdPort.ValidatingType = typeof(int);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(11, 0x15);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x52, 13);
            this.label3.TabIndex = 0x1f;
            this.label3.Text = "Command Port :";
            this.toolTipTools.SetToolTip(this.label3, "Tell the Client to send the commands in this specified port number.");
            this.mtbGestureDataPort.Location = new Point(0x17a, 0x36);
            this.mtbGestureDataPort.Mask = "00000";
            this.mtbGestureDataPort.Name = "mtbGestureDataPort";
            this.mtbGestureDataPort.Size = new Size(100, 20);
            this.mtbGestureDataPort.TabIndex = 0x21;
            this.mtbGestureDataPort.Text = "50009";
            this.mtbGestureDataPort.ValidatingType = typeof(int);
            this.mtbGestureDataPort.Visible = false;
            this.mtbRawDataPort.ForeColor = SystemColors.WindowText;
            this.mtbRawDataPort.Location = new Point(0x91, 20);
            this.mtbRawDataPort.Mask = "00000";
            this.mtbRawDataPort.Name = "mtbRawDataPort";
            this.mtbRawDataPort.Size = new Size(100, 20);
            this.mtbRawDataPort.TabIndex = 0x20;
            this.mtbRawDataPort.Text = "50007";
            this.mtbRawDataPort.ValidatingType = typeof(int);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x11, 0x17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x7a, 13);
            this.label1.TabIndex = 0x1b;
            this.label1.Text = "Raw Data Transfer Port:";
            this.btnDefault.Location = new Point(12, 0xf4);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new Size(0x65, 0x20);
            this.btnDefault.TabIndex = 1;
            this.btnDefault.Text = "Reset to Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Visible = false;
            this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
            this.btnOk.Location = new Point(0xf2, 0xf8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x1c);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0x152, 0xf8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x1c);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.btnOk;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x1b5, 0x120);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnDefault);
            base.Controls.Add(this.tabControl1);
            base.MaximizeBox = false;
            base.Name = "OptionsWindowClass";
            this.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Options";
            base.FormClosing += new FormClosingEventHandler(this.OptionsWindowClass_FormClosing);
            base.Load += new EventHandler(this.OptionsWindowClass_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.nudSamplesCount.EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.gbPortConfig.ResumeLayout(false);
            this.gbPortConfig.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Keeps sdSnrSamplesCount in step with the control, whose range is 5 to 10000 in steps of
        /// 10.
        /// </summary>
        private void nudSamplesCount_ValueChanged(object sender, EventArgs e)
        {
            this.sdSnrSamplesCount = (int) this.nudSamplesCount.Value;
        }

        /// <summary>
        /// A user close of the modeless form is turned into Hide to keep the instance alive; the
        /// modal Open closes as a dialog does, hidden and not disposed, and enables its owner
        /// again. Other close reasons, such as application shutdown, go ahead.
        /// </summary>
        private void OptionsWindowClass_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.FormCloseClick == 1)
            {
                e.Cancel = true;
                this.FormCloseClick = -1;
            }
            else if (e.CloseReason == CloseReason.UserClosing && !base.Modal)
            {
                e.Cancel = true;
                base.Hide();
            }
        }

        /// <summary>
        /// While connected, the port and address inputs are locked; otherwise the board information
        /// boxes are cleared.
        /// </summary>
        private void OptionsWindowClass_Load(object sender, EventArgs e)
        {
            if (this.isBoardConnected)
            {
                this.gbPortConfig.Enabled = false;
                this.btnDefault.Enabled = false;
                this.tb_IpAddress.Enabled = false;
            }
            else
            {
                this.gbPortConfig.Enabled = true;
                this.tb_IpAddress.Enabled = true;
                this.btnDefault.Enabled = true;
                this.tb_DeviceName.Text = "";
                this.tb_MCUPlatform.Text = "";
                this.tb_FWversion.Text = "";
            }
        }

        /// <summary>
        /// Modal; returns once OK, Cancel or the close box ends it.
        /// </summary>
        public void Open(Form owner)
        {
            base.ShowDialog(owner);
        }

        /// <summary>
        /// Resolves this machine's own name and returns the first InterNetwork entry in the order
        /// DNS gives, skipping IPv6 entries. IPAddress.Any is returned when there is no IPv4 entry.
        /// Dns exceptions are not caught here.
        /// </summary>
        public IPAddress GetIPAddress()
        {
            foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return address;
                }
            }
            return IPAddress.Any;
        }

        /// <summary>
        /// Only writes to the console whether the masked text parsed as its ValidatingType; it
        /// changes no state.
        /// </summary>
        private void TextMIP_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
        {
            if (e.IsValidInput)
            {
                Console.WriteLine("Valid Ip Address");
            }
            else
            {
                Console.WriteLine("Invalid ip address");
            }
        }

        /// <summary>
        /// Lets only digits, dots and backspace through as typed; the full text is checked by
        /// IPAddress.Parse on OK.
        /// </summary>
        private void tb_IpAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(char.IsNumber(e.KeyChar) || (e.KeyChar == '.')) && (e.KeyChar != '\b'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Always the same form; see m_instance.
        /// </summary>
        public static OptionsWindowClass Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// The Port properties store whatever they are given, with no range check. OK only ever
        /// passes values that fit in 16 bits.
        /// </summary>
        public int PortCommand
        {
            get
            {
                return this.m_portCommand;
            }
            set
            {
                this.m_portCommand = value;
            }
        }

        public int PortGestureData
        {
            get
            {
                return this.m_portGestureData;
            }
            set
            {
                this.m_portGestureData = value;
            }
        }

        public int PortProxData
        {
            get
            {
                return this.m_portProxData;
            }
            set
            {
                this.m_portProxData = value;
            }
        }

        public int PortRawData
        {
            get
            {
                return this.m_portRawData;
            }
            set
            {
                this.m_portRawData = value;
            }
        }

        public int PortResponse
        {
            get
            {
                return this.m_portResponse;
            }
            set
            {
                this.m_portResponse = value;
            }
        }

        /// <summary>
        /// Read by the UDP senders each time a stream is enabled, so a new address applies from the
        /// next Enable.
        /// </summary>
        public IPAddress GetRemoteIP
        {
            get
            {
                return this.remoteIP;
            }
        }

        /// <summary>
        /// Write-only; it must be set before Reset to Default, or OK while connected, is used.
        /// </summary>
        public ApplyConfig ApplyConfigDelegate
        {
            set
            {
                this.applyDelegate = value;
            }
        }

        /// <summary>
        /// Callback with no arguments and no result; see ApplyConfigDelegate.
        /// </summary>
        public delegate void ApplyConfig();
    }
}
