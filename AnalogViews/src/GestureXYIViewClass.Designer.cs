namespace Analog.Views
{
    partial class GestureXYIViewClass
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabXYIGraphControl = new System.Windows.Forms.TabControl();
            this.tabTimeView = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_SlotB = new System.Windows.Forms.GroupBox();
            this.cb_SlotBSum = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.X1X2Y1Y2AutoScaleEnable = new System.Windows.Forms.CheckBox();
            this.NUDMaxVal = new System.Windows.Forms.NumericUpDown();
            this.NUDMinVal = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkOffset = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_AvgSumA = new System.Windows.Forms.CheckBox();
            this.cb_SDsum_A = new System.Windows.Forms.CheckBox();
            this.lbl_AvgSum_A = new System.Windows.Forms.Label();
            this.lbl_SD_SumA = new System.Windows.Forms.Label();
            this.cb_AvgA2 = new System.Windows.Forms.CheckBox();
            this.cb_SDA1 = new System.Windows.Forms.CheckBox();
            this.cb_AvgA3 = new System.Windows.Forms.CheckBox();
            this.cb_AvgA4 = new System.Windows.Forms.CheckBox();
            this.cb_SDA2 = new System.Windows.Forms.CheckBox();
            this.cb_SDA3 = new System.Windows.Forms.CheckBox();
            this.cb_SDA4 = new System.Windows.Forms.CheckBox();
            this.cb_AvgA1 = new System.Windows.Forms.CheckBox();
            this.lbl_AvgX1_A = new System.Windows.Forms.Label();
            this.lbl_SDY1_A = new System.Windows.Forms.Label();
            this.lbl_AvgX2_A = new System.Windows.Forms.Label();
            this.lbl_SDY2_A = new System.Windows.Forms.Label();
            this.lbl_AvgY1_A = new System.Windows.Forms.Label();
            this.lbl_SDX1_A = new System.Windows.Forms.Label();
            this.lbl_AvgY2_A = new System.Windows.Forms.Label();
            this.lbl_SDX2_A = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb_AvgSumB = new System.Windows.Forms.CheckBox();
            this.cb_SDsum_B = new System.Windows.Forms.CheckBox();
            this.lbl_AvgSum_B = new System.Windows.Forms.Label();
            this.lbl_SD_SumB = new System.Windows.Forms.Label();
            this.cb_AvgB2 = new System.Windows.Forms.CheckBox();
            this.cb_SDB1 = new System.Windows.Forms.CheckBox();
            this.cb_AvgB3 = new System.Windows.Forms.CheckBox();
            this.cb_AvgB4 = new System.Windows.Forms.CheckBox();
            this.cb_SDB2 = new System.Windows.Forms.CheckBox();
            this.cb_SDB3 = new System.Windows.Forms.CheckBox();
            this.cb_SDB4 = new System.Windows.Forms.CheckBox();
            this.cb_AvgB1 = new System.Windows.Forms.CheckBox();
            this.lbl_SDY1_B = new System.Windows.Forms.Label();
            this.lbl_SDY2_B = new System.Windows.Forms.Label();
            this.lbl_AvgX1_B = new System.Windows.Forms.Label();
            this.lbl_AvgX2_B = new System.Windows.Forms.Label();
            this.lbl_SDX1_B = new System.Windows.Forms.Label();
            this.lbl_AvgY1_B = new System.Windows.Forms.Label();
            this.lbl_SDX2_B = new System.Windows.Forms.Label();
            this.lbl_AvgY2_B = new System.Windows.Forms.Label();
            this.gb_SlotA = new System.Windows.Forms.GroupBox();
            this.cb_SlotASum = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.zedgraphDataXY_timeGraph = new ZedGraph.ZedGraphControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmb_modeselect = new System.Windows.Forms.ComboBox();
            this.label45 = new System.Windows.Forms.Label();
            this.lbl_modeselect = new System.Windows.Forms.Label();
            this.num_timegraphCount = new System.Windows.Forms.NumericUpDown();
            this.UDPTransferEnabled = new System.Windows.Forms.CheckBox();
            this.cbPlayFile = new System.Windows.Forms.CheckBox();
            this.cbX1X2Y1Y2 = new System.Windows.Forms.CheckBox();
            this.cbSaveRawData = new System.Windows.Forms.CheckBox();
            this.tabFrequencyView = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.num_FFTSamples = new System.Windows.Forms.NumericUpDown();
            this.label46 = new System.Windows.Forms.Label();
            this.cmb_ChannelSelect = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmb_ScaleType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.zedgraphDataXY_freqGraph = new ZedGraph.ZedGraphControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            ((System.ComponentModel.ISupportInitialize)(this.numSamplesCount)).BeginInit();
            this.tabXYIGraphControl.SuspendLayout();
            this.tabTimeView.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gb_SlotB.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDMaxVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDMinVal)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gb_SlotA.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_timegraphCount)).BeginInit();
            this.tabFrequencyView.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_FFTSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.SuspendLayout();
            // 
            // mtbCalibrationTarget_B
            // 
            this.mtbCalibrationTarget_B.Margin = new System.Windows.Forms.Padding(4);
            // 
            // mtbCalibrationTarget
            // 
            this.mtbCalibrationTarget.Margin = new System.Windows.Forms.Padding(4);
            // 
            // numSamplesCount
            // 
            this.numSamplesCount.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // tabXYIGraphControl
            // 
            this.tabXYIGraphControl.Controls.Add(this.tabTimeView);
            this.tabXYIGraphControl.Controls.Add(this.tabFrequencyView);
            this.tabXYIGraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabXYIGraphControl.Location = new System.Drawing.Point(0, 25);
            this.tabXYIGraphControl.Name = "tabXYIGraphControl";
            this.tabXYIGraphControl.SelectedIndex = 0;
            this.tabXYIGraphControl.Size = new System.Drawing.Size(989, 665);
            this.tabXYIGraphControl.TabIndex = 3;
            this.tabXYIGraphControl.SelectedIndexChanged += new System.EventHandler(this.tabXYIGraphControl_SelectedTabIndexChanged);
            // 
            // tabTimeView
            // 
            this.tabTimeView.Controls.Add(this.tableLayoutPanel2);
            this.tabTimeView.Location = new System.Drawing.Point(4, 22);
            this.tabTimeView.Name = "tabTimeView";
            this.tabTimeView.Size = new System.Drawing.Size(981, 639);
            this.tabTimeView.TabIndex = 4;
            this.tabTimeView.Text = "Time View";
            this.tabTimeView.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.zedgraphDataXY_timeGraph, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 159F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(981, 639);
            this.tableLayoutPanel2.TabIndex = 255;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.38235F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.38235F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.21569F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.5098F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.5098F));
            this.tableLayoutPanel1.Controls.Add(this.gb_SlotB, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.gb_SlotA, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 483);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(975, 153);
            this.tableLayoutPanel1.TabIndex = 254;
            // 
            // gb_SlotB
            // 
            this.gb_SlotB.Controls.Add(this.cb_SlotBSum);
            this.gb_SlotB.Controls.Add(this.checkBox7);
            this.gb_SlotB.Controls.Add(this.checkBox8);
            this.gb_SlotB.Controls.Add(this.checkBox6);
            this.gb_SlotB.Controls.Add(this.checkBox5);
            this.gb_SlotB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_SlotB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_SlotB.Location = new System.Drawing.Point(182, 3);
            this.gb_SlotB.Name = "gb_SlotB";
            this.gb_SlotB.Size = new System.Drawing.Size(173, 147);
            this.gb_SlotB.TabIndex = 216;
            this.gb_SlotB.TabStop = false;
            this.gb_SlotB.Text = "Slot B";
            // 
            // cb_SlotBSum
            // 
            this.cb_SlotBSum.AutoSize = true;
            this.cb_SlotBSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_SlotBSum.Location = new System.Drawing.Point(13, 109);
            this.cb_SlotBSum.Name = "cb_SlotBSum";
            this.cb_SlotBSum.Size = new System.Drawing.Size(117, 17);
            this.cb_SlotBSum.TabIndex = 188;
            this.cb_SlotBSum.Text = "Slot B Sum - Brown";
            this.cb_SlotBSum.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.Checked = true;
            this.checkBox7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox7.Location = new System.Drawing.Point(13, 64);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(112, 17);
            this.checkBox7.TabIndex = 185;
            this.checkBox7.Text = "Channel 3-Orange";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // checkBox8
            // 
            this.checkBox8.AutoSize = true;
            this.checkBox8.Checked = true;
            this.checkBox8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox8.Location = new System.Drawing.Point(13, 86);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(113, 17);
            this.checkBox8.TabIndex = 184;
            this.checkBox8.Text = "Channel 4-Maroon";
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox6.Location = new System.Drawing.Point(13, 42);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(119, 17);
            this.checkBox6.TabIndex = 186;
            this.checkBox6.Text = "Channel 2-Magenta";
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox5.Location = new System.Drawing.Point(13, 19);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(116, 17);
            this.checkBox5.TabIndex = 187;
            this.checkBox5.Text = "Channel 1-SkyBlue";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.X1X2Y1Y2AutoScaleEnable);
            this.groupBox3.Controls.Add(this.NUDMaxVal);
            this.groupBox3.Controls.Add(this.NUDMinVal);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.checkOffset);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(361, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(132, 147);
            this.groupBox3.TabIndex = 218;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Scale";
            // 
            // X1X2Y1Y2AutoScaleEnable
            // 
            this.X1X2Y1Y2AutoScaleEnable.AutoSize = true;
            this.X1X2Y1Y2AutoScaleEnable.Checked = true;
            this.X1X2Y1Y2AutoScaleEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.X1X2Y1Y2AutoScaleEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.X1X2Y1Y2AutoScaleEnable.Location = new System.Drawing.Point(6, 19);
            this.X1X2Y1Y2AutoScaleEnable.Name = "X1X2Y1Y2AutoScaleEnable";
            this.X1X2Y1Y2AutoScaleEnable.Size = new System.Drawing.Size(108, 17);
            this.X1X2Y1Y2AutoScaleEnable.TabIndex = 222;
            this.X1X2Y1Y2AutoScaleEnable.Text = "AutoScaleEnable";
            this.X1X2Y1Y2AutoScaleEnable.UseVisualStyleBackColor = true;
            this.X1X2Y1Y2AutoScaleEnable.CheckedChanged += new System.EventHandler(this.X1X2Y1Y2AutoScaleEnable_CheckedChanged_1);
            // 
            // NUDMaxVal
            // 
            this.NUDMaxVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDMaxVal.Location = new System.Drawing.Point(38, 74);
            this.NUDMaxVal.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.NUDMaxVal.Name = "NUDMaxVal";
            this.NUDMaxVal.Size = new System.Drawing.Size(76, 20);
            this.NUDMaxVal.TabIndex = 253;
            this.NUDMaxVal.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.NUDMaxVal.ValueChanged += new System.EventHandler(this.NUDMaxVal_ValueChanged);
            // 
            // NUDMinVal
            // 
            this.NUDMinVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NUDMinVal.Location = new System.Drawing.Point(38, 39);
            this.NUDMinVal.Maximum = new decimal(new int[] {
            -2,
            0,
            0,
            0});
            this.NUDMinVal.Name = "NUDMinVal";
            this.NUDMinVal.Size = new System.Drawing.Size(76, 20);
            this.NUDMinVal.TabIndex = 252;
            this.NUDMinVal.ValueChanged += new System.EventHandler(this.NUDMinVal_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(11, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 223;
            this.label2.Text = "Min";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(10, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 13);
            this.label4.TabIndex = 224;
            this.label4.Text = "Max";
            // 
            // checkOffset
            // 
            this.checkOffset.AutoSize = true;
            this.checkOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkOffset.Location = new System.Drawing.Point(13, 110);
            this.checkOffset.Name = "checkOffset";
            this.checkOffset.Size = new System.Drawing.Size(90, 17);
            this.checkOffset.TabIndex = 227;
            this.checkOffset.Text = "Offset Enable";
            this.checkOffset.UseVisualStyleBackColor = true;
            this.checkOffset.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb_AvgSumA);
            this.groupBox1.Controls.Add(this.cb_SDsum_A);
            this.groupBox1.Controls.Add(this.lbl_AvgSum_A);
            this.groupBox1.Controls.Add(this.lbl_SD_SumA);
            this.groupBox1.Controls.Add(this.cb_AvgA2);
            this.groupBox1.Controls.Add(this.cb_SDA1);
            this.groupBox1.Controls.Add(this.cb_AvgA3);
            this.groupBox1.Controls.Add(this.cb_AvgA4);
            this.groupBox1.Controls.Add(this.cb_SDA2);
            this.groupBox1.Controls.Add(this.cb_SDA3);
            this.groupBox1.Controls.Add(this.cb_SDA4);
            this.groupBox1.Controls.Add(this.cb_AvgA1);
            this.groupBox1.Controls.Add(this.lbl_AvgX1_A);
            this.groupBox1.Controls.Add(this.lbl_SDY1_A);
            this.groupBox1.Controls.Add(this.lbl_AvgX2_A);
            this.groupBox1.Controls.Add(this.lbl_SDY2_A);
            this.groupBox1.Controls.Add(this.lbl_AvgY1_A);
            this.groupBox1.Controls.Add(this.lbl_SDX1_A);
            this.groupBox1.Controls.Add(this.lbl_AvgY2_A);
            this.groupBox1.Controls.Add(this.lbl_SDX2_A);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(499, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 147);
            this.groupBox1.TabIndex = 250;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Slot A";
            // 
            // cb_AvgSumA
            // 
            this.cb_AvgSumA.AutoSize = true;
            this.cb_AvgSumA.Checked = true;
            this.cb_AvgSumA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgSumA.Location = new System.Drawing.Point(8, 115);
            this.cb_AvgSumA.Name = "cb_AvgSumA";
            this.cb_AvgSumA.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgSumA.TabIndex = 253;
            this.cb_AvgSumA.UseVisualStyleBackColor = true;
            // 
            // cb_SDsum_A
            // 
            this.cb_SDsum_A.AutoSize = true;
            this.cb_SDsum_A.Checked = true;
            this.cb_SDsum_A.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDsum_A.Location = new System.Drawing.Point(128, 114);
            this.cb_SDsum_A.Name = "cb_SDsum_A";
            this.cb_SDsum_A.Size = new System.Drawing.Size(15, 14);
            this.cb_SDsum_A.TabIndex = 252;
            this.cb_SDsum_A.UseVisualStyleBackColor = true;
            // 
            // lbl_AvgSum_A
            // 
            this.lbl_AvgSum_A.AutoSize = true;
            this.lbl_AvgSum_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgSum_A.Location = new System.Drawing.Point(24, 115);
            this.lbl_AvgSum_A.Name = "lbl_AvgSum_A";
            this.lbl_AvgSum_A.Size = new System.Drawing.Size(80, 13);
            this.lbl_AvgSum_A.TabIndex = 250;
            this.lbl_AvgSum_A.Text = "Avg_SUM : NC";
            // 
            // lbl_SD_SumA
            // 
            this.lbl_SD_SumA.AutoSize = true;
            this.lbl_SD_SumA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SD_SumA.Location = new System.Drawing.Point(145, 115);
            this.lbl_SD_SumA.Name = "lbl_SD_SumA";
            this.lbl_SD_SumA.Size = new System.Drawing.Size(76, 13);
            this.lbl_SD_SumA.TabIndex = 251;
            this.lbl_SD_SumA.Text = "SD_SUM : NC";
            // 
            // cb_AvgA2
            // 
            this.cb_AvgA2.AutoSize = true;
            this.cb_AvgA2.Checked = true;
            this.cb_AvgA2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgA2.Location = new System.Drawing.Point(8, 44);
            this.cb_AvgA2.Name = "cb_AvgA2";
            this.cb_AvgA2.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgA2.TabIndex = 249;
            this.cb_AvgA2.UseVisualStyleBackColor = true;
            // 
            // cb_SDA1
            // 
            this.cb_SDA1.AutoSize = true;
            this.cb_SDA1.Checked = true;
            this.cb_SDA1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDA1.Location = new System.Drawing.Point(128, 20);
            this.cb_SDA1.Name = "cb_SDA1";
            this.cb_SDA1.Size = new System.Drawing.Size(15, 14);
            this.cb_SDA1.TabIndex = 248;
            this.cb_SDA1.UseVisualStyleBackColor = true;
            // 
            // cb_AvgA3
            // 
            this.cb_AvgA3.AutoSize = true;
            this.cb_AvgA3.Checked = true;
            this.cb_AvgA3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgA3.Location = new System.Drawing.Point(8, 68);
            this.cb_AvgA3.Name = "cb_AvgA3";
            this.cb_AvgA3.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgA3.TabIndex = 246;
            this.cb_AvgA3.UseVisualStyleBackColor = true;
            // 
            // cb_AvgA4
            // 
            this.cb_AvgA4.AutoSize = true;
            this.cb_AvgA4.Checked = true;
            this.cb_AvgA4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgA4.Location = new System.Drawing.Point(8, 92);
            this.cb_AvgA4.Name = "cb_AvgA4";
            this.cb_AvgA4.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgA4.TabIndex = 245;
            this.cb_AvgA4.UseVisualStyleBackColor = true;
            // 
            // cb_SDA2
            // 
            this.cb_SDA2.AutoSize = true;
            this.cb_SDA2.Checked = true;
            this.cb_SDA2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDA2.Location = new System.Drawing.Point(128, 43);
            this.cb_SDA2.Name = "cb_SDA2";
            this.cb_SDA2.Size = new System.Drawing.Size(15, 14);
            this.cb_SDA2.TabIndex = 247;
            this.cb_SDA2.UseVisualStyleBackColor = true;
            // 
            // cb_SDA3
            // 
            this.cb_SDA3.AutoSize = true;
            this.cb_SDA3.Checked = true;
            this.cb_SDA3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDA3.Location = new System.Drawing.Point(128, 67);
            this.cb_SDA3.Name = "cb_SDA3";
            this.cb_SDA3.Size = new System.Drawing.Size(15, 14);
            this.cb_SDA3.TabIndex = 244;
            this.cb_SDA3.UseVisualStyleBackColor = true;
            // 
            // cb_SDA4
            // 
            this.cb_SDA4.AutoSize = true;
            this.cb_SDA4.Checked = true;
            this.cb_SDA4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDA4.Location = new System.Drawing.Point(128, 90);
            this.cb_SDA4.Name = "cb_SDA4";
            this.cb_SDA4.Size = new System.Drawing.Size(15, 14);
            this.cb_SDA4.TabIndex = 243;
            this.cb_SDA4.UseVisualStyleBackColor = true;
            // 
            // cb_AvgA1
            // 
            this.cb_AvgA1.AutoSize = true;
            this.cb_AvgA1.Checked = true;
            this.cb_AvgA1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgA1.Location = new System.Drawing.Point(8, 21);
            this.cb_AvgA1.Name = "cb_AvgA1";
            this.cb_AvgA1.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgA1.TabIndex = 242;
            this.cb_AvgA1.UseVisualStyleBackColor = true;
            // 
            // lbl_AvgX1_A
            // 
            this.lbl_AvgX1_A.AutoSize = true;
            this.lbl_AvgX1_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgX1_A.Location = new System.Drawing.Point(24, 19);
            this.lbl_AvgX1_A.Name = "lbl_AvgX1_A";
            this.lbl_AvgX1_A.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgX1_A.TabIndex = 235;
            this.lbl_AvgX1_A.Text = "Avg_Ch1 : NC";
            // 
            // lbl_SDY1_A
            // 
            this.lbl_SDY1_A.AutoSize = true;
            this.lbl_SDY1_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDY1_A.Location = new System.Drawing.Point(145, 67);
            this.lbl_SDY1_A.Name = "lbl_SDY1_A";
            this.lbl_SDY1_A.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDY1_A.TabIndex = 237;
            this.lbl_SDY1_A.Text = "SD_Ch3 : NC";
            // 
            // lbl_AvgX2_A
            // 
            this.lbl_AvgX2_A.AutoSize = true;
            this.lbl_AvgX2_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgX2_A.Location = new System.Drawing.Point(24, 44);
            this.lbl_AvgX2_A.Name = "lbl_AvgX2_A";
            this.lbl_AvgX2_A.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgX2_A.TabIndex = 238;
            this.lbl_AvgX2_A.Text = "Avg_Ch2 : NC";
            // 
            // lbl_SDY2_A
            // 
            this.lbl_SDY2_A.AutoSize = true;
            this.lbl_SDY2_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDY2_A.Location = new System.Drawing.Point(145, 91);
            this.lbl_SDY2_A.Name = "lbl_SDY2_A";
            this.lbl_SDY2_A.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDY2_A.TabIndex = 240;
            this.lbl_SDY2_A.Text = "SD_Ch4 : NC";
            // 
            // lbl_AvgY1_A
            // 
            this.lbl_AvgY1_A.AutoSize = true;
            this.lbl_AvgY1_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgY1_A.Location = new System.Drawing.Point(24, 69);
            this.lbl_AvgY1_A.Name = "lbl_AvgY1_A";
            this.lbl_AvgY1_A.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgY1_A.TabIndex = 239;
            this.lbl_AvgY1_A.Text = "Avg_Ch3 : NC";
            // 
            // lbl_SDX1_A
            // 
            this.lbl_SDX1_A.AutoSize = true;
            this.lbl_SDX1_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDX1_A.Location = new System.Drawing.Point(145, 20);
            this.lbl_SDX1_A.Name = "lbl_SDX1_A";
            this.lbl_SDX1_A.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDX1_A.TabIndex = 234;
            this.lbl_SDX1_A.Text = "SD_Ch1 : NC";
            // 
            // lbl_AvgY2_A
            // 
            this.lbl_AvgY2_A.AutoSize = true;
            this.lbl_AvgY2_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgY2_A.Location = new System.Drawing.Point(24, 92);
            this.lbl_AvgY2_A.Name = "lbl_AvgY2_A";
            this.lbl_AvgY2_A.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgY2_A.TabIndex = 241;
            this.lbl_AvgY2_A.Text = "Avg_Ch4 : NC";
            // 
            // lbl_SDX2_A
            // 
            this.lbl_SDX2_A.AutoSize = true;
            this.lbl_SDX2_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDX2_A.Location = new System.Drawing.Point(145, 44);
            this.lbl_SDX2_A.Name = "lbl_SDX2_A";
            this.lbl_SDX2_A.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDX2_A.TabIndex = 236;
            this.lbl_SDX2_A.Text = "SD_Ch2 : NC";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cb_AvgSumB);
            this.groupBox2.Controls.Add(this.cb_SDsum_B);
            this.groupBox2.Controls.Add(this.lbl_AvgSum_B);
            this.groupBox2.Controls.Add(this.lbl_SD_SumB);
            this.groupBox2.Controls.Add(this.cb_AvgB2);
            this.groupBox2.Controls.Add(this.cb_SDB1);
            this.groupBox2.Controls.Add(this.cb_AvgB3);
            this.groupBox2.Controls.Add(this.cb_AvgB4);
            this.groupBox2.Controls.Add(this.cb_SDB2);
            this.groupBox2.Controls.Add(this.cb_SDB3);
            this.groupBox2.Controls.Add(this.cb_SDB4);
            this.groupBox2.Controls.Add(this.cb_AvgB1);
            this.groupBox2.Controls.Add(this.lbl_SDY1_B);
            this.groupBox2.Controls.Add(this.lbl_SDY2_B);
            this.groupBox2.Controls.Add(this.lbl_AvgX1_B);
            this.groupBox2.Controls.Add(this.lbl_AvgX2_B);
            this.groupBox2.Controls.Add(this.lbl_SDX1_B);
            this.groupBox2.Controls.Add(this.lbl_AvgY1_B);
            this.groupBox2.Controls.Add(this.lbl_SDX2_B);
            this.groupBox2.Controls.Add(this.lbl_AvgY2_B);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(737, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(235, 147);
            this.groupBox2.TabIndex = 251;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Slot B";
            // 
            // cb_AvgSumB
            // 
            this.cb_AvgSumB.AutoSize = true;
            this.cb_AvgSumB.Checked = true;
            this.cb_AvgSumB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgSumB.Location = new System.Drawing.Point(6, 114);
            this.cb_AvgSumB.Name = "cb_AvgSumB";
            this.cb_AvgSumB.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgSumB.TabIndex = 261;
            this.cb_AvgSumB.UseVisualStyleBackColor = true;
            // 
            // cb_SDsum_B
            // 
            this.cb_SDsum_B.AutoSize = true;
            this.cb_SDsum_B.Checked = true;
            this.cb_SDsum_B.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDsum_B.Location = new System.Drawing.Point(131, 116);
            this.cb_SDsum_B.Name = "cb_SDsum_B";
            this.cb_SDsum_B.Size = new System.Drawing.Size(15, 14);
            this.cb_SDsum_B.TabIndex = 260;
            this.cb_SDsum_B.UseVisualStyleBackColor = true;
            // 
            // lbl_AvgSum_B
            // 
            this.lbl_AvgSum_B.AutoSize = true;
            this.lbl_AvgSum_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgSum_B.Location = new System.Drawing.Point(24, 114);
            this.lbl_AvgSum_B.Name = "lbl_AvgSum_B";
            this.lbl_AvgSum_B.Size = new System.Drawing.Size(80, 13);
            this.lbl_AvgSum_B.TabIndex = 258;
            this.lbl_AvgSum_B.Text = "Avg_SUM : NC";
            // 
            // lbl_SD_SumB
            // 
            this.lbl_SD_SumB.AutoSize = true;
            this.lbl_SD_SumB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SD_SumB.Location = new System.Drawing.Point(149, 117);
            this.lbl_SD_SumB.Name = "lbl_SD_SumB";
            this.lbl_SD_SumB.Size = new System.Drawing.Size(71, 13);
            this.lbl_SD_SumB.TabIndex = 259;
            this.lbl_SD_SumB.Text = "SD_Ch4 : NC";
            // 
            // cb_AvgB2
            // 
            this.cb_AvgB2.AutoSize = true;
            this.cb_AvgB2.Checked = true;
            this.cb_AvgB2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgB2.Location = new System.Drawing.Point(6, 43);
            this.cb_AvgB2.Name = "cb_AvgB2";
            this.cb_AvgB2.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgB2.TabIndex = 257;
            this.cb_AvgB2.UseVisualStyleBackColor = true;
            // 
            // cb_SDB1
            // 
            this.cb_SDB1.AutoSize = true;
            this.cb_SDB1.Checked = true;
            this.cb_SDB1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDB1.Location = new System.Drawing.Point(131, 21);
            this.cb_SDB1.Name = "cb_SDB1";
            this.cb_SDB1.Size = new System.Drawing.Size(15, 14);
            this.cb_SDB1.TabIndex = 256;
            this.cb_SDB1.UseVisualStyleBackColor = true;
            // 
            // cb_AvgB3
            // 
            this.cb_AvgB3.AutoSize = true;
            this.cb_AvgB3.Checked = true;
            this.cb_AvgB3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgB3.Location = new System.Drawing.Point(6, 65);
            this.cb_AvgB3.Name = "cb_AvgB3";
            this.cb_AvgB3.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgB3.TabIndex = 254;
            this.cb_AvgB3.UseVisualStyleBackColor = true;
            // 
            // cb_AvgB4
            // 
            this.cb_AvgB4.AutoSize = true;
            this.cb_AvgB4.Checked = true;
            this.cb_AvgB4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgB4.Location = new System.Drawing.Point(6, 90);
            this.cb_AvgB4.Name = "cb_AvgB4";
            this.cb_AvgB4.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgB4.TabIndex = 253;
            this.cb_AvgB4.UseVisualStyleBackColor = true;
            // 
            // cb_SDB2
            // 
            this.cb_SDB2.AutoSize = true;
            this.cb_SDB2.Checked = true;
            this.cb_SDB2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDB2.Location = new System.Drawing.Point(131, 44);
            this.cb_SDB2.Name = "cb_SDB2";
            this.cb_SDB2.Size = new System.Drawing.Size(15, 14);
            this.cb_SDB2.TabIndex = 255;
            this.cb_SDB2.UseVisualStyleBackColor = true;
            // 
            // cb_SDB3
            // 
            this.cb_SDB3.AutoSize = true;
            this.cb_SDB3.Checked = true;
            this.cb_SDB3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDB3.Location = new System.Drawing.Point(131, 67);
            this.cb_SDB3.Name = "cb_SDB3";
            this.cb_SDB3.Size = new System.Drawing.Size(15, 14);
            this.cb_SDB3.TabIndex = 252;
            this.cb_SDB3.UseVisualStyleBackColor = true;
            // 
            // cb_SDB4
            // 
            this.cb_SDB4.AutoSize = true;
            this.cb_SDB4.Checked = true;
            this.cb_SDB4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_SDB4.Location = new System.Drawing.Point(131, 92);
            this.cb_SDB4.Name = "cb_SDB4";
            this.cb_SDB4.Size = new System.Drawing.Size(15, 14);
            this.cb_SDB4.TabIndex = 251;
            this.cb_SDB4.UseVisualStyleBackColor = true;
            // 
            // cb_AvgB1
            // 
            this.cb_AvgB1.AutoSize = true;
            this.cb_AvgB1.Checked = true;
            this.cb_AvgB1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_AvgB1.Location = new System.Drawing.Point(6, 21);
            this.cb_AvgB1.Name = "cb_AvgB1";
            this.cb_AvgB1.Size = new System.Drawing.Size(15, 14);
            this.cb_AvgB1.TabIndex = 250;
            this.cb_AvgB1.UseVisualStyleBackColor = true;
            // 
            // lbl_SDY1_B
            // 
            this.lbl_SDY1_B.AutoSize = true;
            this.lbl_SDY1_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDY1_B.Location = new System.Drawing.Point(149, 69);
            this.lbl_SDY1_B.Name = "lbl_SDY1_B";
            this.lbl_SDY1_B.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDY1_B.TabIndex = 244;
            this.lbl_SDY1_B.Text = "SD_Ch3 : NC";
            // 
            // lbl_SDY2_B
            // 
            this.lbl_SDY2_B.AutoSize = true;
            this.lbl_SDY2_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDY2_B.Location = new System.Drawing.Point(149, 92);
            this.lbl_SDY2_B.Name = "lbl_SDY2_B";
            this.lbl_SDY2_B.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDY2_B.TabIndex = 245;
            this.lbl_SDY2_B.Text = "SD_Ch4 : NC";
            // 
            // lbl_AvgX1_B
            // 
            this.lbl_AvgX1_B.AutoSize = true;
            this.lbl_AvgX1_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgX1_B.Location = new System.Drawing.Point(24, 22);
            this.lbl_AvgX1_B.Name = "lbl_AvgX1_B";
            this.lbl_AvgX1_B.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgX1_B.TabIndex = 235;
            this.lbl_AvgX1_B.Text = "Avg_Ch1 : NC";
            // 
            // lbl_AvgX2_B
            // 
            this.lbl_AvgX2_B.AutoSize = true;
            this.lbl_AvgX2_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgX2_B.Location = new System.Drawing.Point(24, 43);
            this.lbl_AvgX2_B.Name = "lbl_AvgX2_B";
            this.lbl_AvgX2_B.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgX2_B.TabIndex = 238;
            this.lbl_AvgX2_B.Text = "Avg_Ch2 : NC";
            // 
            // lbl_SDX1_B
            // 
            this.lbl_SDX1_B.AutoSize = true;
            this.lbl_SDX1_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDX1_B.Location = new System.Drawing.Point(149, 22);
            this.lbl_SDX1_B.Name = "lbl_SDX1_B";
            this.lbl_SDX1_B.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDX1_B.TabIndex = 242;
            this.lbl_SDX1_B.Text = "SD_Ch1 : NC";
            // 
            // lbl_AvgY1_B
            // 
            this.lbl_AvgY1_B.AutoSize = true;
            this.lbl_AvgY1_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgY1_B.Location = new System.Drawing.Point(24, 65);
            this.lbl_AvgY1_B.Name = "lbl_AvgY1_B";
            this.lbl_AvgY1_B.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgY1_B.TabIndex = 239;
            this.lbl_AvgY1_B.Text = "Avg_Ch3 : NC";
            // 
            // lbl_SDX2_B
            // 
            this.lbl_SDX2_B.AutoSize = true;
            this.lbl_SDX2_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SDX2_B.Location = new System.Drawing.Point(149, 44);
            this.lbl_SDX2_B.Name = "lbl_SDX2_B";
            this.lbl_SDX2_B.Size = new System.Drawing.Size(71, 13);
            this.lbl_SDX2_B.TabIndex = 243;
            this.lbl_SDX2_B.Text = "SD_Ch2 : NC";
            // 
            // lbl_AvgY2_B
            // 
            this.lbl_AvgY2_B.AutoSize = true;
            this.lbl_AvgY2_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AvgY2_B.Location = new System.Drawing.Point(24, 90);
            this.lbl_AvgY2_B.Name = "lbl_AvgY2_B";
            this.lbl_AvgY2_B.Size = new System.Drawing.Size(75, 13);
            this.lbl_AvgY2_B.TabIndex = 241;
            this.lbl_AvgY2_B.Text = "Avg_Ch4 : NC";
            // 
            // gb_SlotA
            // 
            this.gb_SlotA.Controls.Add(this.cb_SlotASum);
            this.gb_SlotA.Controls.Add(this.checkBox1);
            this.gb_SlotA.Controls.Add(this.checkBox2);
            this.gb_SlotA.Controls.Add(this.checkBox3);
            this.gb_SlotA.Controls.Add(this.checkBox4);
            this.gb_SlotA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_SlotA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_SlotA.Location = new System.Drawing.Point(3, 3);
            this.gb_SlotA.Name = "gb_SlotA";
            this.gb_SlotA.Size = new System.Drawing.Size(173, 147);
            this.gb_SlotA.TabIndex = 217;
            this.gb_SlotA.TabStop = false;
            this.gb_SlotA.Text = "Slot A";
            // 
            // cb_SlotASum
            // 
            this.cb_SlotASum.AutoSize = true;
            this.cb_SlotASum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_SlotASum.Location = new System.Drawing.Point(6, 109);
            this.cb_SlotASum.Name = "cb_SlotASum";
            this.cb_SlotASum.Size = new System.Drawing.Size(113, 17);
            this.cb_SlotASum.TabIndex = 174;
            this.cb_SlotASum.Text = "Slot A Sum - Violet";
            this.cb_SlotASum.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(6, 19);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(98, 17);
            this.checkBox1.TabIndex = 170;
            this.checkBox1.Text = "Channel 1-Blue";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox2.Location = new System.Drawing.Point(6, 42);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(106, 17);
            this.checkBox2.TabIndex = 171;
            this.checkBox2.Text = "Channel 2-Green";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox3.Location = new System.Drawing.Point(6, 64);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(97, 17);
            this.checkBox3.TabIndex = 172;
            this.checkBox3.Text = "Channel 3-Red";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox4.Location = new System.Drawing.Point(6, 86);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(104, 17);
            this.checkBox4.TabIndex = 173;
            this.checkBox4.Text = "Channel 4-Black";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // zedgraphDataXY_timeGraph
            // 
            this.zedgraphDataXY_timeGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zedgraphDataXY_timeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedgraphDataXY_timeGraph.Location = new System.Drawing.Point(4, 49);
            this.zedgraphDataXY_timeGraph.Margin = new System.Windows.Forms.Padding(4);
            this.zedgraphDataXY_timeGraph.Name = "zedgraphDataXY_timeGraph";
            this.zedgraphDataXY_timeGraph.ScrollGrace = 0D;
            this.zedgraphDataXY_timeGraph.ScrollMaxX = 0D;
            this.zedgraphDataXY_timeGraph.ScrollMaxY = 0D;
            this.zedgraphDataXY_timeGraph.ScrollMaxY2 = 0D;
            this.zedgraphDataXY_timeGraph.ScrollMinX = 0D;
            this.zedgraphDataXY_timeGraph.ScrollMinY = 0D;
            this.zedgraphDataXY_timeGraph.ScrollMinY2 = 0D;
            this.zedgraphDataXY_timeGraph.Size = new System.Drawing.Size(973, 427);
            this.zedgraphDataXY_timeGraph.TabIndex = 213;
            this.zedgraphDataXY_timeGraph.TabStop = false;
            this.zedgraphDataXY_timeGraph.ZoomEvent += new ZedGraph.ZedGraphControl.ZoomEventHandler(this.zedgraphDataXY_timeGraph_ZoomEvent);
            this.zedgraphDataXY_timeGraph.Scroll += new System.Windows.Forms.ScrollEventHandler(this.zedgraphDataXY_timeGraph_Scroll);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.cmb_modeselect);
            this.panel2.Controls.Add(this.label45);
            this.panel2.Controls.Add(this.lbl_modeselect);
            this.panel2.Controls.Add(this.num_timegraphCount);
            this.panel2.Controls.Add(this.UDPTransferEnabled);
            this.panel2.Controls.Add(this.cbPlayFile);
            this.panel2.Controls.Add(this.cbX1X2Y1Y2);
            this.panel2.Controls.Add(this.cbSaveRawData);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(975, 39);
            this.panel2.TabIndex = 255;
            // 
            // cmb_modeselect
            // 
            this.cmb_modeselect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_modeselect.FormattingEnabled = true;
            this.cmb_modeselect.Items.AddRange(new object[] {
            "Slot A",
            "Slot B",
            "Slot AB"});
            this.cmb_modeselect.Location = new System.Drawing.Point(848, 5);
            this.cmb_modeselect.Name = "cmb_modeselect";
            this.cmb_modeselect.Size = new System.Drawing.Size(121, 21);
            this.cmb_modeselect.TabIndex = 214;
            this.cmb_modeselect.Visible = false;
            this.cmb_modeselect.SelectedIndexChanged += new System.EventHandler(this.cmb_modeselect_SelectedIndexChanged);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(266, 11);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(116, 13);
            this.label45.TabIndex = 229;
            this.label45.Text = "X-Axis Sample Counts :";
            // 
            // lbl_modeselect
            // 
            this.lbl_modeselect.AutoSize = true;
            this.lbl_modeselect.Location = new System.Drawing.Point(775, 8);
            this.lbl_modeselect.Name = "lbl_modeselect";
            this.lbl_modeselect.Size = new System.Drawing.Size(64, 13);
            this.lbl_modeselect.TabIndex = 215;
            this.lbl_modeselect.Text = "Slot Select :";
            this.lbl_modeselect.Visible = false;
            // 
            // num_timegraphCount
            // 
            this.num_timegraphCount.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.num_timegraphCount.Location = new System.Drawing.Point(391, 8);
            this.num_timegraphCount.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.num_timegraphCount.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.num_timegraphCount.Name = "num_timegraphCount";
            this.num_timegraphCount.Size = new System.Drawing.Size(73, 20);
            this.num_timegraphCount.TabIndex = 228;
            this.num_timegraphCount.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.num_timegraphCount.ValueChanged += new System.EventHandler(this.num_timegraphCount_ValueChanged);
            // 
            // UDPTransferEnabled
            // 
            this.UDPTransferEnabled.AutoSize = true;
            this.UDPTransferEnabled.Location = new System.Drawing.Point(12, 10);
            this.UDPTransferEnabled.Name = "UDPTransferEnabled";
            this.UDPTransferEnabled.Size = new System.Drawing.Size(91, 17);
            this.UDPTransferEnabled.TabIndex = 218;
            this.UDPTransferEnabled.Text = "UDP Transfer";
            this.UDPTransferEnabled.ThreeState = true;
            this.UDPTransferEnabled.UseVisualStyleBackColor = true;
            // 
            // cbPlayFile
            // 
            this.cbPlayFile.AutoSize = true;
            this.cbPlayFile.BackColor = System.Drawing.Color.Transparent;
            this.cbPlayFile.Location = new System.Drawing.Point(833, 9);
            this.cbPlayFile.Name = "cbPlayFile";
            this.cbPlayFile.Size = new System.Drawing.Size(136, 17);
            this.cbPlayFile.TabIndex = 221;
            this.cbPlayFile.Text = "Play from Raw Data file";
            this.toolTip1.SetToolTip(this.cbPlayFile, "Simulates the output from rawdata. It simulates only\r\nthe text files saved using " +
        "\'Save Raw Data to file\' option.");
            this.cbPlayFile.UseVisualStyleBackColor = false;
            this.cbPlayFile.Visible = false;
            this.cbPlayFile.CheckedChanged += new System.EventHandler(this.cbPlayFile_CheckedChanged_1);
            // 
            // cbX1X2Y1Y2
            // 
            this.cbX1X2Y1Y2.AutoSize = true;
            this.cbX1X2Y1Y2.Checked = true;
            this.cbX1X2Y1Y2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbX1X2Y1Y2.Enabled = false;
            this.cbX1X2Y1Y2.Location = new System.Drawing.Point(749, 7);
            this.cbX1X2Y1Y2.Name = "cbX1X2Y1Y2";
            this.cbX1X2Y1Y2.Size = new System.Drawing.Size(78, 17);
            this.cbX1X2Y1Y2.TabIndex = 219;
            this.cbX1X2Y1Y2.Text = "X1X2Y1Y2";
            this.cbX1X2Y1Y2.UseVisualStyleBackColor = true;
            this.cbX1X2Y1Y2.Visible = false;
            // 
            // cbSaveRawData
            // 
            this.cbSaveRawData.AutoSize = true;
            this.cbSaveRawData.Location = new System.Drawing.Point(137, 10);
            this.cbSaveRawData.Name = "cbSaveRawData";
            this.cbSaveRawData.Size = new System.Drawing.Size(102, 17);
            this.cbSaveRawData.TabIndex = 220;
            this.cbSaveRawData.Text = "Save Raw Data";
            this.toolTip1.SetToolTip(this.cbSaveRawData, "Saves X1, Y1, X2 and Y2 data in hex format continously as a text file for the lat" +
        "est register \r\nsettings.");
            this.cbSaveRawData.UseVisualStyleBackColor = true;
            this.cbSaveRawData.CheckedChanged += new System.EventHandler(this.cbSaveRawData_CheckedChanged);
            // 
            // tabFrequencyView
            // 
            this.tabFrequencyView.Controls.Add(this.tableLayoutPanel3);
            this.tabFrequencyView.Location = new System.Drawing.Point(4, 22);
            this.tabFrequencyView.Name = "tabFrequencyView";
            this.tabFrequencyView.Size = new System.Drawing.Size(981, 639);
            this.tabFrequencyView.TabIndex = 5;
            this.tabFrequencyView.Text = "Frequency View";
            this.tabFrequencyView.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.zedgraphDataXY_freqGraph, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.450705F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 91.54929F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(981, 639);
            this.tableLayoutPanel3.TabIndex = 232;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.num_FFTSamples);
            this.panel3.Controls.Add(this.label46);
            this.panel3.Controls.Add(this.cmb_ChannelSelect);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.cmb_ScaleType);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(975, 48);
            this.panel3.TabIndex = 0;
            // 
            // num_FFTSamples
            // 
            this.num_FFTSamples.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.num_FFTSamples.Location = new System.Drawing.Point(348, 15);
            this.num_FFTSamples.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
            this.num_FFTSamples.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.num_FFTSamples.Name = "num_FFTSamples";
            this.num_FFTSamples.Size = new System.Drawing.Size(73, 20);
            this.num_FFTSamples.TabIndex = 230;
            this.num_FFTSamples.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.num_FFTSamples.ValueChanged += new System.EventHandler(this.num_FFTSamples_ValueChanged);
            this.num_FFTSamples.Enter += new System.EventHandler(this.num_FFTSamples_Enter);
            this.num_FFTSamples.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.num_FFTSamples_KeyPress);
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(262, 18);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(75, 13);
            this.label46.TabIndex = 231;
            this.label46.Text = "FFT Samples :";
            // 
            // cmb_ChannelSelect
            // 
            this.cmb_ChannelSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ChannelSelect.FormattingEnabled = true;
            this.cmb_ChannelSelect.Location = new System.Drawing.Point(532, 14);
            this.cmb_ChannelSelect.Name = "cmb_ChannelSelect";
            this.cmb_ChannelSelect.Size = new System.Drawing.Size(131, 21);
            this.cmb_ChannelSelect.TabIndex = 214;
            this.cmb_ChannelSelect.SelectedIndexChanged += new System.EventHandler(this.cmb_ChannelSelect_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 13);
            this.label3.TabIndex = 215;
            this.label3.Text = "XAxis Scale Type:";
            // 
            // cmb_ScaleType
            // 
            this.cmb_ScaleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ScaleType.FormattingEnabled = true;
            this.cmb_ScaleType.Items.AddRange(new object[] {
            "Logarithmic",
            "Linear"});
            this.cmb_ScaleType.Location = new System.Drawing.Point(113, 13);
            this.cmb_ScaleType.Name = "cmb_ScaleType";
            this.cmb_ScaleType.Size = new System.Drawing.Size(121, 21);
            this.cmb_ScaleType.TabIndex = 217;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(444, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 216;
            this.label5.Text = "Channel Select:";
            // 
            // zedgraphDataXY_freqGraph
            // 
            this.zedgraphDataXY_freqGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zedgraphDataXY_freqGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedgraphDataXY_freqGraph.Location = new System.Drawing.Point(4, 58);
            this.zedgraphDataXY_freqGraph.Margin = new System.Windows.Forms.Padding(4);
            this.zedgraphDataXY_freqGraph.Name = "zedgraphDataXY_freqGraph";
            this.zedgraphDataXY_freqGraph.ScrollGrace = 0D;
            this.zedgraphDataXY_freqGraph.ScrollMaxX = 0D;
            this.zedgraphDataXY_freqGraph.ScrollMaxY = 0D;
            this.zedgraphDataXY_freqGraph.ScrollMaxY2 = 0D;
            this.zedgraphDataXY_freqGraph.ScrollMinX = 0D;
            this.zedgraphDataXY_freqGraph.ScrollMinY = 0D;
            this.zedgraphDataXY_freqGraph.ScrollMinY2 = 0D;
            this.zedgraphDataXY_freqGraph.Size = new System.Drawing.Size(973, 577);
            this.zedgraphDataXY_freqGraph.TabIndex = 213;
            this.zedgraphDataXY_freqGraph.TabStop = false;
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.SynchronizingObject = this;
            // 
            // GestureXYIViewClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(989, 712);
            this.Controls.Add(this.tabXYIGraphControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.Name = "GestureXYIViewClass";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Graph View";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GestureXYIViewClass_FormClosing);
            this.Load += new System.EventHandler(this.GestureXYIViewClass_Load);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.zedgraphDataXY_timeGraph_MouseWheel);
            this.Controls.SetChildIndex(this.tabXYIGraphControl, 0);
            this.Controls.SetChildIndex(this.mtbCalibrationTarget, 0);
            this.Controls.SetChildIndex(this.cbCalcDIThreshold, 0);
            this.Controls.SetChildIndex(this.lbl_calibA, 0);
            this.Controls.SetChildIndex(this.mtbCalibrationTarget_B, 0);
            this.Controls.SetChildIndex(this.lbl_CalibB, 0);
            this.Controls.SetChildIndex(this.panelDataRate, 0);
            this.Controls.SetChildIndex(this.lblDummyCalibration, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numSamplesCount)).EndInit();
            this.tabXYIGraphControl.ResumeLayout(false);
            this.tabTimeView.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gb_SlotB.ResumeLayout(false);
            this.gb_SlotB.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUDMaxVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUDMinVal)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gb_SlotA.ResumeLayout(false);
            this.gb_SlotA.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_timegraphCount)).EndInit();
            this.tabFrequencyView.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_FFTSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
