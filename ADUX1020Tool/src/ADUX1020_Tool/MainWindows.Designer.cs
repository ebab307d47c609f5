namespace ADUX1020_Tool {
    partial class MainWindows {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.loadCfgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCfgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applyConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.dumpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabelConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusError = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.pan_HighLevel = new System.Windows.Forms.Panel();
            this.gb_highlevelview = new System.Windows.Forms.GroupBox();
            this.label39 = new System.Windows.Forms.Label();
            this.cmb_slotmode = new System.Windows.Forms.ComboBox();
            this.label40 = new System.Windows.Forms.Label();
            this.num_sampfrequency = new System.Windows.Forms.NumericUpDown();
            this.label41 = new System.Windows.Forms.Label();
            this.cmb_decrate = new System.Windows.Forms.ComboBox();
            this.btn_apply = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label34 = new System.Windows.Forms.Label();
            this.num_pulseOffsetA = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numpulsewidth_A = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.num_AFEfineOffsetA = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.num_AFEoffsetA = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numAFEwidth_A = new System.Windows.Forms.NumericUpDown();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.label37 = new System.Windows.Forms.Label();
            this.cmb_LedSelect_A = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.cmb_ledstatus_A = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.num_pulseA = new System.Windows.Forms.NumericUpDown();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.cmb_TIAgain_A = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.num_pulseOffsetB = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.num_PulsewidthB = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.num_AFEfineOffsetB = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.num_AFEoffsetB = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.num_AFEwidthB = new System.Windows.Forms.NumericUpDown();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cmb_LedSelect_B = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cmb_ledstatus_B = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.num_pulseB = new System.Windows.Forms.NumericUpDown();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmb_TIAgain_B = new System.Windows.Forms.ComboBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmb_ledcoarse1 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmb_ledscalefactor1 = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.trb_led1 = new System.Windows.Forms.TrackBar();
            this.label15 = new System.Windows.Forms.Label();
            this.tb_final_led1 = new System.Windows.Forms.TextBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cmb_ledcoarse2 = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.cmb_ledscalefactor2 = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.trb_led2 = new System.Windows.Forms.TrackBar();
            this.label27 = new System.Windows.Forms.Label();
            this.tb_final_led2 = new System.Windows.Forms.TextBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cmb_ledcoarse3 = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cmb_ledscalefactor3 = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.trb_led3 = new System.Windows.Forms.TrackBar();
            this.label31 = new System.Windows.Forms.Label();
            this.tb_final_led3 = new System.Windows.Forms.TextBox();
            this.gbFirmwareVersion = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPlatform = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblDevice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb_enableUDP = new System.Windows.Forms.CheckBox();
            this.gbConfigPath = new System.Windows.Forms.GroupBox();
            this.lblConfigFile = new System.Windows.Forms.Label();
            this.gb_SingleRegisterControl = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_RegAddress = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_RegValue = new System.Windows.Forms.TextBox();
            this.btn_ReadRegister = new System.Windows.Forms.Button();
            this.btn_WriteRegister = new System.Windows.Forms.Button();
            this.btn_toggleRegView = new System.Windows.Forms.Button();
            this.pbRALDAREN1 = new System.Windows.Forms.PictureBox();
            this.lblRegisterView = new System.Windows.Forms.Label();
            this.comboRegisterView = new System.Windows.Forms.ComboBox();
            this.dgRegisters = new System.Windows.Forms.DataGridView();
            this.lblRegisterFieldEditView = new System.Windows.Forms.Label();
            this.dgvRegEdit = new System.Windows.Forms.DataGridView();
            this.btnApply = new System.Windows.Forms.Button();
            this.registerSetClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.pan_HighLevel.SuspendLayout();
            this.gb_highlevelview.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.gbFirmwareVersion.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbConfigPath.SuspendLayout();
            this.gb_SingleRegisterControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.registerSetClassBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_sampfrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseOffsetA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numpulsewidth_A)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEfineOffsetA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEoffsetA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAFEwidth_A)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseOffsetB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_PulsewidthB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEfineOffsetB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEoffsetB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEwidthB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trb_led1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trb_led2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trb_led3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRALDAREN1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgRegisters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRegEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.fileToolStripMenuItem,
                        this.viewToolStripMenuItem,
                        this.toolsToolStripMenuItem,
                        this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(840, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripStatusLabelConnection,
                        this.toolStripStatusError});
            this.statusStrip1.Location = new System.Drawing.Point(0, 582);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(840, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // pan_HighLevel
            // 
            this.pan_HighLevel.Controls.Add(this.gb_highlevelview);
            this.pan_HighLevel.Location = new System.Drawing.Point(188, 28);
            this.pan_HighLevel.Name = "pan_HighLevel";
            this.pan_HighLevel.Size = new System.Drawing.Size(648, 550);
            this.pan_HighLevel.TabIndex = 2;
            this.pan_HighLevel.Visible = false;
            // 
            // gb_highlevelview
            // 
            this.gb_highlevelview.Controls.Add(this.label39);
            this.gb_highlevelview.Controls.Add(this.cmb_slotmode);
            this.gb_highlevelview.Controls.Add(this.label40);
            this.gb_highlevelview.Controls.Add(this.num_sampfrequency);
            this.gb_highlevelview.Controls.Add(this.label41);
            this.gb_highlevelview.Controls.Add(this.cmb_decrate);
            this.gb_highlevelview.Controls.Add(this.btn_apply);
            this.gb_highlevelview.Controls.Add(this.groupBox8);
            this.gb_highlevelview.Controls.Add(this.groupBox4);
            this.gb_highlevelview.Controls.Add(this.groupBox7);
            this.gb_highlevelview.Controls.Add(this.groupBox13);
            this.gb_highlevelview.Controls.Add(this.groupBox14);
            this.gb_highlevelview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_highlevelview.Location = new System.Drawing.Point(0, 0);
            this.gb_highlevelview.Name = "gb_highlevelview";
            this.gb_highlevelview.Size = new System.Drawing.Size(648, 550);
            this.gb_highlevelview.TabStop = false;
            this.gb_highlevelview.Text = "High Level Settings";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(8, 23);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(63, 13);
            this.label39.Text = "Slot Mode";
            // 
            // cmb_slotmode
            // 
            this.cmb_slotmode.Items.AddRange(new object[] {
                        "Slot A 16-Bits",
                        "Slot B 16-Bits",
                        "Slot AB 16-Bits",
                        "Slot A 32-Bits",
                        "Slot B 32-Bits",
                        "Slot AB 32-Bits",
                        "Slot A Sum 16-Bits",
                        "Slot B Sum 16-Bits",
                        "Slot AB Sum 16-Bits",
                        "Slot A Sum 32-Bits",
                        "Slot B Sum 32-Bits",
                        "Slot AB Sum 32-Bits",
                        "Slot A Dig-Int_1 16-Bits",
                        "Slot B Dig-Int_1 16-Bits",
                        "Slot AB Dig-Int_1 16-Bits",
                        "Slot A Dig-Int_1 32-Bits",
                        "Slot B Dig-Int_1 32-Bits",
                        "Slot AB Dig-Int_1 32-Bits",
                        "Slot A Dig-Int_2 16-Bits",
                        "Slot B Dig-Int_2 16-Bits",
                        "Slot AB Dig-Int_2 16-Bits",
                        "Slot A Dig-Int_2 32-Bits",
                        "Slot B Dig-Int_2 32-Bits",
                        "Slot AB Dig-Int_2 32-Bits"});
            this.cmb_slotmode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_slotmode.FormattingEnabled = true;
            this.cmb_slotmode.Location = new System.Drawing.Point(72, 20);
            this.cmb_slotmode.Name = "cmb_slotmode";
            this.cmb_slotmode.Size = new System.Drawing.Size(170, 21);
            this.cmb_slotmode.TabIndex = 1;
            this.cmb_slotmode.SelectedIndexChanged += new System.EventHandler(this.cmb_slotmode_SelectedIndexChanged);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(252, 23);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(91, 13);
            this.label40.Text = "Sampling (Hz)";
            // 
            // num_sampfrequency
            // 
            this.num_sampfrequency.Location = new System.Drawing.Point(344, 20);
            this.num_sampfrequency.Maximum = new decimal(new int[] {
            8000,
            0,
            0,
            0});
            this.num_sampfrequency.Name = "num_sampfrequency";
            this.num_sampfrequency.Size = new System.Drawing.Size(70, 20);
            this.num_sampfrequency.TabIndex = 3;
            this.num_sampfrequency.Enter += new System.EventHandler(this.num_sampfrequency_Enter);
            this.num_sampfrequency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_sampfrequency_KeyPress);
            this.num_sampfrequency.ValueChanged += new System.EventHandler(this.num_sampfrequency_ValueChanged);
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(424, 23);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(70, 13);
            this.label41.Text = "Decimation";
            // 
            // cmb_decrate
            // 
            this.cmb_decrate.Items.AddRange(new object[] {
                        1,
                        2,
                        4,
                        8,
                        16,
                        32,
                        64,
                        128});
            this.cmb_decrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_decrate.FormattingEnabled = true;
            this.cmb_decrate.Location = new System.Drawing.Point(500, 20);
            this.cmb_decrate.Name = "cmb_decrate";
            this.cmb_decrate.Size = new System.Drawing.Size(60, 21);
            this.cmb_decrate.TabIndex = 5;
            this.cmb_decrate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_decrate_KeyDown);
            this.cmb_decrate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_decrate_KeyPress);
            this.cmb_decrate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_decrate_KeyUp);
            this.cmb_decrate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_decrate_MouseClick);
            this.cmb_decrate.SelectedIndexChanged += new System.EventHandler(this.cmb_decrate_SelectedIndexChanged);
            // 
            // btn_apply
            // 
            this.btn_apply.Location = new System.Drawing.Point(566, 18);
            this.btn_apply.Name = "btn_apply";
            this.btn_apply.Size = new System.Drawing.Size(75, 25);
            this.btn_apply.Text = "Apply";
            this.btn_apply.UseVisualStyleBackColor = true;
            this.btn_apply.TabIndex = 6;
            this.btn_apply.Click += new System.EventHandler(this.btn_apply_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.groupBox9);
            this.groupBox8.Controls.Add(this.groupBox10);
            this.groupBox8.Location = new System.Drawing.Point(8, 50);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(632, 140);
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Slot A";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label34);
            this.groupBox9.Controls.Add(this.num_pulseOffsetA);
            this.groupBox9.Controls.Add(this.label11);
            this.groupBox9.Controls.Add(this.numpulsewidth_A);
            this.groupBox9.Controls.Add(this.label12);
            this.groupBox9.Controls.Add(this.num_AFEfineOffsetA);
            this.groupBox9.Controls.Add(this.label9);
            this.groupBox9.Controls.Add(this.num_AFEoffsetA);
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.numAFEwidth_A);
            this.groupBox9.Location = new System.Drawing.Point(8, 18);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(300, 114);
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Pulse / AFE";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(6, 22);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(84, 13);
            this.label34.Text = "Pulse Offset";
            // 
            // num_pulseOffsetA
            // 
            this.num_pulseOffsetA.Location = new System.Drawing.Point(86, 20);
            this.num_pulseOffsetA.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.num_pulseOffsetA.Name = "num_pulseOffsetA";
            this.num_pulseOffsetA.Size = new System.Drawing.Size(55, 20);
            this.num_pulseOffsetA.TabIndex = 1;
            this.num_pulseOffsetA.Enter += new System.EventHandler(this.num_pulseOffsetA_Enter);
            this.num_pulseOffsetA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_pulseOffsetA_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 48);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 13);
            this.label11.Text = "Pulse Width";
            // 
            // numpulsewidth_A
            // 
            this.numpulsewidth_A.Location = new System.Drawing.Point(86, 46);
            this.numpulsewidth_A.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numpulsewidth_A.Name = "numpulsewidth_A";
            this.numpulsewidth_A.Size = new System.Drawing.Size(55, 20);
            this.numpulsewidth_A.TabIndex = 3;
            this.numpulsewidth_A.Enter += new System.EventHandler(this.numpulsewidth_A_Enter);
            this.numpulsewidth_A.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numpulsewidth_A_KeyPress);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 74);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 13);
            this.label12.Text = "AFE Fine";
            // 
            // num_AFEfineOffsetA
            // 
            this.num_AFEfineOffsetA.DecimalPlaces = 2;
            this.num_AFEfineOffsetA.Increment = new decimal(new int[] {
            3125,
            0,
            0,
            131072});
            this.num_AFEfineOffsetA.Location = new System.Drawing.Point(86, 72);
            this.num_AFEfineOffsetA.Maximum = new decimal(new int[] {
            96875,
            0,
            0,
            131072});
            this.num_AFEfineOffsetA.Name = "num_AFEfineOffsetA";
            this.num_AFEfineOffsetA.Size = new System.Drawing.Size(70, 20);
            this.num_AFEfineOffsetA.TabIndex = 5;
            this.num_AFEfineOffsetA.Enter += new System.EventHandler(this.num_AFEfineOffsetA_Enter);
            this.num_AFEfineOffsetA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_AFEfineOffsetA_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(160, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 13);
            this.label9.Text = "AFE Offset";
            // 
            // num_AFEoffsetA
            // 
            this.num_AFEoffsetA.Location = new System.Drawing.Point(236, 20);
            this.num_AFEoffsetA.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.num_AFEoffsetA.Name = "num_AFEoffsetA";
            this.num_AFEoffsetA.Size = new System.Drawing.Size(55, 20);
            this.num_AFEoffsetA.TabIndex = 7;
            this.num_AFEoffsetA.Enter += new System.EventHandler(this.num_AFEoffsetA_Enter);
            this.num_AFEoffsetA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_AFEoffsetA_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(160, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 13);
            this.label10.Text = "AFE Width";
            // 
            // numAFEwidth_A
            // 
            this.numAFEwidth_A.Location = new System.Drawing.Point(236, 46);
            this.numAFEwidth_A.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numAFEwidth_A.Name = "numAFEwidth_A";
            this.numAFEwidth_A.Size = new System.Drawing.Size(55, 20);
            this.numAFEwidth_A.TabIndex = 9;
            this.numAFEwidth_A.Enter += new System.EventHandler(this.numAFEwidth_A_Enter);
            this.numAFEwidth_A.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numAFEwidth_A_KeyPress);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.groupBox15);
            this.groupBox10.Controls.Add(this.groupBox16);
            this.groupBox10.Location = new System.Drawing.Point(316, 18);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(308, 114);
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "LED / TIA";
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.label37);
            this.groupBox15.Controls.Add(this.cmb_LedSelect_A);
            this.groupBox15.Controls.Add(this.label35);
            this.groupBox15.Controls.Add(this.cmb_ledstatus_A);
            this.groupBox15.Controls.Add(this.label36);
            this.groupBox15.Controls.Add(this.num_pulseA);
            this.groupBox15.Location = new System.Drawing.Point(6, 16);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(190, 92);
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "LED";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(6, 22);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(21, 13);
            this.label37.Text = "LED";
            // 
            // cmb_LedSelect_A
            // 
            this.cmb_LedSelect_A.Items.AddRange(new object[] {
                        "None",
                        "LED1",
                        "LED2",
                        "LED3"});
            this.cmb_LedSelect_A.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_LedSelect_A.FormattingEnabled = true;
            this.cmb_LedSelect_A.Location = new System.Drawing.Point(56, 19);
            this.cmb_LedSelect_A.Name = "cmb_LedSelect_A";
            this.cmb_LedSelect_A.Size = new System.Drawing.Size(125, 21);
            this.cmb_LedSelect_A.TabIndex = 1;
            this.cmb_LedSelect_A.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_LedSelect_A_KeyDown);
            this.cmb_LedSelect_A.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_LedSelect_A_KeyPress);
            this.cmb_LedSelect_A.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_LedSelect_A_KeyUp);
            this.cmb_LedSelect_A.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_LedSelect_A_MouseClick);
            this.cmb_LedSelect_A.SelectedIndexChanged += new System.EventHandler(this.cmb_LedSelect_A_SelectedIndexChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(6, 45);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(42, 13);
            this.label35.Text = "Status";
            // 
            // cmb_ledstatus_A
            // 
            this.cmb_ledstatus_A.Items.AddRange(new object[] {
                        "Enabled",
                        "Disabled"});
            this.cmb_ledstatus_A.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledstatus_A.FormattingEnabled = true;
            this.cmb_ledstatus_A.Location = new System.Drawing.Point(56, 42);
            this.cmb_ledstatus_A.Name = "cmb_ledstatus_A";
            this.cmb_ledstatus_A.Size = new System.Drawing.Size(125, 21);
            this.cmb_ledstatus_A.TabIndex = 3;
            this.cmb_ledstatus_A.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_ledstatus_A_KeyDown);
            this.cmb_ledstatus_A.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_ledstatus_A_KeyPress);
            this.cmb_ledstatus_A.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_ledstatus_A_KeyUp);
            this.cmb_ledstatus_A.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_ledstatus_A_MouseClick);
            this.cmb_ledstatus_A.SelectedIndexChanged += new System.EventHandler(this.cmb_ledstatus_A_SelectedIndexChanged);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(6, 68);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(42, 13);
            this.label36.Text = "Pulses";
            // 
            // num_pulseA
            // 
            this.num_pulseA.Location = new System.Drawing.Point(56, 65);
            this.num_pulseA.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.num_pulseA.Name = "num_pulseA";
            this.num_pulseA.Size = new System.Drawing.Size(60, 20);
            this.num_pulseA.TabIndex = 5;
            this.num_pulseA.Enter += new System.EventHandler(this.num_pulseA_Enter);
            this.num_pulseA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_pulseA_KeyPress);
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.label38);
            this.groupBox16.Controls.Add(this.cmb_TIAgain_A);
            this.groupBox16.Location = new System.Drawing.Point(202, 16);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(100, 92);
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "TIA";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(6, 22);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(28, 13);
            this.label38.Text = "Gain";
            // 
            // cmb_TIAgain_A
            // 
            this.cmb_TIAgain_A.Items.AddRange(new object[] {
                        "200K",
                        "100K",
                        "50K",
                        "25K"});
            this.cmb_TIAgain_A.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_TIAgain_A.FormattingEnabled = true;
            this.cmb_TIAgain_A.Location = new System.Drawing.Point(6, 42);
            this.cmb_TIAgain_A.Name = "cmb_TIAgain_A";
            this.cmb_TIAgain_A.Size = new System.Drawing.Size(86, 21);
            this.cmb_TIAgain_A.TabIndex = 1;
            this.cmb_TIAgain_A.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_TIAgain_A_KeyDown);
            this.cmb_TIAgain_A.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_TIAgain_A_KeyPress);
            this.cmb_TIAgain_A.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_TIAgain_A_KeyUp);
            this.cmb_TIAgain_A.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_TIAgain_A_MouseClick);
            this.cmb_TIAgain_A.SelectedIndexChanged += new System.EventHandler(this.cmb_TIAgain_A_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Controls.Add(this.groupBox6);
            this.groupBox4.Location = new System.Drawing.Point(8, 195);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(632, 140);
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Slot B";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label21);
            this.groupBox5.Controls.Add(this.num_pulseOffsetB);
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.num_PulsewidthB);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Controls.Add(this.num_AFEfineOffsetB);
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.Controls.Add(this.num_AFEoffsetB);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.num_AFEwidthB);
            this.groupBox5.Location = new System.Drawing.Point(8, 18);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(300, 114);
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Pulse / AFE";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 22);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(84, 13);
            this.label21.Text = "Pulse Offset";
            // 
            // num_pulseOffsetB
            // 
            this.num_pulseOffsetB.Location = new System.Drawing.Point(86, 20);
            this.num_pulseOffsetB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.num_pulseOffsetB.Name = "num_pulseOffsetB";
            this.num_pulseOffsetB.Size = new System.Drawing.Size(55, 20);
            this.num_pulseOffsetB.TabIndex = 1;
            this.num_pulseOffsetB.Enter += new System.EventHandler(this.num_pulseOffsetB_Enter);
            this.num_pulseOffsetB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_pulseOffsetB_KeyPress);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(77, 13);
            this.label18.Text = "Pulse Width";
            // 
            // num_PulsewidthB
            // 
            this.num_PulsewidthB.Location = new System.Drawing.Point(86, 46);
            this.num_PulsewidthB.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.num_PulsewidthB.Name = "num_PulsewidthB";
            this.num_PulsewidthB.Size = new System.Drawing.Size(55, 20);
            this.num_PulsewidthB.TabIndex = 3;
            this.num_PulsewidthB.Enter += new System.EventHandler(this.num_PulsewidthB_Enter);
            this.num_PulsewidthB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_PulsewidthB_KeyPress);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 74);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(56, 13);
            this.label17.Text = "AFE Fine";
            // 
            // num_AFEfineOffsetB
            // 
            this.num_AFEfineOffsetB.DecimalPlaces = 2;
            this.num_AFEfineOffsetB.Increment = new decimal(new int[] {
            3125,
            0,
            0,
            131072});
            this.num_AFEfineOffsetB.Location = new System.Drawing.Point(86, 72);
            this.num_AFEfineOffsetB.Maximum = new decimal(new int[] {
            96875,
            0,
            0,
            131072});
            this.num_AFEfineOffsetB.Name = "num_AFEfineOffsetB";
            this.num_AFEfineOffsetB.Size = new System.Drawing.Size(70, 20);
            this.num_AFEfineOffsetB.TabIndex = 5;
            this.num_AFEfineOffsetB.Enter += new System.EventHandler(this.num_AFEfineOffsetB_Enter);
            this.num_AFEfineOffsetB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_AFEfineOffsetB_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(160, 22);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(70, 13);
            this.label20.Text = "AFE Offset";
            // 
            // num_AFEoffsetB
            // 
            this.num_AFEoffsetB.Location = new System.Drawing.Point(236, 20);
            this.num_AFEoffsetB.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.num_AFEoffsetB.Name = "num_AFEoffsetB";
            this.num_AFEoffsetB.Size = new System.Drawing.Size(55, 20);
            this.num_AFEoffsetB.TabIndex = 7;
            this.num_AFEoffsetB.Enter += new System.EventHandler(this.num_AFEoffsetB_Enter);
            this.num_AFEoffsetB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_AFEoffsetB_KeyPress);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(160, 48);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(63, 13);
            this.label19.Text = "AFE Width";
            // 
            // num_AFEwidthB
            // 
            this.num_AFEwidthB.Location = new System.Drawing.Point(236, 46);
            this.num_AFEwidthB.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.num_AFEwidthB.Name = "num_AFEwidthB";
            this.num_AFEwidthB.Size = new System.Drawing.Size(55, 20);
            this.num_AFEwidthB.TabIndex = 9;
            this.num_AFEwidthB.Enter += new System.EventHandler(this.num_AFEwidthB_Enter);
            this.num_AFEwidthB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_AFEwidthB_KeyPress);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox11);
            this.groupBox6.Controls.Add(this.groupBox12);
            this.groupBox6.Location = new System.Drawing.Point(316, 18);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(308, 114);
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "LED / TIA";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label24);
            this.groupBox11.Controls.Add(this.cmb_LedSelect_B);
            this.groupBox11.Controls.Add(this.label22);
            this.groupBox11.Controls.Add(this.cmb_ledstatus_B);
            this.groupBox11.Controls.Add(this.label23);
            this.groupBox11.Controls.Add(this.num_pulseB);
            this.groupBox11.Location = new System.Drawing.Point(6, 16);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(190, 92);
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "LED";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 22);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(21, 13);
            this.label24.Text = "LED";
            // 
            // cmb_LedSelect_B
            // 
            this.cmb_LedSelect_B.Items.AddRange(new object[] {
                        "None",
                        "LED1",
                        "LED2",
                        "LED3"});
            this.cmb_LedSelect_B.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_LedSelect_B.FormattingEnabled = true;
            this.cmb_LedSelect_B.Location = new System.Drawing.Point(56, 19);
            this.cmb_LedSelect_B.Name = "cmb_LedSelect_B";
            this.cmb_LedSelect_B.Size = new System.Drawing.Size(125, 21);
            this.cmb_LedSelect_B.TabIndex = 1;
            this.cmb_LedSelect_B.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_LedSelect_B_KeyDown);
            this.cmb_LedSelect_B.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_LedSelect_B_KeyPress);
            this.cmb_LedSelect_B.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_LedSelect_B_KeyUp);
            this.cmb_LedSelect_B.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_LedSelect_B_MouseClick);
            this.cmb_LedSelect_B.SelectedIndexChanged += new System.EventHandler(this.cmb_LedSelect_B_SelectedIndexChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 45);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(42, 13);
            this.label22.Text = "Status";
            // 
            // cmb_ledstatus_B
            // 
            this.cmb_ledstatus_B.Items.AddRange(new object[] {
                        "Enabled",
                        "Disabled"});
            this.cmb_ledstatus_B.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledstatus_B.FormattingEnabled = true;
            this.cmb_ledstatus_B.Location = new System.Drawing.Point(56, 42);
            this.cmb_ledstatus_B.Name = "cmb_ledstatus_B";
            this.cmb_ledstatus_B.Size = new System.Drawing.Size(125, 21);
            this.cmb_ledstatus_B.TabIndex = 3;
            this.cmb_ledstatus_B.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_ledstatus_B_KeyDown);
            this.cmb_ledstatus_B.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_ledstatus_B_KeyPress);
            this.cmb_ledstatus_B.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_ledstatus_B_KeyUp);
            this.cmb_ledstatus_B.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_ledstatus_B_MouseClick);
            this.cmb_ledstatus_B.SelectedIndexChanged += new System.EventHandler(this.cmb_ledstatus_B_SelectedIndexChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 68);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(42, 13);
            this.label23.Text = "Pulses";
            // 
            // num_pulseB
            // 
            this.num_pulseB.Location = new System.Drawing.Point(56, 65);
            this.num_pulseB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.num_pulseB.Name = "num_pulseB";
            this.num_pulseB.Size = new System.Drawing.Size(60, 20);
            this.num_pulseB.TabIndex = 5;
            this.num_pulseB.Enter += new System.EventHandler(this.num_pulseB_Enter);
            this.num_pulseB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_pulseB_KeyPress);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label25);
            this.groupBox12.Controls.Add(this.cmb_TIAgain_B);
            this.groupBox12.Location = new System.Drawing.Point(202, 16);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(100, 92);
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "TIA";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 22);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(28, 13);
            this.label25.Text = "Gain";
            // 
            // cmb_TIAgain_B
            // 
            this.cmb_TIAgain_B.Items.AddRange(new object[] {
                        "200K",
                        "100K",
                        "50K",
                        "25K"});
            this.cmb_TIAgain_B.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_TIAgain_B.FormattingEnabled = true;
            this.cmb_TIAgain_B.Location = new System.Drawing.Point(6, 42);
            this.cmb_TIAgain_B.Name = "cmb_TIAgain_B";
            this.cmb_TIAgain_B.Size = new System.Drawing.Size(86, 21);
            this.cmb_TIAgain_B.TabIndex = 1;
            this.cmb_TIAgain_B.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_TIAgain_B_KeyDown);
            this.cmb_TIAgain_B.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_TIAgain_B_KeyPress);
            this.cmb_TIAgain_B.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_TIAgain_B_KeyUp);
            this.cmb_TIAgain_B.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_TIAgain_B_MouseClick);
            this.cmb_TIAgain_B.SelectedIndexChanged += new System.EventHandler(this.cmb_TIAgain_B_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label13);
            this.groupBox7.Controls.Add(this.cmb_ledcoarse1);
            this.groupBox7.Controls.Add(this.label8);
            this.groupBox7.Controls.Add(this.cmb_ledscalefactor1);
            this.groupBox7.Controls.Add(this.label16);
            this.groupBox7.Controls.Add(this.trb_led1);
            this.groupBox7.Controls.Add(this.label15);
            this.groupBox7.Controls.Add(this.tb_final_led1);
            this.groupBox7.Location = new System.Drawing.Point(8, 340);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(205, 150);
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "LED1";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 13);
            this.label13.Text = "Coarse (mA)";
            // 
            // cmb_ledcoarse1
            // 
            this.cmb_ledcoarse1.Items.AddRange(new object[] {
                        25,
                        40,
                        55,
                        70,
                        85,
                        100,
                        115,
                        130,
                        145,
                        160,
                        175,
                        190,
                        205,
                        220,
                        235,
                        250});
            this.cmb_ledcoarse1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledcoarse1.FormattingEnabled = true;
            this.cmb_ledcoarse1.Location = new System.Drawing.Point(86, 19);
            this.cmb_ledcoarse1.Name = "cmb_ledcoarse1";
            this.cmb_ledcoarse1.Size = new System.Drawing.Size(110, 21);
            this.cmb_ledcoarse1.TabIndex = 1;
            this.cmb_ledcoarse1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_ledcoarse1_KeyDown);
            this.cmb_ledcoarse1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_ledcoarse1_KeyPress);
            this.cmb_ledcoarse1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_ledcoarse1_KeyUp);
            this.cmb_ledcoarse1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_ledcoarse1_MouseClick);
            this.cmb_ledcoarse1.SelectedIndexChanged += new System.EventHandler(this.cmb_ledcoarse1_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.Text = "Scale";
            // 
            // cmb_ledscalefactor1
            // 
            this.cmb_ledscalefactor1.Items.AddRange(new object[] {
                        "40%",
                        "100%"});
            this.cmb_ledscalefactor1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledscalefactor1.FormattingEnabled = true;
            this.cmb_ledscalefactor1.Location = new System.Drawing.Point(86, 46);
            this.cmb_ledscalefactor1.Name = "cmb_ledscalefactor1";
            this.cmb_ledscalefactor1.Size = new System.Drawing.Size(110, 21);
            this.cmb_ledscalefactor1.TabIndex = 3;
            this.cmb_ledscalefactor1.SelectedIndexChanged += new System.EventHandler(this.cmb_ledscalefactor1_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 80);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(28, 13);
            this.label16.Text = "Fine";
            // 
            // trb_led1
            // 
            this.trb_led1.Location = new System.Drawing.Point(80, 73);
            this.trb_led1.Maximum = 31;
            this.trb_led1.Name = "trb_led1";
            this.trb_led1.Size = new System.Drawing.Size(120, 45);
            this.trb_led1.TabIndex = 5;
            this.trb_led1.MouseLeave += new System.EventHandler(this.trb_led1_MouseLeave);
            this.trb_led1.ValueChanged += new System.EventHandler(this.trb_led1_ValueChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 122);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(84, 13);
            this.label15.Text = "Current (mA)";
            // 
            // tb_final_led1
            // 
            this.tb_final_led1.Location = new System.Drawing.Point(86, 119);
            this.tb_final_led1.Name = "tb_final_led1";
            this.tb_final_led1.ReadOnly = true;
            this.tb_final_led1.Size = new System.Drawing.Size(110, 20);
            this.tb_final_led1.TabIndex = 7;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.label29);
            this.groupBox13.Controls.Add(this.cmb_ledcoarse2);
            this.groupBox13.Controls.Add(this.label28);
            this.groupBox13.Controls.Add(this.cmb_ledscalefactor2);
            this.groupBox13.Controls.Add(this.label26);
            this.groupBox13.Controls.Add(this.trb_led2);
            this.groupBox13.Controls.Add(this.label27);
            this.groupBox13.Controls.Add(this.tb_final_led2);
            this.groupBox13.Location = new System.Drawing.Point(218, 340);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(205, 150);
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "LED2";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(6, 22);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(77, 13);
            this.label29.Text = "Coarse (mA)";
            // 
            // cmb_ledcoarse2
            // 
            this.cmb_ledcoarse2.Items.AddRange(new object[] {
                        25,
                        40,
                        55,
                        70,
                        85,
                        100,
                        115,
                        130,
                        145,
                        160,
                        175,
                        190,
                        205,
                        220,
                        235,
                        250});
            this.cmb_ledcoarse2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledcoarse2.FormattingEnabled = true;
            this.cmb_ledcoarse2.Location = new System.Drawing.Point(86, 19);
            this.cmb_ledcoarse2.Name = "cmb_ledcoarse2";
            this.cmb_ledcoarse2.Size = new System.Drawing.Size(110, 21);
            this.cmb_ledcoarse2.TabIndex = 1;
            this.cmb_ledcoarse2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_ledcoarse2_KeyDown);
            this.cmb_ledcoarse2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_ledcoarse2_KeyPress);
            this.cmb_ledcoarse2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_ledcoarse2_KeyUp);
            this.cmb_ledcoarse2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_ledcoarse2_MouseClick);
            this.cmb_ledcoarse2.SelectedIndexChanged += new System.EventHandler(this.cmb_ledcoarse2_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(6, 49);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(35, 13);
            this.label28.Text = "Scale";
            // 
            // cmb_ledscalefactor2
            // 
            this.cmb_ledscalefactor2.Items.AddRange(new object[] {
                        "40%",
                        "100%"});
            this.cmb_ledscalefactor2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledscalefactor2.FormattingEnabled = true;
            this.cmb_ledscalefactor2.Location = new System.Drawing.Point(86, 46);
            this.cmb_ledscalefactor2.Name = "cmb_ledscalefactor2";
            this.cmb_ledscalefactor2.Size = new System.Drawing.Size(110, 21);
            this.cmb_ledscalefactor2.TabIndex = 3;
            this.cmb_ledscalefactor2.SelectedIndexChanged += new System.EventHandler(this.cmb_ledscalefactor2_SelectedIndexChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 80);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(28, 13);
            this.label26.Text = "Fine";
            // 
            // trb_led2
            // 
            this.trb_led2.Location = new System.Drawing.Point(80, 73);
            this.trb_led2.Maximum = 31;
            this.trb_led2.Name = "trb_led2";
            this.trb_led2.Size = new System.Drawing.Size(120, 45);
            this.trb_led2.TabIndex = 5;
            this.trb_led2.MouseLeave += new System.EventHandler(this.trb_led2_MouseLeave);
            this.trb_led2.ValueChanged += new System.EventHandler(this.trb_led2_ValueChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(6, 122);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(84, 13);
            this.label27.Text = "Current (mA)";
            // 
            // tb_final_led2
            // 
            this.tb_final_led2.Location = new System.Drawing.Point(86, 119);
            this.tb_final_led2.Name = "tb_final_led2";
            this.tb_final_led2.ReadOnly = true;
            this.tb_final_led2.Size = new System.Drawing.Size(110, 20);
            this.tb_final_led2.TabIndex = 7;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.label33);
            this.groupBox14.Controls.Add(this.cmb_ledcoarse3);
            this.groupBox14.Controls.Add(this.label32);
            this.groupBox14.Controls.Add(this.cmb_ledscalefactor3);
            this.groupBox14.Controls.Add(this.label30);
            this.groupBox14.Controls.Add(this.trb_led3);
            this.groupBox14.Controls.Add(this.label31);
            this.groupBox14.Controls.Add(this.tb_final_led3);
            this.groupBox14.Location = new System.Drawing.Point(428, 340);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(205, 150);
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "LED3";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(6, 22);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(77, 13);
            this.label33.Text = "Coarse (mA)";
            // 
            // cmb_ledcoarse3
            // 
            this.cmb_ledcoarse3.Items.AddRange(new object[] {
                        25,
                        40,
                        55,
                        70,
                        85,
                        100,
                        115,
                        130,
                        145,
                        160,
                        175,
                        190,
                        205,
                        220,
                        235,
                        250});
            this.cmb_ledcoarse3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledcoarse3.FormattingEnabled = true;
            this.cmb_ledcoarse3.Location = new System.Drawing.Point(86, 19);
            this.cmb_ledcoarse3.Name = "cmb_ledcoarse3";
            this.cmb_ledcoarse3.Size = new System.Drawing.Size(110, 21);
            this.cmb_ledcoarse3.TabIndex = 1;
            this.cmb_ledcoarse3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_ledcoarse3_KeyDown);
            this.cmb_ledcoarse3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_ledcoarse3_KeyPress);
            this.cmb_ledcoarse3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmb_ledcoarse3_KeyUp);
            this.cmb_ledcoarse3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmb_ledcoarse3_MouseClick);
            this.cmb_ledcoarse3.SelectedIndexChanged += new System.EventHandler(this.cmb_ledcoarse3_SelectedIndexChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(6, 49);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(35, 13);
            this.label32.Text = "Scale";
            // 
            // cmb_ledscalefactor3
            // 
            this.cmb_ledscalefactor3.Items.AddRange(new object[] {
                        "40%",
                        "100%"});
            this.cmb_ledscalefactor3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ledscalefactor3.FormattingEnabled = true;
            this.cmb_ledscalefactor3.Location = new System.Drawing.Point(86, 46);
            this.cmb_ledscalefactor3.Name = "cmb_ledscalefactor3";
            this.cmb_ledscalefactor3.Size = new System.Drawing.Size(110, 21);
            this.cmb_ledscalefactor3.TabIndex = 3;
            this.cmb_ledscalefactor3.SelectedIndexChanged += new System.EventHandler(this.cmb_ledscalefactor3_SelectedIndexChanged);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(6, 80);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(28, 13);
            this.label30.Text = "Fine";
            // 
            // trb_led3
            // 
            this.trb_led3.Location = new System.Drawing.Point(80, 73);
            this.trb_led3.Maximum = 31;
            this.trb_led3.Name = "trb_led3";
            this.trb_led3.Size = new System.Drawing.Size(120, 45);
            this.trb_led3.TabIndex = 5;
            this.trb_led3.MouseLeave += new System.EventHandler(this.trb_led3_MouseLeave);
            this.trb_led3.ValueChanged += new System.EventHandler(this.trb_led3_ValueChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(6, 122);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(84, 13);
            this.label31.Text = "Current (mA)";
            // 
            // tb_final_led3
            // 
            this.tb_final_led3.Location = new System.Drawing.Point(86, 119);
            this.tb_final_led3.Name = "tb_final_led3";
            this.tb_final_led3.ReadOnly = true;
            this.tb_final_led3.Size = new System.Drawing.Size(110, 20);
            this.tb_final_led3.TabIndex = 7;
            // 
            // gbFirmwareVersion
            // 
            this.gbFirmwareVersion.Controls.Add(this.label2);
            this.gbFirmwareVersion.Controls.Add(this.lblPlatform);
            this.gbFirmwareVersion.Controls.Add(this.label4);
            this.gbFirmwareVersion.Controls.Add(this.lblDevice);
            this.gbFirmwareVersion.Controls.Add(this.label1);
            this.gbFirmwareVersion.Controls.Add(this.lblFirmwareVersion);
            this.gbFirmwareVersion.Location = new System.Drawing.Point(4, 28);
            this.gbFirmwareVersion.Name = "gbFirmwareVersion";
            this.gbFirmwareVersion.Size = new System.Drawing.Size(180, 84);
            this.gbFirmwareVersion.TabStop = false;
            this.gbFirmwareVersion.Text = "Firmware";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.Text = "Platform:";
            // 
            // lblPlatform
            // 
            this.lblPlatform.AutoSize = true;
            this.lblPlatform.Location = new System.Drawing.Point(70, 20);
            this.lblPlatform.Name = "lblPlatform";
            this.lblPlatform.Size = new System.Drawing.Size(0, 13);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.Text = "Device:";
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.Location = new System.Drawing.Point(70, 40);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(0, 13);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.Text = "Version:";
            // 
            // lblFirmwareVersion
            // 
            this.lblFirmwareVersion.AutoSize = true;
            this.lblFirmwareVersion.Location = new System.Drawing.Point(70, 60);
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            this.lblFirmwareVersion.Size = new System.Drawing.Size(13, 13);
            this.lblFirmwareVersion.Text = "0";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cb_enableUDP);
            this.groupBox2.Location = new System.Drawing.Point(4, 116);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(180, 44);
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Remote Control";
            // 
            // cb_enableUDP
            // 
            this.cb_enableUDP.AutoSize = true;
            this.cb_enableUDP.Location = new System.Drawing.Point(10, 18);
            this.cb_enableUDP.Name = "cb_enableUDP";
            this.cb_enableUDP.Size = new System.Drawing.Size(110, 17);
            this.cb_enableUDP.Text = "UDP (Disabled)";
            this.cb_enableUDP.UseVisualStyleBackColor = true;
            this.cb_enableUDP.TabIndex = 0;
            this.cb_enableUDP.CheckedChanged += new System.EventHandler(this.cb_enableUDP_CheckedChanged);
            // 
            // gbConfigPath
            // 
            this.gbConfigPath.Controls.Add(this.lblConfigFile);
            this.gbConfigPath.Location = new System.Drawing.Point(4, 164);
            this.gbConfigPath.Name = "gbConfigPath";
            this.gbConfigPath.Size = new System.Drawing.Size(180, 44);
            this.gbConfigPath.TabStop = false;
            this.gbConfigPath.Text = "Configuration File";
            // 
            // lblConfigFile
            // 
            this.lblConfigFile.AutoEllipsis = true;
            this.lblConfigFile.Location = new System.Drawing.Point(8, 20);
            this.lblConfigFile.Name = "lblConfigFile";
            this.lblConfigFile.Size = new System.Drawing.Size(164, 16);
            this.lblConfigFile.Text = "None";
            // 
            // gb_SingleRegisterControl
            // 
            this.gb_SingleRegisterControl.Controls.Add(this.label5);
            this.gb_SingleRegisterControl.Controls.Add(this.tb_RegAddress);
            this.gb_SingleRegisterControl.Controls.Add(this.label7);
            this.gb_SingleRegisterControl.Controls.Add(this.label6);
            this.gb_SingleRegisterControl.Controls.Add(this.tb_RegValue);
            this.gb_SingleRegisterControl.Controls.Add(this.btn_ReadRegister);
            this.gb_SingleRegisterControl.Controls.Add(this.btn_WriteRegister);
            this.gb_SingleRegisterControl.Enabled = false;
            this.gb_SingleRegisterControl.Location = new System.Drawing.Point(4, 212);
            this.gb_SingleRegisterControl.Name = "gb_SingleRegisterControl";
            this.gb_SingleRegisterControl.Size = new System.Drawing.Size(180, 112);
            this.gb_SingleRegisterControl.TabStop = false;
            this.gb_SingleRegisterControl.Text = "Register Read / Write";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 13);
            this.label5.Text = "Address";
            // 
            // tb_RegAddress
            // 
            this.tb_RegAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tb_RegAddress.Location = new System.Drawing.Point(64, 19);
            this.tb_RegAddress.MaxLength = 2;
            this.tb_RegAddress.Name = "tb_RegAddress";
            this.tb_RegAddress.Size = new System.Drawing.Size(60, 20);
            this.tb_RegAddress.TabIndex = 1;
            this.tb_RegAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_RegAddress_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(130, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.Text = "(hex)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.Text = "Value";
            // 
            // tb_RegValue
            // 
            this.tb_RegValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tb_RegValue.Location = new System.Drawing.Point(64, 47);
            this.tb_RegValue.MaxLength = 4;
            this.tb_RegValue.Name = "tb_RegValue";
            this.tb_RegValue.Size = new System.Drawing.Size(60, 20);
            this.tb_RegValue.TabIndex = 4;
            this.tb_RegValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_RegValue_KeyPress);
            // 
            // btn_ReadRegister
            // 
            this.btn_ReadRegister.Location = new System.Drawing.Point(8, 78);
            this.btn_ReadRegister.Name = "btn_ReadRegister";
            this.btn_ReadRegister.Size = new System.Drawing.Size(75, 25);
            this.btn_ReadRegister.Text = "Read";
            this.btn_ReadRegister.UseVisualStyleBackColor = true;
            this.btn_ReadRegister.TabIndex = 5;
            this.btn_ReadRegister.Click += new System.EventHandler(this.btn_ReadRegister_Click);
            // 
            // btn_WriteRegister
            // 
            this.btn_WriteRegister.Location = new System.Drawing.Point(92, 78);
            this.btn_WriteRegister.Name = "btn_WriteRegister";
            this.btn_WriteRegister.Size = new System.Drawing.Size(75, 25);
            this.btn_WriteRegister.Text = "Write";
            this.btn_WriteRegister.UseVisualStyleBackColor = true;
            this.btn_WriteRegister.TabIndex = 6;
            this.btn_WriteRegister.Click += new System.EventHandler(this.btn_WriteRegister_Click);
            // 
            // btn_toggleRegView
            // 
            this.btn_toggleRegView.Location = new System.Drawing.Point(4, 330);
            this.btn_toggleRegView.Name = "btn_toggleRegView";
            this.btn_toggleRegView.Size = new System.Drawing.Size(180, 26);
            this.btn_toggleRegView.Text = "Go to HighLevel";
            this.btn_toggleRegView.UseVisualStyleBackColor = true;
            this.btn_toggleRegView.TabIndex = 7;
            this.btn_toggleRegView.Click += new System.EventHandler(this.btn_toggleRegView_Click);
            // 
            // pbRALDAREN1
            // 
            this.pbRALDAREN1.Location = new System.Drawing.Point(4, 362);
            this.pbRALDAREN1.Name = "pbRALDAREN1";
            this.pbRALDAREN1.Size = new System.Drawing.Size(180, 60);
            this.pbRALDAREN1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbRALDAREN1.TabStop = false;
            // 
            // lblRegisterView
            // 
            this.lblRegisterView.AutoSize = true;
            this.lblRegisterView.Location = new System.Drawing.Point(192, 32);
            this.lblRegisterView.Name = "lblRegisterView";
            this.lblRegisterView.Size = new System.Drawing.Size(98, 13);
            this.lblRegisterView.Text = "Register View:";
            // 
            // comboRegisterView
            // 
            this.comboRegisterView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRegisterView.Enabled = false;
            this.comboRegisterView.FormattingEnabled = true;
            this.comboRegisterView.Location = new System.Drawing.Point(288, 28);
            this.comboRegisterView.Name = "comboRegisterView";
            this.comboRegisterView.Size = new System.Drawing.Size(232, 21);
            this.comboRegisterView.TabIndex = 10;
            this.comboRegisterView.SelectedIndexChanged += new System.EventHandler(this.comboRegisterView_SelectedIndexChanged);
            // 
            // dgRegisters
            // 
            this.dgRegisters.AllowUserToAddRows = false;
            this.dgRegisters.AllowUserToDeleteRows = false;
            this.dgRegisters.AllowUserToResizeRows = false;
            this.dgRegisters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgRegisters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgRegisters.Enabled = false;
            this.dgRegisters.Location = new System.Drawing.Point(192, 56);
            this.dgRegisters.Name = "dgRegisters";
            this.dgRegisters.RowHeadersVisible = false;
            this.dgRegisters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgRegisters.Size = new System.Drawing.Size(328, 520);
            this.dgRegisters.TabIndex = 11;
            this.dgRegisters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRegisters_CellEndEdit);
            this.dgRegisters.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgRegisters_CellValidating);
            this.dgRegisters.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRegisters_RowEnter);
            this.dgRegisters.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgRegisters_Scroll);
            this.dgRegisters.SelectionChanged += new System.EventHandler(this.dgRegisters_SelectionChanged);
            this.dgRegisters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgRegisters_MouseDown);
            // 
            // lblRegisterFieldEditView
            // 
            this.lblRegisterFieldEditView.AutoSize = true;
            this.lblRegisterFieldEditView.Location = new System.Drawing.Point(528, 32);
            this.lblRegisterFieldEditView.Name = "lblRegisterFieldEditView";
            this.lblRegisterFieldEditView.Size = new System.Drawing.Size(112, 13);
            this.lblRegisterFieldEditView.Text = "Register Fields:";
            // 
            // dgvRegEdit
            // 
            this.dgvRegEdit.AllowUserToAddRows = false;
            this.dgvRegEdit.AllowUserToDeleteRows = false;
            this.dgvRegEdit.AllowUserToResizeRows = false;
            this.dgvRegEdit.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRegEdit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRegEdit.Enabled = false;
            this.dgvRegEdit.Location = new System.Drawing.Point(528, 56);
            this.dgvRegEdit.Name = "dgvRegEdit";
            this.dgvRegEdit.RowHeadersVisible = false;
            this.dgvRegEdit.Size = new System.Drawing.Size(300, 488);
            this.dgvRegEdit.TabIndex = 13;
            this.dgvRegEdit.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRegEdit_CellEndEdit);
            this.dgvRegEdit.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvRegEdit_CellValidating);
            this.dgvRegEdit.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRegEdit_CellValueChanged);
            this.dgvRegEdit.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRegEdit_RowEnter);
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(753, 550);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 26);
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.TabIndex = 14;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.connectToolStripMenuItem,
                        this.disconnectToolStripMenuItem,
                        this.toolStripSeparator1,
                        this.loadCfgToolStripMenuItem,
                        this.saveCfgToolStripMenuItem,
                        this.applyConfigToolStripMenuItem,
                        this.toolStripSeparator2,
                        this.dumpToolStripMenuItem,
                        this.traceToolStripMenuItem,
                        this.toolStripSeparator3,
                        this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Enabled = false;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // loadCfgToolStripMenuItem
            // 
            this.loadCfgToolStripMenuItem.Enabled = false;
            this.loadCfgToolStripMenuItem.Name = "loadCfgToolStripMenuItem";
            this.loadCfgToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.loadCfgToolStripMenuItem.Text = "Load Cfg...";
            this.loadCfgToolStripMenuItem.Click += new System.EventHandler(this.loadCfgToolStripMenuItem_Click);
            // 
            // saveCfgToolStripMenuItem
            // 
            this.saveCfgToolStripMenuItem.Enabled = false;
            this.saveCfgToolStripMenuItem.Name = "saveCfgToolStripMenuItem";
            this.saveCfgToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveCfgToolStripMenuItem.Text = "Save Cfg...";
            this.saveCfgToolStripMenuItem.Click += new System.EventHandler(this.saveCfgToolStripMenuItem_Click);
            // 
            // applyConfigToolStripMenuItem
            // 
            this.applyConfigToolStripMenuItem.Enabled = false;
            this.applyConfigToolStripMenuItem.Name = "applyConfigToolStripMenuItem";
            this.applyConfigToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.applyConfigToolStripMenuItem.Text = "Apply Config";
            this.applyConfigToolStripMenuItem.Click += new System.EventHandler(this.applyConfigToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // dumpToolStripMenuItem
            // 
            this.dumpToolStripMenuItem.Enabled = false;
            this.dumpToolStripMenuItem.Name = "dumpToolStripMenuItem";
            this.dumpToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.dumpToolStripMenuItem.Text = "Dump Registers...";
            this.dumpToolStripMenuItem.Click += new System.EventHandler(this.dumpToolStripMenuItem_Click);
            // 
            // traceToolStripMenuItem
            // 
            this.traceToolStripMenuItem.Name = "traceToolStripMenuItem";
            this.traceToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.traceToolStripMenuItem.Text = "Trace";
            this.traceToolStripMenuItem.Click += new System.EventHandler(this.traceToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.optionsToolStripMenuItem,
                        this.autoUpdateToolStripMenuItem,
                        this.checkForUpdatesToolStripMenuItem,
                        this.firmwareUpdateToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            this.toolsToolStripMenuItem.Click += new System.EventHandler(this.toolsToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.optionsToolStripMenuItem.Text = "Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // autoUpdateToolStripMenuItem
            // 
            this.autoUpdateToolStripMenuItem.Name = "autoUpdateToolStripMenuItem";
            this.autoUpdateToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.autoUpdateToolStripMenuItem.Text = "Auto Update";
            this.autoUpdateToolStripMenuItem.Click += new System.EventHandler(this.autoUpdateToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // firmwareUpdateToolStripMenuItem
            // 
            this.firmwareUpdateToolStripMenuItem.Name = "firmwareUpdateToolStripMenuItem";
            this.firmwareUpdateToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.firmwareUpdateToolStripMenuItem.Text = "Firmware Update";
            this.firmwareUpdateToolStripMenuItem.Click += new System.EventHandler(this.firmwareUpdateToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripStatusLabelConnection
            // 
            this.toolStripStatusLabelConnection.Name = "toolStripStatusLabelConnection";
            this.toolStripStatusLabelConnection.Size = new System.Drawing.Size(85, 17);
            this.toolStripStatusLabelConnection.Text = "No Connection";
            // 
            // toolStripStatusError
            // 
            this.toolStripStatusError.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusError.Name = "toolStripStatusError";
            this.toolStripStatusError.Size = new System.Drawing.Size(0, 17);
            // 
            // MainWindows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 604);
            this.Controls.Add(this.pan_HighLevel);
            this.Controls.Add(this.gbFirmwareVersion);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbConfigPath);
            this.Controls.Add(this.gb_SingleRegisterControl);
            this.Controls.Add(this.btn_toggleRegView);
            this.Controls.Add(this.pbRALDAREN1);
            this.Controls.Add(this.lblRegisterView);
            this.Controls.Add(this.comboRegisterView);
            this.Controls.Add(this.dgRegisters);
            this.Controls.Add(this.lblRegisterFieldEditView);
            this.Controls.Add(this.dgvRegEdit);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainWindows";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ADUX1020 Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindows_FormClosing);
            this.Load += new System.EventHandler(this.MainWindows_Load);
            this.Shown += new System.EventHandler(this.MainWindows_Shown);
            this.gb_SingleRegisterControl.ResumeLayout(false);
            this.gb_SingleRegisterControl.PerformLayout();
            this.gbConfigPath.ResumeLayout(false);
            this.gbConfigPath.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbFirmwareVersion.ResumeLayout(false);
            this.gbFirmwareVersion.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.gb_highlevelview.ResumeLayout(false);
            this.gb_highlevelview.PerformLayout();
            this.pan_HighLevel.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.registerSetClassBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_sampfrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseOffsetA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numpulsewidth_A)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEfineOffsetA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEoffsetA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAFEwidth_A)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseOffsetB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_PulsewidthB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEfineOffsetB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEoffsetB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AFEwidthB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_pulseB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trb_led1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trb_led2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trb_led3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRALDAREN1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgRegisters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRegEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
