/*
 * Views build on this form by overriding its virtual hooks, and the form keeps the shared play,
 * stop and pause flow, the calibration tools and the statistics panel. InvokePlay asks the
 * subclass for slot modes through OnClickStart and then starts the worker. The worker reads each
 * sample from the second driver's queue over the UART bridge and passes it to DataHandlerA. It
 * then pushes the sample into bounded concurrent windows and lowers the per-channel minimums. The
 * power thread, started by the subclass after StopWatch_Start, reads those windows to compute
 * rates and statistics, publishes them to m_udp, and marshals label text to the UI thread. Remote
 * commands re-enter through the delegates set by AssignDelegatesUDP, and InvokeStop returns the
 * buttons, counters and minimums to their idle values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Analog.ADUX1020Driver;
using Analog.ASICBridge;
using Analog.CfgSupport;
using Analog.Generic;
using Analog.NetworkDataTransfer;
using Analog.NetworkTransferClass;
using Analog.Register;

namespace Analog.Views
{
    /// <summary>
    /// Base window whose virtual hooks (start, stop, data handlers, statistics, redraw) are
    /// overridden by each view. One worker thread reads samples into rolling windows, and one
    /// low-priority thread turns them into rates, statistics and power readings.
    /// </summary>
    public class TemplateViewClass : Form
    {
        #region Controls

        /// <summary>
        /// The controls are created and laid out only in InitializeComponent, so a control added
        /// here must also be created there before any handler or thread touches it. Several are
        /// protected or public so that derived views can show, hide or read them.
        /// </summary>
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripStop;
        private ToolStripButton toolStripPlay;
        private ToolStripButton toolStripCal32KHzClock;
        private ToolStripButton toolStripButtonPause;
        /// <summary>
        /// Besides showing status, this strip is the thread check for the remote-capable click
        /// handlers: its InvokeRequired tells them whether they were called from a background
        /// thread and must re-enter through an m_udp delegate.
        /// </summary>
        protected StatusStrip ssTemplateView;
        private Label lblCalibration;
        private Label lblASICCurrentDsp;
        private Label lblLEDCurrentDsp;
        private Label lblStatsPage;
        private Label lblDataRate;
        /// <summary>
        /// Its Enabled state is changed only under m_AllowCalibration. InvokePlay disables it,
        /// while InvokeStop and a successful reset enable it again, so channel calibration is
        /// offered only while acquisition is stopped.
        /// </summary>
        protected ToolStripButton toolStripChannelConfig;
        /// <summary>
        /// This label has zero size and no text and serves only as an anchor for balloon tooltips.
        /// It is moved to a fixed toolbar point or a view-specific point just before a tip is
        /// shown.
        /// </summary>
        protected Label lblDummyCalibration;
        protected ToolStripStatusLabel ssTemplateViewText;
        private Panel panel1;
        private Label lbSD_X1;
        private Label lbSD_DI;
        private Label lbSD_I;
        private Label lbSD_Y2;
        private Label lbSD_Y1;
        private Label lbSD_X2;
        protected Panel panelDataRate;
        private Label labelSlowRate;
        private Label labelFastRate;
        private GroupBox groupBoxSlow;
        private GroupBox groupBoxFast;
        private Label lblSNR;
        private CheckBox cbAutoUpdate;
        private Label lblAvgY2;
        private Label lblAvgY1;
        private Label lblAvgX2;
        private Label lblAvgX1;
        private Label lblYAngle;
        private Label lblXAngle;
        private Label lblOffset;
        private Label lblSensitivity;
        private Button btnExport;
        private Button btnSave;
        /// <summary>
        /// Its Checked state is passed straight to the calibration routine and also decides whether
        /// the DI threshold tooltip appears. The designer creates it hidden and disabled, so a view
        /// must enable it for the threshold option to take effect.
        /// </summary>
        public CheckBox cbCalcDIThreshold;
        public Label lbl_calibA;
        public Label lbl_CalibB;
        /// <summary>
        /// This box holds the second target, which feeds the second driver's CalibrationTarget_B.
        /// Unlike the first box, it is never disabled during play.
        /// </summary>
        public MaskedTextBox mtbCalibrationTarget_B;
        public MaskedTextBox mtbCalibrationTarget;
        private Label label14;
        /// <summary>
        /// This is the rolling-window width. Its value is copied into m_opt.sdSnrSamplesCount, and
        /// the worker re-reads that value for every sample to decide how far to trim each queue.
        /// </summary>
        public NumericUpDown numSamplesCount;
        private ToolStripButton toolStripLedCalibration;
        protected ToolStripProgressBar toolStripProgressBar1;
        protected ToolStripStatusLabel toolStripStatusLabel1;

        #endregion

        /// <summary>
        /// Load replaces this object with a fresh instance before reading, and save names and
        /// writes whatever OnSaveCfg left in it. Subclasses read it and fill it through those two
        /// hooks.
        /// </summary>
        protected CfgFileClass m_cfgFile = new CfgFileClass();
        protected BitValuesClass m_bvc = new BitValuesClass();
        /// <summary>
        /// Both driver singletons are held together. Each branch tests DriverClass.chipid, for 1020
        /// exactly or 22 on the low byte, to choose between them, so the id is always read from the
        /// first driver even when the second one does the work.
        /// </summary>
        private readonly ADUX1020DriverClass DriverClass = ADUX1020DriverClass.Instance;
        private readonly ADUX1022DriverClass DriverClass_22 = ADUX1022DriverClass.Instance;
        /// <summary>
        /// Only toolStripApplyCfg_Click uses this. ApplyDevCfg returning false is treated as no
        /// configuration being loaded.
        /// </summary>
        protected DevCfgClass m_devCfg = DevCfgClass.Instance;
        /// <summary>
        /// The rate windows are in milliseconds: the slow average covers 5 s and the fast average
        /// 0.5 s.
        /// </summary>
        private int SLOW_DATARATE_INTERVAL = 5000;
        private int FAST_DATARATE_INTERVAL = 500;
        /// <summary>
        /// Stop waits this many milliseconds for the worker to notice m_stopThread before it aborts
        /// the thread.
        /// </summary>
        private int m_ThreadKillTimeoutMS = 1000;
        /// <summary>
        /// This is the shared options singleton. sdSnrSamplesCount here is the window width that
        /// the worker reads, and numSamplesCount_ValueChanged keeps it and the options window's
        /// control in step.
        /// </summary>
        private OptionsWindowClass m_opt = OptionsWindowClass.Instance;
        protected readonly ToolModeTest m_tm = ToolModeTest.Instance;
        /// <summary>
        /// There are 16 entries from 25 to 250 in steps of 15, so index 0 gives 25 and index 15
        /// gives 250.
        /// </summary>
        protected readonly int[] LEDCurrentValues_1 = { 25, 40, 55, 70, 85, 100, 115, 130, 145, 160, 175, 190, 205, 220, 235, 250 };
        protected readonly int[] LEDCurrentValues_2 = { 25, 40, 55, 70, 85, 100, 115, 130, 145, 160, 175, 190, 205, 220, 235, 250 };
        protected readonly int[] LEDCurrentValues_3 = { 25, 40, 55, 70, 85, 100, 115, 130, 145, 160, 175, 190, 205, 220, 235, 250 };

        /// <summary>
        /// There are 17 entries: 0, then 10 to 100 in steps of 6.
        /// </summary>
        protected readonly int[] LEDCurrentValues_1_40 = { 0, 10, 16, 22, 28, 34, 40, 46, 52, 58, 64, 70, 76, 82, 88, 94, 100 };
        protected readonly int[] LEDCurrentValues_2_40 = { 0, 10, 16, 22, 28, 34, 40, 46, 52, 58, 64, 70, 76, 82, 88, 94, 100 };
        protected readonly int[] LEDCurrentValues_3_40 = { 0, 10, 16, 22, 28, 34, 40, 46, 52, 58, 64, 70, 76, 82, 88, 94, 100 };

        /// <summary>
        /// Indexed by sampleval in SetOpTime3, so valid indices are 0 to 13.
        /// </summary>
        protected readonly double[] sampleRate = {//SAMPLE_RATE
                                                0.1,
                                                0.2,
                                                0.5,
                                                1.0,
                                                2.0,
                                                5.0,
                                                10.0,
                                                20.0,
                                                50.0,
                                                100.0,
                                                190.0,
                                                450.0,
                                                820.0,
                                                1400.0
                                         };

        /// <summary>
        /// These are six powers of two, so index i gives 2 to the power i: index 3 gives 8, and the
        /// valid indices are 0 to 5.
        /// </summary>
        protected readonly int[] decimationRate = {          //DECIMATION_FACTOR
                                                1, 
                                                2, 
                                                4, 
                                                8, 
                                                16, 
                                                32
                                        };

        #region Declaration

        /// <summary>
        /// Lag, in samples, between the two intensities subtracted for dI/dt in calculateSD.
        /// </summary>
        private int DiDtMVal = 1;//only for chip id 20

        //UARTBridge Related Variables------------

        private UARTTransferClass uarttransferclass;

        /// <summary>
        /// This is assigned outside this class. Stop, both calibration handlers,
        /// UpdateLedCalResField and SetOpTime3 all call through it, so it must be set before any of
        /// them runs.
        /// </summary>
        protected RegisterClass m_rc;

        /// <summary>
        /// The worker reads this on every pass. Within this class only InvokePlay, which sets PLAY,
        /// and InvokeStop, which sets STOP, assign it.
        /// </summary>
        public STATE m_state;
        /// <summary>
        /// When true, ThreadProc never reads the driver queue and only calls the data handlers with
        /// null. Only the bool constructor can set it.
        /// </summary>
        private bool m_datahandleronly;
        /// <summary>
        /// The pause button toggles this flag and InvokePlay clears it. While it is set the power
        /// thread still computes statistics but skips setStatisticsData, and the subclass can read
        /// it to freeze its own drawing.
        /// </summary>
        protected bool m_Pause;
        /// <summary>
        /// This caches GetCurrentViewName for the second driver's PowerMeasurement. It is written
        /// from the power thread on each refresh.
        /// </summary>
        private string currentview;
        /// <summary>
        /// The worker increments both counters with Interlocked, and the power thread reads and
        /// zeroes each one in a single Interlocked.Exchange. Counts are therefore neither lost nor
        /// counted twice between those two threads.
        /// </summary>
        protected int FastRateSampleCount;
        protected int SlowRateSampleCount;
        /// <summary>
        /// This stopwatch paces the power refresh at a little over one second. The other two pace
        /// the slow and fast rate windows.
        /// </summary>
        private Stopwatch stopwatch;
        private Stopwatch stopWatchSlowRate;
        private Stopwatch stopWatchFastRate;
        /// <summary>
        /// Subclasses set this to permit channel calibration. Without it the channel-calibration
        /// button stays as it is, and the chip-1020 and non-Graph-View calibration paths do
        /// nothing.
        /// </summary>
        protected bool m_AllowCalibration;
        private int DriverMode;
        /// <summary>
        /// OnClickStart fills these by reference. The worker casts DriverModeA to the second
        /// driver's AppOpModes when it reads that driver's queue.
        /// </summary>
        public int DriverModeA;
        public int DriverModeB;
        /// <summary>
        /// InvokePlay sets this to 0x07 only on the UART bridge when both slot modes are zero, and
        /// InvokeStop clears it.
        /// </summary>
        public int DriverModeAB;
        /// <summary>
        /// These are the targets the calibration paths parse from the two boxes. Any value above
        /// 8192, or any text that does not parse, falls back to the configured default.
        /// </summary>
        public int m_CalibrationTarget;
        public int m_CalibrationTarget_B;
        /// <summary>
        /// PowerCalculationThreadStart sets this. The chip-1020 calibration call, the tooltip
        /// placement and the power refreshes in UpdateDeviceRegisters and the refresh button read
        /// it.
        /// </summary>
        private ADUX1020DriverClass.AppOpModes CurrentView;
        private ADUX1022DriverClass.AppOpModes CurrentView_22;
        protected bool filePlayCheck;
        protected string playFileLocation;
        /// <summary>
        /// This is volatile so that the worker loop sees Stop's write on its next check instead of
        /// a value it has already cached.
        /// </summary>
        private volatile bool m_stopThread;
        /// <summary>
        /// This is null whenever no acquisition is running. Stop uses that null test to decide
        /// whether there is anything to join, and InvokeStop then decides whether to reset the UI.
        /// </summary>
        protected Thread m_workerThread;
        private ThreadStart m_threadDelegate;
        /// <summary>
        /// calculateSD writes this flag and the power thread reads it right after on the same
        /// thread. It tells that thread whether sc_A, sc_B and the returned stats hold fresh values
        /// for this pass.
        /// </summary>
        private bool SDCalculated;
        /// <summary>
        /// These start null and are pointed at the shared sc or sc_AB objects by calculateSD
        /// according to the slot mode. setStatisticsData and Statistics_Reset work through them.
        /// </summary>
        private StatsClass sc_A;
        private StatsClass sc_B;
        private Thread PowerCalculationThreadInstance;
        /// <summary>
        /// This flag is the power thread's loop condition. It is set just before the thread starts
        /// and cleared by PowerCalculationThreadStop, which then joins the thread.
        /// </summary>
        private bool PowerCalculationThreadActive;
        /// <summary>
        /// This flag tells toolStripButtonStasView_Click whether the panel is currently shown, so
        /// it knows whether to shrink or widen the form. It is flipped after the width change.
        /// </summary>
        public bool m_showstats;
        protected int totalLines;
        /// <summary>
        /// This counts lines consumed by SimulateFromFile. It goes back to 0 at end of file, in
        /// InvokeStop and in StopWatch_Start.
        /// </summary>
        private int linesDone;
        protected TextReader rawdataFile;

        /// <summary>
        /// This stays empty until Save or the first Export picks a file. After that Export appends
        /// to the same file without asking again.
        /// </summary>
        private string StatisticsSaveFileName = "";
        /// <summary>
        /// Rolling windows filled by the worker thread and read by the power thread. X1 to Y2 and
        /// the intensity hold the first four channels; X3 to Y4 and the AB intensity hold the
        /// second four in AB modes.
        /// </summary>
        private ConcurrentQueue<double> cqIntensity = new ConcurrentQueue<double>();
        private ConcurrentQueue<long> cqX1 = new ConcurrentQueue<long>();
        private ConcurrentQueue<long> cqX2 = new ConcurrentQueue<long>();
        private ConcurrentQueue<long> cqY1 = new ConcurrentQueue<long>();
        private ConcurrentQueue<long> cqY2 = new ConcurrentQueue<long>();
        private ConcurrentQueue<double> cqIntensity_AB = new ConcurrentQueue<double>();
        private ConcurrentQueue<long> cqX3 = new ConcurrentQueue<long>();
        private ConcurrentQueue<long> cqX4 = new ConcurrentQueue<long>();
        private ConcurrentQueue<long> cqY3 = new ConcurrentQueue<long>();
        private ConcurrentQueue<long> cqY4 = new ConcurrentQueue<long>();
        /// <summary>
        /// Running per-channel minimums used as the SNR baseline: indices 0 to 3 for the first four
        /// channels and 4 to 7 for the AB set. They are reset by InvokeStop and StopWatch_Start.
        /// </summary>
        private long[] minRaw = new long[8];
        /// <summary>
        /// This scratch list is reused for both dI/dt passes in calculateSD and cleared before each
        /// pass. Only the power thread touches it.
        /// </summary>
        private List<double> listDI = new List<double>();
        /// <summary>
        /// These objects are reused on every pass rather than reallocated, so references held
        /// through sc_A and sc_B always see the latest values.
        /// </summary>
        private StatsClass sc = new StatsClass();
        private StatsClass sc_AB = new StatsClass();

        #endregion

        /// <summary>
        /// Both target boxes and CalibrationTarget_B start from the same configured default. A
        /// missing setting reads as null, which Convert.ToInt32 turns into 0.
        /// </summary>
        public TemplateViewClass()
        {
            InitializeComponent();
            // This constructor is the only place uarttransferclass is assigned. The worker,
            // calculateSD and the UART calibration paths all read samplesize and current_mode
            // through it.
            uarttransferclass = UARTTransferClass.Instance;
            m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
            mtbCalibrationTarget.Text = m_CalibrationTarget.ToString();
            m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
            mtbCalibrationTarget_B.Text = m_CalibrationTarget.ToString();
            // The second driver starts with the same configured target that the B box shows, so an
            // Enter-free run uses the displayed value.
            DriverClass_22.CalibrationTarget_B = m_CalibrationTarget;
            // The stopwatches are created here but not started. StopWatch_Start must run before
            // the power thread reads their elapsed times.
            stopwatch = new Stopwatch();
            stopWatchSlowRate = new Stopwatch();
            stopWatchFastRate = new Stopwatch();
            // The default path runs the full acquisition loop rather than the handler-only loop.
            m_datahandleronly = false;
        }

        /// <summary>
        /// This path sets only the data-handler flag. The stopwatches and uarttransferclass stay
        /// unassigned, so StopWatch_Start and the acquisition loop need the parameterless
        /// constructor. A call with no arguments binds to the parameterless overload.
        /// </summary>
        public TemplateViewClass(bool datahandleronly = false)
        {
            // Only the designer layout and the flag are set on this path. The driver targets and
            // text boxes keep their designer defaults.
            InitializeComponent();
            m_datahandleronly = datahandleronly;
        }

        /// <summary>
        /// This runs on the finalizer thread, so InvokeStop and OnClosing execute there and not on
        /// the UI thread that owns the controls.
        /// </summary>
        ~TemplateViewClass()
        {
            InvokeStop();
            OnClosing();
        }

        /// <summary>
        /// This follows the designer pattern: components is released only on an explicit Dispose,
        /// and the base form always disposes its own resources afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the designer layout. It creates each control, wires the click, key and value
        /// handlers, and sizes the form to 1220 by 712. Layout is suspended before the controls are
        /// added and resumed at the end, so they are positioned in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TemplateViewClass));
            toolStrip1 = new ToolStrip();
            toolStripCal32KHzClock = new ToolStripButton();
            toolStripChannelConfig = new ToolStripButton();
            toolStripLedCalibration = new ToolStripButton();
            toolStripStop = new ToolStripButton();
            toolStripPlay = new ToolStripButton();
            toolStripButtonPause = new ToolStripButton();
            ssTemplateView = new StatusStrip();
            ssTemplateViewText = new ToolStripStatusLabel();
            toolStripProgressBar1 = new ToolStripProgressBar();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            mtbCalibrationTarget = new MaskedTextBox();
            lblCalibration = new Label();
            lblASICCurrentDsp = new Label();
            lblLEDCurrentDsp = new Label();
            lblStatsPage = new Label();
            lblDataRate = new Label();
            lblDummyCalibration = new Label();
            panel1 = new Panel();
            label14 = new Label();
            numSamplesCount = new NumericUpDown();
            btnSave = new Button();
            btnExport = new Button();
            lblSensitivity = new Label();
            cbAutoUpdate = new CheckBox();
            lblOffset = new Label();
            lblSNR = new Label();
            lblYAngle = new Label();
            lbSD_DI = new Label();
            lblXAngle = new Label();
            lbSD_I = new Label();
            lblAvgY2 = new Label();
            lblAvgY1 = new Label();
            lbSD_Y2 = new Label();
            lblAvgX2 = new Label();
            lbSD_Y1 = new Label();
            lblAvgX1 = new Label();
            lbSD_X2 = new Label();
            lbSD_X1 = new Label();
            cbCalcDIThreshold = new CheckBox();
            panelDataRate = new Panel();
            labelFastRate = new Label();
            labelSlowRate = new Label();
            groupBoxSlow = new GroupBox();
            groupBoxFast = new GroupBox();
            lbl_calibA = new Label();
            lbl_CalibB = new Label();
            mtbCalibrationTarget_B = new MaskedTextBox();
            toolStrip1.SuspendLayout();
            ssTemplateView.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)numSamplesCount).BeginInit();
            panelDataRate.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                toolStripCal32KHzClock,
                toolStripChannelConfig,
                toolStripLedCalibration,
                toolStripStop,
                toolStripPlay,
                toolStripButtonPause});
            toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(1220, 25);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripCal32KHzClock
            // 
            toolStripCal32KHzClock.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripCal32KHzClock.Image = (Image)resources.GetObject("toolStripCal32KHzClock.Image");
            toolStripCal32KHzClock.ImageTransparentColor = Color.Magenta;
            toolStripCal32KHzClock.Name = "toolStripCal32KHzClock";
            toolStripCal32KHzClock.Size = new Size(23, 22);
            toolStripCal32KHzClock.Text = "Calibrate 32KHz Clock";
            toolStripCal32KHzClock.Visible = false;
            toolStripCal32KHzClock.Click += toolStripCal32KHzClock_Click;
            // 
            // toolStripChannelConfig
            // 
            toolStripChannelConfig.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripChannelConfig.Image = (Image)resources.GetObject("toolStripChannelConfig.Image");
            toolStripChannelConfig.ImageTransparentColor = Color.Magenta;
            toolStripChannelConfig.Name = "toolStripChannelConfig";
            toolStripChannelConfig.Size = new Size(23, 22);
            toolStripChannelConfig.Text = "Channel Auto Calibration";
            toolStripChannelConfig.Visible = false;
            toolStripChannelConfig.Click += toolStripChannelConfig_Click;
            // 
            // toolStripLedCalibration
            // 
            toolStripLedCalibration.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripLedCalibration.Image = (Image)resources.GetObject("toolStripLedCalibration.Image");
            toolStripLedCalibration.ImageTransparentColor = Color.Magenta;
            toolStripLedCalibration.Name = "toolStripLedCalibration";
            toolStripLedCalibration.Size = new Size(23, 22);
            toolStripLedCalibration.Text = "Led Calibration";
            toolStripLedCalibration.Visible = false;
            toolStripLedCalibration.Click += toolStripLedCalibration_Click;
            // 
            // toolStripStop
            // 
            toolStripStop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripStop.Enabled = false;
            toolStripStop.Image = (Image)resources.GetObject("toolStripStop.Image");
            toolStripStop.ImageTransparentColor = Color.Magenta;
            toolStripStop.Name = "toolStripStop";
            toolStripStop.Size = new Size(23, 22);
            toolStripStop.Text = "Stop Data";
            toolStripStop.Click += toolStripStop_Click;
            // 
            // toolStripPlay
            // 
            toolStripPlay.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripPlay.Image = (Image)resources.GetObject("toolStripPlay.Image");
            toolStripPlay.ImageTransparentColor = Color.Magenta;
            toolStripPlay.Name = "toolStripPlay";
            toolStripPlay.Size = new Size(23, 22);
            toolStripPlay.Text = "Play";
            toolStripPlay.Click += toolStripPlay_Click;
            // 
            // toolStripButtonPause
            // 
            toolStripButtonPause.CheckOnClick = true;
            toolStripButtonPause.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonPause.Enabled = false;
            toolStripButtonPause.Image = (Image)resources.GetObject("toolStripButtonPause.Image");
            toolStripButtonPause.ImageTransparentColor = Color.Magenta;
            toolStripButtonPause.Name = "toolStripButtonPause";
            toolStripButtonPause.Size = new Size(23, 22);
            toolStripButtonPause.Text = "Graph Pause";
            toolStripButtonPause.Click += toolStripButtonPause_Click;
            // 
            // ssTemplateView
            // 
            ssTemplateView.Items.AddRange(new ToolStripItem[] {
                ssTemplateViewText,
                toolStripProgressBar1,
                toolStripStatusLabel1});
            ssTemplateView.Location = new Point(0, 690);
            ssTemplateView.Name = "ssTemplateView";
            ssTemplateView.Size = new Size(1220, 22);
            ssTemplateView.SizingGrip = false;
            ssTemplateView.Stretch = false;
            ssTemplateView.TabIndex = 3;
            // 
            // ssTemplateViewText
            // 
            ssTemplateViewText.Name = "ssTemplateViewText";
            ssTemplateViewText.Size = new Size(0, 17);
            // 
            // toolStripProgressBar1
            // 
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Size = new Size(100, 16);
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(96, 17);
            toolStripStatusLabel1.Text = "Collecting data...";
            // 
            // mtbCalibrationTarget
            // 
            mtbCalibrationTarget.Location = new Point(314, 2);
            mtbCalibrationTarget.Mask = "0000";
            mtbCalibrationTarget.Name = "mtbCalibrationTarget";
            mtbCalibrationTarget.PromptChar = ' ';
            mtbCalibrationTarget.Size = new Size(33, 20);
            mtbCalibrationTarget.TabIndex = 4;
            mtbCalibrationTarget.Visible = false;
            mtbCalibrationTarget.KeyDown += mtbCalibrationTarget_B_KeyDown;
            // 
            // lblCalibration
            // 
            lblCalibration.AutoSize = true;
            lblCalibration.Location = new Point(179, 4);
            lblCalibration.Name = "lblCalibration";
            lblCalibration.Size = new Size(129, 13);
            lblCalibration.TabIndex = 5;
            lblCalibration.Text = "ChannelCalibration Target";
            lblCalibration.Visible = false;
            // 
            // lblASICCurrentDsp
            // 
            lblASICCurrentDsp.AutoSize = true;
            lblASICCurrentDsp.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblASICCurrentDsp.Location = new Point(1012, 50);
            lblASICCurrentDsp.Name = "lblASICCurrentDsp";
            lblASICCurrentDsp.Size = new Size(115, 16);
            lblASICCurrentDsp.TabIndex = 7;
            lblASICCurrentDsp.Text = "ASIC Current Data";
            lblASICCurrentDsp.Visible = false;
            // 
            // lblLEDCurrentDsp
            // 
            lblLEDCurrentDsp.AutoSize = true;
            lblLEDCurrentDsp.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblLEDCurrentDsp.Location = new Point(1012, 72);
            lblLEDCurrentDsp.Name = "lblLEDCurrentDsp";
            lblLEDCurrentDsp.Size = new Size(111, 16);
            lblLEDCurrentDsp.TabIndex = 8;
            lblLEDCurrentDsp.Text = "LED Current Data";
            lblLEDCurrentDsp.Visible = false;
            // 
            // lblStatsPage
            // 
            lblStatsPage.AutoSize = true;
            lblStatsPage.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            lblStatsPage.Location = new Point(1050, 22);
            lblStatsPage.Name = "lblStatsPage";
            lblStatsPage.Size = new Size(84, 20);
            lblStatsPage.TabIndex = 9;
            lblStatsPage.Text = "Statistics";
            lblStatsPage.Visible = false;
            // 
            // lblDataRate
            // 
            lblDataRate.AutoSize = true;
            lblDataRate.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblDataRate.Location = new Point(1011, 95);
            lblDataRate.Name = "lblDataRate";
            lblDataRate.Size = new Size(91, 20);
            lblDataRate.TabIndex = 10;
            lblDataRate.Text = "Data Rate :";
            lblDataRate.Visible = false;
            // 
            // lblDummyCalibration
            // 
            lblDummyCalibration.AutoSize = true;
            lblDummyCalibration.BackColor = Color.Transparent;
            lblDummyCalibration.Location = new Point(158, 6);
            lblDummyCalibration.Name = "lblDummyCalibration";
            lblDummyCalibration.Size = new Size(0, 13);
            lblDummyCalibration.TabIndex = 11;
            // 
            // panel1
            // 
            panel1.Controls.Add(label14);
            panel1.Controls.Add(numSamplesCount);
            panel1.Controls.Add(btnSave);
            panel1.Controls.Add(btnExport);
            panel1.Controls.Add(lblSensitivity);
            panel1.Controls.Add(cbAutoUpdate);
            panel1.Controls.Add(lblOffset);
            panel1.Controls.Add(lblSNR);
            panel1.Controls.Add(lblYAngle);
            panel1.Controls.Add(lbSD_DI);
            panel1.Controls.Add(lblXAngle);
            panel1.Controls.Add(lbSD_I);
            panel1.Controls.Add(lblAvgY2);
            panel1.Controls.Add(lblAvgY1);
            panel1.Controls.Add(lbSD_Y2);
            panel1.Controls.Add(lblAvgX2);
            panel1.Controls.Add(lbSD_Y1);
            panel1.Controls.Add(lblAvgX1);
            panel1.Controls.Add(lbSD_X2);
            panel1.Controls.Add(lbSD_X1);
            panel1.Location = new Point(995, 264);
            panel1.Name = "panel1";
            panel1.Size = new Size(220, 310);
            panel1.TabIndex = 12;
            panel1.Visible = false;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label14.Location = new Point(6, 228);
            label14.Name = "label14";
            label14.Size = new Size(119, 13);
            label14.TabIndex = 256;
            label14.Text = "Window average width:";
            // 
            // numSamplesCount
            // 
            numSamplesCount.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            numSamplesCount.Location = new Point(131, 226);
            numSamplesCount.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            numSamplesCount.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            numSamplesCount.Name = "numSamplesCount";
            numSamplesCount.Size = new Size(52, 20);
            numSamplesCount.TabIndex = 255;
            numSamplesCount.Value = new decimal(new int[] { 50, 0, 0, 0 });
            numSamplesCount.ValueChanged += numSamplesCount_ValueChanged;
            // 
            // btnSave
            // 
            btnSave.Location = new Point(102, 252);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(75, 22);
            btnSave.TabIndex = 10;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // btnExport
            // 
            btnExport.Location = new Point(102, 274);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(75, 22);
            btnExport.TabIndex = 9;
            btnExport.Text = "Export";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;
            // 
            // lblSensitivity
            // 
            lblSensitivity.AutoSize = true;
            lblSensitivity.Location = new Point(99, 114);
            lblSensitivity.Name = "lblSensitivity";
            lblSensitivity.Size = new Size(78, 13);
            lblSensitivity.TabIndex = 8;
            lblSensitivity.Text = "Sensitivity : NC";
            // 
            // cbAutoUpdate
            // 
            cbAutoUpdate.AutoSize = true;
            cbAutoUpdate.Location = new Point(4, 277);
            cbAutoUpdate.Name = "cbAutoUpdate";
            cbAutoUpdate.Size = new Size(86, 17);
            cbAutoUpdate.TabIndex = 7;
            cbAutoUpdate.Text = "Auto Update";
            cbAutoUpdate.UseVisualStyleBackColor = true;
            cbAutoUpdate.CheckedChanged += cbAutoUpdate_CheckedChanged;
            // 
            // lblOffset
            // 
            lblOffset.AutoSize = true;
            lblOffset.Location = new Point(11, 114);
            lblOffset.Name = "lblOffset";
            lblOffset.Size = new Size(59, 13);
            lblOffset.TabIndex = 7;
            lblOffset.Text = "Offset : NC";
            // 
            // lblSNR
            // 
            lblSNR.AutoSize = true;
            lblSNR.Location = new Point(6, 206);
            lblSNR.Name = "lblSNR";
            lblSNR.Size = new Size(57, 13);
            lblSNR.TabIndex = 6;
            lblSNR.Text = "SNR  : NC";
            // 
            // lblYAngle
            // 
            lblYAngle.AutoSize = true;
            lblYAngle.Location = new Point(3, 36);
            lblYAngle.Name = "lblYAngle";
            lblYAngle.Size = new Size(71, 13);
            lblYAngle.TabIndex = 6;
            lblYAngle.Text = "Y_Angle : NC";
            // 
            // lbSD_DI
            // 
            lbSD_DI.AutoSize = true;
            lbSD_DI.Location = new Point(99, 184);
            lbSD_DI.Name = "lbSD_DI";
            lbSD_DI.Size = new Size(66, 13);
            lbSD_DI.TabIndex = 5;
            lbSD_DI.Text = "SD_DI  : NC";
            // 
            // lblXAngle
            // 
            lblXAngle.AutoSize = true;
            lblXAngle.Location = new Point(3, 12);
            lblXAngle.Name = "lblXAngle";
            lblXAngle.Size = new Size(71, 13);
            lblXAngle.TabIndex = 5;
            lblXAngle.Text = "X_Angle : NC";
            // 
            // lbSD_I
            // 
            lbSD_I.AutoSize = true;
            lbSD_I.Location = new Point(6, 184);
            lbSD_I.Name = "lbSD_I";
            lbSD_I.Size = new Size(64, 13);
            lbSD_I.TabIndex = 4;
            lbSD_I.Text = "SD_I    : NC";
            // 
            // lblAvgY2
            // 
            lblAvgY2.AutoSize = true;
            lblAvgY2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblAvgY2.Location = new Point(113, 86);
            lblAvgY2.Name = "lblAvgY2";
            lblAvgY2.Size = new Size(94, 16);
            lblAvgY2.TabIndex = 4;
            lblAvgY2.Text = "Avg_Y2 : NC";
            // 
            // lblAvgY1
            // 
            lblAvgY1.AutoSize = true;
            lblAvgY1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblAvgY1.Location = new Point(110, 58);
            lblAvgY1.Name = "lblAvgY1";
            lblAvgY1.Size = new Size(94, 16);
            lblAvgY1.TabIndex = 3;
            lblAvgY1.Text = "Avg_Y1 : NC";
            // 
            // lbSD_Y2
            // 
            lbSD_Y2.AutoSize = true;
            lbSD_Y2.Location = new Point(99, 162);
            lbSD_Y2.Name = "lbSD_Y2";
            lbSD_Y2.Size = new Size(65, 13);
            lbSD_Y2.TabIndex = 3;
            lbSD_Y2.Text = "SD_Y2 : NC";
            // 
            // lblAvgX2
            // 
            lblAvgX2.AutoSize = true;
            lblAvgX2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblAvgX2.Location = new Point(3, 86);
            lblAvgX2.Name = "lblAvgX2";
            lblAvgX2.Size = new Size(93, 16);
            lblAvgX2.TabIndex = 2;
            lblAvgX2.Text = "Avg_X2 : NC";
            // 
            // lbSD_Y1
            // 
            lbSD_Y1.AutoSize = true;
            lbSD_Y1.Location = new Point(99, 137);
            lbSD_Y1.Name = "lbSD_Y1";
            lbSD_Y1.Size = new Size(65, 13);
            lbSD_Y1.TabIndex = 2;
            lbSD_Y1.Text = "SD_Y1 : NC";
            // 
            // lblAvgX1
            // 
            lblAvgX1.AutoSize = true;
            lblAvgX1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblAvgX1.Location = new Point(3, 58);
            lblAvgX1.Name = "lblAvgX1";
            lblAvgX1.Size = new Size(93, 16);
            lblAvgX1.TabIndex = 1;
            lblAvgX1.Text = "Avg_X1 : NC";
            // 
            // lbSD_X2
            // 
            lbSD_X2.AutoSize = true;
            lbSD_X2.Location = new Point(6, 162);
            lbSD_X2.Name = "lbSD_X2";
            lbSD_X2.Size = new Size(65, 13);
            lbSD_X2.TabIndex = 1;
            lbSD_X2.Text = "SD_X2 : NC";
            // 
            // lbSD_X1
            // 
            lbSD_X1.AutoSize = true;
            lbSD_X1.Location = new Point(6, 137);
            lbSD_X1.Name = "lbSD_X1";
            lbSD_X1.Size = new Size(65, 13);
            lbSD_X1.TabIndex = 0;
            lbSD_X1.Text = "SD_X1 : NC";
            // 
            // cbCalcDIThreshold
            // 
            cbCalcDIThreshold.AutoSize = true;
            cbCalcDIThreshold.Enabled = false;
            cbCalcDIThreshold.Location = new Point(565, 3);
            cbCalcDIThreshold.Name = "cbCalcDIThreshold";
            cbCalcDIThreshold.Size = new Size(146, 17);
            cbCalcDIThreshold.TabIndex = 13;
            cbCalcDIThreshold.Text = "Calculate dI/dt Threshold";
            cbCalcDIThreshold.UseVisualStyleBackColor = true;
            cbCalcDIThreshold.Visible = false;
            // 
            // panelDataRate
            // 
            panelDataRate.Controls.Add(labelFastRate);
            panelDataRate.Controls.Add(labelSlowRate);
            panelDataRate.Controls.Add(groupBoxSlow);
            panelDataRate.Controls.Add(groupBoxFast);
            panelDataRate.Location = new Point(995, 118);
            panelDataRate.Name = "panelDataRate";
            panelDataRate.Size = new Size(220, 140);
            panelDataRate.TabIndex = 14;
            panelDataRate.Visible = false;
            // 
            // labelFastRate
            // 
            labelFastRate.AutoSize = true;
            labelFastRate.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelFastRate.Location = new Point(33, 101);
            labelFastRate.Name = "labelFastRate";
            labelFastRate.Size = new Size(23, 25);
            labelFastRate.TabIndex = 1;
            labelFastRate.Text = "0";
            // 
            // labelSlowRate
            // 
            labelSlowRate.AutoSize = true;
            labelSlowRate.Font = new Font("Microsoft Sans Serif", 30F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelSlowRate.Location = new Point(25, 21);
            labelSlowRate.Name = "labelSlowRate";
            labelSlowRate.Size = new Size(42, 46);
            labelSlowRate.TabIndex = 0;
            labelSlowRate.Text = "0";
            // 
            // groupBoxSlow
            // 
            groupBoxSlow.Location = new Point(18, 3);
            groupBoxSlow.Name = "groupBoxSlow";
            groupBoxSlow.Size = new Size(125, 73);
            groupBoxSlow.TabIndex = 2;
            groupBoxSlow.TabStop = false;
            groupBoxSlow.Text = "Slow Average";
            // 
            // groupBoxFast
            // 
            groupBoxFast.Location = new Point(18, 82);
            groupBoxFast.Name = "groupBoxFast";
            groupBoxFast.Size = new Size(125, 52);
            groupBoxFast.TabIndex = 3;
            groupBoxFast.TabStop = false;
            groupBoxFast.Text = "Fast Average";
            // 
            // lbl_calibA
            // 
            lbl_calibA.AutoSize = true;
            lbl_calibA.Location = new Point(434, 5);
            lbl_calibA.Name = "lbl_calibA";
            lbl_calibA.Size = new Size(14, 13);
            lbl_calibA.TabIndex = 15;
            lbl_calibA.Text = "A";
            lbl_calibA.Visible = false;
            // 
            // lbl_CalibB
            // 
            lbl_CalibB.AutoSize = true;
            lbl_CalibB.Location = new Point(506, 5);
            lbl_CalibB.Name = "lbl_CalibB";
            lbl_CalibB.Size = new Size(14, 13);
            lbl_CalibB.TabIndex = 17;
            lbl_CalibB.Text = "B";
            lbl_CalibB.Visible = false;
            // 
            // mtbCalibrationTarget_B
            // 
            mtbCalibrationTarget_B.Location = new Point(526, 3);
            mtbCalibrationTarget_B.Mask = "0000";
            mtbCalibrationTarget_B.Name = "mtbCalibrationTarget_B";
            mtbCalibrationTarget_B.PromptChar = ' ';
            mtbCalibrationTarget_B.Size = new Size(33, 20);
            mtbCalibrationTarget_B.TabIndex = 16;
            mtbCalibrationTarget_B.Visible = false;
            mtbCalibrationTarget_B.KeyDown += mtbCalibrationTarget_B_KeyDown;
            // 
            // TemplateViewClass
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1220, 712);
            Controls.Add(cbCalcDIThreshold);
            Controls.Add(lbl_CalibB);
            Controls.Add(mtbCalibrationTarget_B);
            Controls.Add(panelDataRate);
            Controls.Add(panel1);
            Controls.Add(mtbCalibrationTarget);
            Controls.Add(lblCalibration);
            Controls.Add(toolStrip1);
            Controls.Add(lblDataRate);
            Controls.Add(lblStatsPage);
            Controls.Add(lblLEDCurrentDsp);
            Controls.Add(lblASICCurrentDsp);
            Controls.Add(ssTemplateView);
            Controls.Add(lblDummyCalibration);
            Controls.Add(lbl_calibA);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "TemplateViewClass";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += TemplateViewClass_FormClosing;
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ssTemplateView.ResumeLayout(false);
            ssTemplateView.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)numSamplesCount).EndInit();
            panelDataRate.ResumeLayout(false);
            panelDataRate.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// This is the remote-control singleton. It mirrors the play state and the calibration
        /// results, carries the published statistics in p_sc and p_sc_AB, and holds the delegates
        /// the click handlers use to re-enter on the UI thread.
        /// </summary>
        private UDPTransferClass m_udp = UDPTransferClass.Instance;

        /// <summary>
        /// m_stopThread is cleared before the thread starts so the loop does not exit immediately.
        /// The thread runs at its default priority until the Priority assignment after Start.
        /// </summary>
        private bool Start()
        {
            Trace.TraceInformation(GetType().Name);
            try
            {
                m_stopThread = false;
                // The lambda captures this instance, so ThreadProc always works on the current
                // fields such as m_state and the queues.
                m_threadDelegate = () => ThreadProc();
                m_workerThread = new Thread(m_threadDelegate);
                m_workerThread.Start();
                m_workerThread.Priority = ThreadPriority.Highest;
                return true;
            }
            catch (Exception e)
            {
                // A start failure is logged, and the two assignments below put the object back
                // into the no-worker state that Stop and InvokePlay expect.
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
            }
            m_stopThread = true;
            m_workerThread = null;
            return false;
        }

        /// <summary>
        /// Waits up to m_ThreadKillTimeoutMS for the worker to see m_stopThread, then aborts it. It
        /// returns false when no worker exists, and InvokeStop then leaves the UI state unchanged.
        /// </summary>
        private bool Stop()
        {
            if (m_workerThread != null)
            {
                // The flag on m_rc is raised before the stop request, so it is set while the
                // worker may still be running its last pass.
                m_rc.SetSetReadBack = true;
                m_stopThread = true;

                if (!m_workerThread.Join(m_ThreadKillTimeoutMS))
                {
                    ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "m_workerThread.Join(TO) == false", false);
                    // Abort raises ThreadAbortException inside the worker. The untimed Join after
                    // it waits until that exception has unwound the thread.
                    m_workerThread.Abort();
                    m_workerThread.Join();
                }
                // Clearing the reference makes a second Stop return false, and it makes InvokePlay
                // start a new worker from STOP.
                m_workerThread = null;
                // Chip id 1020 must match exactly, while the second family matches on the low
                // byte. For example, 0x0116 & 0xFF = 22.
                if (DriverClass.chipid == 1020)
                {
                    DriverClass.StopDriverThread();
                }
                else if ((DriverClass.chipid & 0xFF) == 22)
                {
                    DriverClass_22.StopDriverThread();
                }
                return true;
            }
            else
            {
                // This branch is reached when nothing is running, for example on a second Stop
                // click or a close after a stop. InvokeStop then skips its reset block.
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "m_workerThread != null", false);
                Console.WriteLine("Stop() method catched");
            }
            return false;
        }

        /// <summary>
        /// Worker thread
        /// </summary>
        private void ThreadProc()
        {
            // Data-handler-only mode never reads the driver queue. It calls the subclass handlers
            // with null every 100 ms.
            if (m_datahandleronly)
            {
                while (!m_stopThread)
                {
                    try
                    {
                        // Second-family chips get both slot handlers and chip 1020 gets the single
                        // handler. Any other id calls neither, but the loop still sleeps and
                        // checks the stop flag.
                        if ((DriverClass.chipid & 0xFF) == 22)
                        {
                            DataHandlerA(null);
                            DataHandlerB(null);
                        }
                        else if (DriverClass.chipid == 1020)
                        {
                            DataHandler(null);
                        }
                    }
                    catch (Exception e)
                    {
                        ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
                        Console.WriteLine("Threadproc() catched");
                    }
                    Thread.Sleep(100);
                }
                return;
            }

            // The acquisition loop exits only through m_stopThread. Samples are read only in PLAY
            // or PAUSE, and any other state just loops back to the flag check.
            while (!m_stopThread)
            {

                if (m_state == STATE.PLAY || m_state == STATE.PAUSE)
                {
                    // These are fresh locals on each pass, so one pass never sees a previous
                    // pass's sample or availability flag.
                    uint[] adataA = null;
                    byte[] adataB = null;
                    bool DataAvailableASIC0 = false;

                    try
                    {
                        //Slot B Data Acquisition

                        if (m_state == STATE.PLAY && adataB != null)
                        {
                            DataHandlerB(adataB);
                        }

                        //Slot A Data Acquisition
                        if (object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.GetMefName), "UART Bridge"))
                        {
                            adataA = new uint[uarttransferclass.samplesize];
                            DataAvailableASIC0 =  DriverClass_22.ReadDriverDataQueueA(
                                    (ADUX1022DriverClass.AppOpModes)DriverModeA,
                                    ref  adataA, uarttransferclass.samplesize);
                        }
                        // Only the UART bridge delivers samples here; with no sample the worker
                        // waits a millisecond and looks again.
                        if (!DataAvailableASIC0)
                        {
                            Thread.Sleep(new TimeSpan(0, 0, 0, 0, 1));
                            continue;
                        }

                        // In PAUSE the sample is still taken from the driver queue but is neither
                        // handled nor counted. The driver queue keeps draining while statistics
                        // and rates stop moving.
                        if (m_state == STATE.PLAY)
                        {

                            // The subclass sees the raw sample before it is split into channel
                            // windows.
                            if (adataA != null)
                            {
                                DataHandlerA(adataA);
                            }

                            // Both rate counters count this sample. The power thread zeroes each one
                            // after it uses it.
                            Interlocked.Increment(ref FastRateSampleCount);
                            Interlocked.Increment(ref SlowRateSampleCount);

                            int SampleSize = m_opt.sdSnrSamplesCount;

                            // These default to zero, and only the branch that matches the sample
                            // length overwrites them.
                            uint rawdata_1 = 0;
                            uint rawdata2 = 0;
                            uint rawdata3 = 0;
                            uint rawdata4 = 0;

                            // The sample layout is chosen by length: 1 value fills X1 only, 2
                            // values fill X1 and X2, and 4 or more fill X1, X2, Y1 and Y2. A
                            // length of 3 matches no branch and queues nothing, but the sample
                            // counters above have already been incremented.
                            if (adataA.Length < 4)
                            {
                                if (adataA.Length == 1)
                                {
                                    rawdata_1 = adataA[0];

                                    // A new minimum can only lower minRaw. It rises again only
                                    // through the 100000 reset in InvokeStop or StopWatch_Start.
                                    if (minRaw[0] > rawdata_1)
                                    {
                                        minRaw[0] = rawdata_1;
                                    }
                                    // Each window is trimmed to SampleSize before the new value is
                                    // added, so it holds at most SampleSize + 1 values (51 at the
                                    // default of 50). SampleSize is re-read for every sample, so a
                                    // change to the width applies to the next sample.
                                    while (cqIntensity.Count > SampleSize)
                                    {
                                        cqIntensity.TryDequeue(out double holder);
                                    }
                                    while (cqX1.Count > SampleSize)
                                    {
                                        cqX1.TryDequeue(out long holder);
                                    }
                                    cqX1.Enqueue(rawdata_1);
                                    // In the one-value layout the intensity window is simply X1
                                    // itself.
                                    cqIntensity.Enqueue(rawdata_1);
                                }
                                else if (adataA.Length == 2)
                                {
                                    rawdata_1 = adataA[0];
                                    rawdata2 = adataA[1];

                                    if (minRaw[0] > rawdata_1)
                                    {
                                        minRaw[0] = rawdata_1;
                                    }
                                    if (minRaw[1] > rawdata2)
                                    {
                                        minRaw[1] = rawdata2;
                                    }

                                    while (cqIntensity.Count > SampleSize)
                                    {
                                        cqIntensity.TryDequeue(out double holder);
                                    }
                                    while (cqX1.Count > SampleSize)
                                    {
                                        cqX1.TryDequeue(out long holder);
                                    }
                                    while (cqX2.Count > SampleSize)
                                    {
                                        cqX2.TryDequeue(out long holder);
                                    }
                                    cqX1.Enqueue(rawdata_1);
                                    cqX2.Enqueue(rawdata2);
                                    // The two values are added as uint and converted to double
                                    // when enqueued.
                                    cqIntensity.Enqueue(rawdata_1 + rawdata2);
                                }
                            }
                            else if (adataA.Length >= 4)
                            {
                                rawdata_1 = adataA[0];
                                rawdata2 = adataA[1];
                                rawdata3 = adataA[2];
                                rawdata4 = adataA[3];

                                // The same minimum tracking covers all four channels: indices 0 to
                                // 3 follow array positions 0 to 3.
                                if (minRaw[0] > rawdata_1)
                                {
                                    minRaw[0] = rawdata_1;
                                }
                                if (minRaw[1] > rawdata2)
                                {
                                    minRaw[1] = rawdata2;
                                }
                                if (minRaw[2] > rawdata3)
                                {
                                    minRaw[2] = rawdata3;
                                }
                                if (minRaw[3] > rawdata4)
                                {
                                    minRaw[3] = rawdata4;
                                }

                                while (cqIntensity.Count > SampleSize)
                                {
                                    cqIntensity.TryDequeue(out double holder);
                                }
                                while (cqX1.Count > SampleSize)
                                {
                                    cqX1.TryDequeue(out long holder);
                                }
                                while (cqX2.Count > SampleSize)
                                {
                                    cqX2.TryDequeue(out long holder);
                                }
                                while (cqY1.Count > SampleSize)
                                {
                                    cqY1.TryDequeue(out long holder);
                                }
                                while (cqY2.Count > SampleSize)
                                {
                                    cqY2.TryDequeue(out long holder);
                                }

                                // X1, X2, Y1 and Y2 take array positions 0 to 3 in that order.
                                // calculateSD relies on this order for the angle formulas.
                                cqX1.Enqueue(rawdata_1);
                                cqX2.Enqueue(rawdata2);
                                cqY1.Enqueue(rawdata3);
                                cqY2.Enqueue(rawdata4);
                                // The four values are added as uint before the conversion to
                                // double, so a sum above uint.MaxValue wraps.
                                cqIntensity.Enqueue(rawdata_1 + rawdata2 + rawdata3 + rawdata4);

                                // In the two AB modes the sample carries eight values, with the
                                // second four at indices 4 to 7. A shorter array throws here, and
                                // the catch below logs the exception and drops the rest of that
                                // sample.
                                if (uarttransferclass.current_mode == "Slot AB 16-Bits" || uarttransferclass.current_mode == "Slot AB 32-Bits")
                                {
                                    uint rawdata_1_B = 0;
                                    uint rawdata2_B = 0;
                                    uint rawdata3_B = 0;
                                    uint rawdata4_B = 0;

                                    rawdata_1_B = adataA[4];
                                    rawdata2_B = adataA[5];
                                    rawdata3_B = adataA[6];
                                    rawdata4_B = adataA[7];
                                    // The second slot's minimums use indices 4 to 7, which only
                                    // calculateSNRdB_AB reads.
                                    if (minRaw[4] > rawdata_1_B)
                                    {
                                        minRaw[4] = rawdata_1_B;
                                    }
                                    if (minRaw[5] > rawdata2_B)
                                    {
                                        minRaw[5] = rawdata2_B;
                                    }
                                    if (minRaw[6] > rawdata3_B)
                                    {
                                        minRaw[6] = rawdata3_B;
                                    }
                                    if (minRaw[7] > rawdata4_B)
                                    {
                                        minRaw[7] = rawdata4_B;
                                    }
                                    while (cqIntensity_AB.Count > SampleSize)
                                    {
                                        cqIntensity_AB.TryDequeue(out double holder);
                                    }
                                    while (cqX3.Count > SampleSize)
                                    {
                                        cqX3.TryDequeue(out long holder);
                                    }
                                    while (cqX4.Count > SampleSize)
                                    {
                                        cqX4.TryDequeue(out long holder);
                                    }
                                    while (cqY3.Count > SampleSize)
                                    {
                                        cqY3.TryDequeue(out long holder);
                                    }
                                    while (cqY4.Count > SampleSize)
                                    {
                                        cqY4.TryDequeue(out long holder);
                                    }
                                    // The second set of windows is trimmed and filled the same way
                                    // as the first, so both sets hold at most SampleSize + 1
                                    // values.
                                    cqX3.Enqueue(rawdata_1_B);
                                    cqX4.Enqueue(rawdata2_B);
                                    cqY3.Enqueue(rawdata3_B);
                                    cqY4.Enqueue(rawdata4_B);
                                    cqIntensity_AB.Enqueue(rawdata_1_B + rawdata2_B + rawdata3_B + rawdata4_B);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception in one pass is logged and the loop moves on to the next
                        // sample. Counts already incremented for that sample stay counted.
                        ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
                    }
                }
            }
        }

        /// <summary>
        /// The power thread is stopped before the worker so that its label updates, which Invoke
        /// onto this form, finish first.
        /// </summary>
        private void TemplateViewClass_FormClosing(object sender, FormClosingEventArgs e)
        {
            PowerCalculationThreadStop();
            InvokeStop();
            OnClosing();
            // e.Cancel is never set, so the close goes ahead after the form is hidden and the
            // threads have been stopped.
            Hide();
        }

        /// <summary>
        /// This stops acquisition and then resets the chip through whichever driver matches chipid.
        /// Only the Stop and channel-calibration buttons are disabled beforehand, and the clock
        /// button is enabled again after a successful reset.
        /// </summary>
        private void toolStripReset_Click(object sender, EventArgs e)
        {
            bool status = false;
            if (m_AllowCalibration)
            {
                toolStripChannelConfig.Enabled = false;
            }
            toolStripStop.Enabled = false;

            InvokeStop();

            // An unrecognised chip id leaves status false and takes the failure path below.
            if (DriverClass.chipid == 1020)
            {
                status = DoReset();
            }
            else if ((DriverClass.chipid & 0xFF) == 22)
            {
                status = DoReset_22();
            }

            // On failure the Stop and channel-calibration buttons stay disabled.
            if (!status)
            {
                Console.WriteLine("Reset Failed...");
                return;
            }

            // The view reloads its controls from the freshly reset device before the calibration
            // buttons are enabled again.
            RefreshViewControl();
            toolStripCal32KHzClock.Enabled = true;
            if (m_AllowCalibration)
            {
                toolStripChannelConfig.Enabled = true;
            }
        }

        /// <summary>
        /// Remote commands arrive off the UI thread and re-enter through the m_udp delegates.
        /// AssignDelegatesUDP must have run before such a call, or Invoke receives a null delegate.
        /// </summary>
        private void toolStripCal32KHzClock_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ssTemplateView.InvokeRequired)
            {
                Invoke(m_udp.ClockDelValue, new[] { sender, e });
            }
            else
            {
                // This Enabled test is the state gate, because InvokePlay disables the button and
                // InvokeStop enables it again. Remote calls that bypass the button still hit this
                // check.
                if (toolStripCal32KHzClock.Enabled)
                {
                    // Over the UART bridge the bridge class runs the calibration and the clock
                    // registers are then rewritten. Any other bridge uses the chip-1020 driver
                    // routine instead.
                    if (object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.GetMefName), "UART Bridge"))
                    {
                        bool status = uarttransferclass.ClockCalibration();

                        if (status)
                        {
                            // Each listed register is read and the same value is written back
                            // through m_rc. The ushort cast keeps only the low 16 bits of the
                            // read.
                            int reg_value = (ushort)m_rc.I2CGetRegisterValue("OS32M_CAL_OUT", false);
                            m_rc.I2CSetRegisterValue("OS32M_CAL_OUT", reg_value);

                            reg_value = (ushort)m_rc.I2CGetRegisterValue("OSC32K", false);
                            m_rc.I2CSetRegisterValue("OSC32K", reg_value);

                            reg_value = (ushort)m_rc.I2CGetRegisterValue("OSC32M_TRIM", false);
                            m_rc.I2CSetRegisterValue("OSC32M_TRIM", reg_value);

                            reg_value = (ushort)m_rc.I2CGetRegisterValue("ACCESS_CTRL", false);
                            m_rc.I2CSetRegisterValue("ACCESS_CTRL", reg_value);

                            reg_value = (ushort)m_rc.I2CGetRegisterValue("TEST_MODE", false);
                            m_rc.I2CSetRegisterValue("TEST_MODE", reg_value);

                            reg_value = (ushort)m_rc.I2CGetRegisterValue("SAMPLING_FREQ", false);
                            m_rc.I2CSetRegisterValue("SAMPLING_FREQ", reg_value);

                            reg_value = (ushort)m_rc.I2CGetRegisterValue("INT_AVG_MODE", false);
                            m_rc.I2CSetRegisterValue("INT_AVG_MODE", reg_value);

                            // The remote status is set before the message box, so a remote poll
                            // sees the result while the box is still open.
                            m_udp.clockcalibStatus = UDPTransferClass.ClockCalibStatus.Success;
                            MessageBox.Show(" **** Clock Calibration Success **** ");
                        }
                        else
                        {
                            m_udp.resultStatus = UDPTransferClass.StatusByte.FAIL_CLOCK_CALIB;
                            m_udp.clockcalibStatus = UDPTransferClass.ClockCalibStatus.Failure;
                            MessageBox.Show(" **** Clock Calibration Failed **** ");
                            // The button stays enabled after a failure so that the calibration can
                            // be tried again.
                            toolStripCal32KHzClock.Enabled = true;
                        }
                    }
                    else
                    {
                        // On this path a failed calibration leaves the remote status fields
                        // unchanged.
                        bool status = DriverClass.ADUX1020_ClockCalibration();
                        if (status)
                        {
                            m_udp.clockcalibStatus = UDPTransferClass.ClockCalibStatus.Success;
                            // Only the strip's own Text is set here, not ssTemplateViewText, so
                            // the visible status label does not change.
                            ssTemplateView.Text = "Calibrated Successfully..";
                        }
                    }
                }
                else
                {
                    // InvokePlay disables this button, so a remote clock calibration during PLAY
                    // reports an invalid-path status.
                    m_udp.clockcalibStatus = UDPTransferClass.ClockCalibStatus.Failure;
                    m_udp.resultStatus = UDPTransferClass.StatusByte.FAIL_NOT_IN_STOP_STATE;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// OnClickStop runs even when there is no worker thread. The rest of the reset happens only
        /// after Stop succeeds.
        /// </summary>
        protected void InvokeStop()
        {
            OnClickStop();

            if (Stop())
            {
                m_state = STATE.STOP;
                // m_udp mirrors the stop so that remote clients see STOP, and its client flag is
                // turned off.
                m_udp.state = UDPTransferClass.State.Stop;
                m_udp.UDPClientEnabled = false;
                toolStripPlay.Enabled = true;
                toolStripStop.Enabled = false;
                toolStripButtonPause.Enabled = false;
                toolStripButtonPause.Checked = false;
                toolStripCal32KHzClock.Enabled = true;
                toolStripLedCalibration.Enabled = true;
                if (m_AllowCalibration)
                {
                    toolStripChannelConfig.Enabled = true;
                }
                // Both rate labels go back to 0. SetDataRate skips the update while the form is
                // hidden.
                SetDataRate(0, true);
                SetDataRate(0, false);

                DriverModeAB = 0;

                // The counters are zeroed so that the first rate after the next Play does not
                // include samples from this run.
                FastRateSampleCount = 0;
                SlowRateSampleCount = 0;

                // 100000 is the starting minimum, so any lower sample replaces it. A channel whose
                // samples all exceed 100000 keeps 100000 as its minimum in the SNR baseline.
                minRaw[0] = 100000;
                minRaw[1] = 100000;
                minRaw[2] = 100000;
                minRaw[3] = 100000;
                minRaw[4] = 100000;
                minRaw[5] = 100000;
                minRaw[6] = 100000;
                minRaw[7] = 100000;

                linesDone = 0;
                ssTemplateViewText.Text = "";
                // Both drivers' flags are cleared because either driver may have been the active
                // one.
                DriverClass_22.is_playclicked = false;
                DriverClass.is_playclicked = false;
                DriverClass_22.is_powerCalculation_Done = false;
                DriverClass.is_powerCalculation_Done = false;
                // Only the first target box is locked during play and unlocked here; the B box
                // stays editable throughout.
                mtbCalibrationTarget.Enabled = true;
            }
            else
            {
                Console.WriteLine("stop() method == false");
            }

        }

        private void toolStripStop_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Off the UI thread the click is re-posted through m_udp.StopDelValue, which
            // AssignDelegatesUDP points back at this handler, so the second pass runs InvokeStop
            // on the UI thread.
            if (ssTemplateView.InvokeRequired)
            {
                Invoke(m_udp.StopDelValue, new[] { sender, e });
            }
            else
            {
                InvokeStop();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Starting from STOP, the target box must not be empty, the subclass must accept the start
        /// and set DriverModeA and DriverModeB, and the worker must start. From any other state
        /// only the UI switches to PLAY.
        /// </summary>
        protected void InvokePlay()
        {
            if (m_state == STATE.STOP)
            {
                if (mtbCalibrationTarget.Text == "")
                {
                    MessageBox.Show("Channel Calibration target should not be empty");
                    return;
                }
                // OnClickStart fills DriverModeA and DriverModeB by reference. A false return
                // leaves the state and buttons untouched.
                if (!OnClickStart(ref DriverModeA, ref DriverModeB))
                {
                    return;
                }
                if (object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.GetMefName), "UART Bridge")
                    && DriverModeA == 0 && DriverModeB == 0)
                {
                    DriverModeAB = 0x07;
                }
                // A failed Start has already cleared m_workerThread and raised the stop flag, so
                // returning here leaves the form in STOP.
                if (!Start())
                {
                    return;
                }
            }

            m_state = STATE.PLAY;
            m_udp.state = UDPTransferClass.State.Play;
            toolStripPlay.Enabled = false;
            toolStripStop.Enabled = true;
            toolStripCal32KHzClock.Enabled = false;
            if (m_AllowCalibration)
            {
                toolStripChannelConfig.Enabled = false;
            }
            toolStripLedCalibration.Enabled = false;
            ssTemplateViewText.Text = "";
            DriverClass_22.is_playclicked = true;
            DriverClass.is_playclicked = true;
            // m_Pause is cleared here, but the pause button's Checked state is not touched.
            // InvokeStop is what unchecks it.
            m_Pause = false;
            toolStripButtonPause.Enabled = true;
            mtbCalibrationTarget.Enabled = false;
        }

        private void toolStripPlay_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ssTemplateView.InvokeRequired)
            {
                Invoke(m_udp.PlayDelValue, new[] { sender, e });
            }
            else
            {
                InvokePlay();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Subclasses return their tab name. The calibration paths compare it with three names to
        /// decide whether to show the DI tooltip.
        /// </summary>
        protected virtual string GetCurrentViewTabName() //Gets current view tab name
        {
            return "temp";
        }

        /// <summary>
        /// The name is compared with "Graph View" and "Gesture Atom View" and passed to the second
        /// driver's power measurement. The default "temp" matches none of them.
        /// </summary>
        protected virtual string GetCurrentViewName() //Gets the current view name
        {
            return "temp";
        }

        /// <summary>
        /// The default hooks return success, so a view overrides only the ones it needs.
        /// </summary>
        protected virtual bool InitializeDevice()
        {
            return true;
        }

        /// <summary>
        /// This is called after a reset, a calibration, an applied config and the refresh button.
        /// Its result chooses the status text in toolStripApplyCfg_Click.
        /// </summary>
        protected virtual bool RefreshViewControl()
        {
            return true;
        }

        /// <summary>
        /// The power thread is stopped before the worker, the same order the form-closing path
        /// uses.
        /// </summary>
        protected virtual bool ShutDownDevice()
        {
            PowerCalculationThreadStop();
            InvokeStop();
            return true;
        }

        /// <summary>
        /// This receives null every 100 ms in data-handler-only mode for chip 1020.
        /// </summary>
        protected virtual bool DataHandler(byte[] data)
        {
            return true;
        }

        /// <summary>
        /// This receives each sample array from the worker in PLAY, before the array is queued, and
        /// null in data-handler-only mode. It runs on the worker thread.
        /// </summary>
        protected virtual bool DataHandlerA(uint[] data)
        {
            return true;
        }

        /// <summary>
        /// In data-handler-only mode this is called with null for second-family chips, right after
        /// DataHandlerA.
        /// </summary>
        protected virtual bool DataHandlerB(byte[] data)
        {
            return true;
        }
        protected virtual bool OnClickCalibrate()
        {
            return true;
        }

        /// <summary>
        /// This is called from the power thread, not the UI thread, so an override must marshal any
        /// control updates itself.
        /// </summary>
        protected virtual void setStatisticsData(StatsClass sc_A, StatsClass sc_B)
        {
        }

        /// <summary>
        /// Zeroes the counters and minimums and restarts all three stopwatches. The power thread
        /// relies on them running.
        /// </summary>
        protected void StopWatch_Start()
        {

            FastRateSampleCount = 0;
            SlowRateSampleCount = 0;
            minRaw[0] = 100000;
            minRaw[1] = 100000;
            minRaw[2] = 100000;
            minRaw[3] = 100000;
            minRaw[4] = 100000;
            minRaw[5] = 100000;
            minRaw[6] = 100000;
            minRaw[7] = 100000;

            linesDone = 0;

            stopwatch.Reset();
            stopwatch.Start();
            stopWatchSlowRate.Reset();
            stopWatchSlowRate.Start();
            stopWatchFastRate.Reset();
            stopWatchFastRate.Start();

        }

        /// <summary>
        /// Only the stopwatches that are running are stopped, so calling this twice does nothing
        /// more.
        /// </summary>
        protected void StopWatch_Stop()
        {
            if (stopwatch.IsRunning)
            {
                stopwatch.Stop();
            }
            if (stopWatchSlowRate.IsRunning)
            {
                stopWatchSlowRate.Stop();
            }
            if (stopWatchFastRate.IsRunning)
            {
                stopWatchFastRate.Stop();
            }
        }

        /// <summary>
        /// This single-mode overload only refreshes the status strip; InvokePlay calls the two-mode
        /// overload.
        /// </summary>
        protected virtual bool OnClickStart(ref int mode)
        {
            ssTemplateViewText.Text = "";
            ssTemplateView.Refresh();
            return true;
        }

        /// <summary>
        /// The default start clears the status text and repaints the strip at once, so old messages
        /// disappear before the worker starts.
        /// </summary>
        protected virtual bool OnClickStart(ref int modeA, ref int modeB)
        {
            ssTemplateViewText.Text = "";
            ssTemplateView.Refresh();
            return true;
        }

        protected virtual bool OnClickStop()
        {
            return true;
        }

        protected virtual bool OnClickPause()
        {
            return true;
        }

        protected virtual bool OnLoadCfg()
        {
            return true;
        }

        protected virtual bool OnSaveCfg()
        {
            return true;
        }

        /// <summary>
        /// This is reached from both the form-closing handler and the finalizer.
        /// </summary>
        protected virtual bool OnClosing()
        {
            return true;
        }

        /// <summary>
        /// The power thread calls this after each pass, about ten times a second, off the UI
        /// thread.
        /// </summary>
        protected virtual void GraphRedraw()
        {
        }

        /// <summary>
        /// UpdateLedCalResField passes the name of each LED drive register right after rewriting
        /// it.
        /// </summary>
        protected virtual void ledcurrentUpdate(string ledCurrent)
        {
        }

        /// <summary>
        /// This loads a cfg file chosen from a SampleCfgs folder beside the executable and then
        /// lets the subclass read it through OnLoadCfg.
        /// </summary>
        private void toolStripBtnLoadViewSettings_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog
            {
                Filter = @"cfg files (*.cfg)|*.cfg|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true,
                DefaultExt = "cfg",
                InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + @".\SampleCfgs"
            };

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The old object is replaced before loading, so OnLoadCfg sees only the chosen
                // file's contents.
                m_cfgFile = new CfgFileClass();
                m_cfgFile.LoadXml(openFileDialog1.FileName);
                OnLoadCfg();
            }
        }

        private void toolStripBtnSaveViewSettings_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog
            {
                Filter = @"cfg files (*.cfg)|*.cfg|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true,
                OverwritePrompt = true,
                DefaultExt = "cfg",
                InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + @".\SampleCfgs"
            };

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A null m_cfgFile is replaced with an empty one, so OnSaveCfg always has an
                // object to fill.
                if (m_cfgFile == null)
                {
                    m_cfgFile = new CfgFileClass();
                }

                // OnSaveCfg must fill m_cfgFile before it is named and saved.
                if (OnSaveCfg() && m_cfgFile != null)
                {
                    m_cfgFile.SetConfigName(saveFileDialog1.FileName);
                    m_cfgFile.SaveXml(saveFileDialog1.FileName);
                }
                else
                {
                    ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "(OnSaveCfg() == true && m_cfgFile != null) false", false);
                }
            }
        }

        /// <summary>
        /// These are thin wrappers over each driver's reset and idle calls. Callers choose the pair
        /// by chip id.
        /// </summary>
        protected bool DoReset()
        {
            return DriverClass.ADUX1020_DoReset();
        }

        protected bool DoIdle()
        {
            return DriverClass.ADUX1020_DoIdle();
        }
        protected bool DoReset_22()
        {
            return DriverClass_22.ADUX1022_DoReset();
        }

        protected bool DoIdle_22()
        {
            return DriverClass_22.ADUX1022_DoIdle();
        }

        private void toolStripApplyCfg_Click(object sender, EventArgs e)
        {
            // A false return means no device configuration was loaded, and that case is reported
            // through ExceptionPrint rather than the status strip.
            if (m_devCfg.ApplyDevCfg())
            {
                if (RefreshViewControl())
                {
                    ssTemplateViewText.Text = "Your recent device configuration file was applied successfully.";
                }
                else
                {
                    ssTemplateViewText.Text = "Unable to read data from register.";
                }
                ssTemplateView.Refresh();
            }
            else
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "No Device Configuration Loaded", true);
            }
        }

        /// <summary>
        /// Only toggles m_Pause. m_state stays PLAY, so samples are still queued and counted.
        /// </summary>
        public void toolStripButtonPause_Click(object sender, EventArgs e)
        {
            m_Pause = !m_Pause;

            // The tooltip names the action the next click performs: "Resume" while paused and
            // "Pause" otherwise.
            if (false == m_Pause)
            {
                toolStripButtonPause.ToolTipText = @"Pause";
            }
            else
            {
                toolStripButtonPause.ToolTipText = @"Resume";
            }
        }

        protected void ShowCalibrationTip()
        {
            // The tip is skipped in tool mode.
            if (!m_tm.ToolMode)
            {
                ToolTip calibToolTip = new ToolTip
                {
                    ToolTipTitle = @"Channel Calibration",
                    UseFading = true,
                    UseAnimation = true,
                    IsBalloon = true,
                    ToolTipIcon = ToolTipIcon.Info
                };

                // The anchor is moved back to the toolbar area first, because the DI tooltip code
                // may have moved it into the view.
                lblDummyCalibration.Location = new Point(158, 6);
                // The balloon is shown for 10 seconds, offset up and to the left of the anchor.
                calibToolTip.Show("Did you already calibrate the channels?\nIn general you need to do this only once for a given device configuration.", lblDummyCalibration, -10, -80, 10000);
            }
        }


        /// <summary>
        /// The target accepted here is 0 to 8192. The "0000" mask admits only digits, so values up
        /// to 9999 can be typed and anything above 8192 is reset to the configured default.
        /// Example: 9000 is rejected.
        /// </summary>
        private void toolStripChannelConfig_Click(object sender, EventArgs e)
        {
            
            // An empty box is rejected before any chip branch, and this check also applies to
            // remote calls, which run this handler again.
            if (mtbCalibrationTarget.Text == "")
            {
                MessageBox.Show("Channel Calibration target should not be empty");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Chip 1020 runs the driver calibration. The second family runs the bridge calibration
            // in Graph View and the driver calibration in other views.
            if (DriverClass.chipid == 1020)
            {


                if (ssTemplateView.InvokeRequired)
                {
                    Invoke(m_udp.OffsetDelValue, new[] { sender, e });
                    // The re-entered call on the UI thread does the work, so this call returns.
                    return;
                }
                // Without m_AllowCalibration this branch does nothing more.
                if (m_AllowCalibration)
                {

                    try
                    {
                        // Masked digits parse directly, so "1200" gives 1200. Text that does not
                        // parse lands in the catch, which applies the same fallback and failure
                        // status as the range check.
                        m_CalibrationTarget = Convert.ToInt32(mtbCalibrationTarget.Text);

                        if (m_CalibrationTarget > 8192)
                        {
                            m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                            MessageBox.Show("Allowed Calibration target is between 0 to 8192 only " + "\n Device Channel auto calibration failed");
                            ssTemplateViewText.Text = "Device Channel auto calibration failed";
                            ssTemplateView.Refresh();
                            mtbCalibrationTarget.Text = m_CalibrationTarget.ToString();
                            m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
                            return;
                        }
                    }
                    catch
                    {
                        m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                        MessageBox.Show("Allowed Calibration target is between 0 to 8192 only " + "\n Device Channel auto calibration failed");
                        ssTemplateViewText.Text = "Device Channel auto calibration failed";
                        ssTemplateView.Refresh();
                        mtbCalibrationTarget.Text = m_CalibrationTarget.ToString();
                        m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
                        return;
                    }

                    // The box is rewritten with the accepted number before the calibration starts.
                    mtbCalibrationTarget.Text = m_CalibrationTarget.ToString();
                    ssTemplateViewText.Text = "ADUX Channel auto calibration takes few seconds... Please wait.";
                    ssTemplateView.Refresh();
                    Cursor.Current = Cursors.WaitCursor;
                    // This call receives the status label to update and returns only when the
                    // calibration is done, so the UI thread waits here.
                    bool CalibrationSuccess = DriverClass.ADUX1020_AFE_Calibration(m_CalibrationTarget, ssTemplateViewText, CurrentView, cbCalcDIThreshold.Checked);
                    SystemSounds.Beep.Play();

                    if (CalibrationSuccess)
                    {
                        ssTemplateViewText.Text = "Device Channel auto calibration completed successfully";
                        ssTemplateView.Refresh();
                        m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Success;
                        MessageBox.Show("Device Channel auto calibration completed successfully");
                    }
                    else
                    {
                        ssTemplateViewText.Text = "Device Channel auto calibration failed";
                        ssTemplateView.Refresh();
                        m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
                        MessageBox.Show("Device Channel auto calibration failed");
                    }
                    // The SD labels are taken from the driver's own calibration measurements and
                    // rounded to whole numbers here, while the second-family branch rounds them to
                    // one decimal.
                    lbSD_X1.Text = "SD_X1 : " + Math.Round(DriverClass.GetSD_X1, 0);
                    lbSD_X2.Text = "SD_X2 : " + Math.Round(DriverClass.GetSD_X2, 0);
                    lbSD_Y1.Text = "SD_Y1 : " + Math.Round(DriverClass.GetSD_Y1, 0);
                    lbSD_Y2.Text = "SD_Y2 : " + Math.Round(DriverClass.GetSD_Y2, 0);
                    lbSD_I.Text = "SD_I    : " + Math.Round(DriverClass.GetSD_I, 0);
                    lbSD_DI.Text = "SD_DI  : " + Math.Round(DriverClass.GetSD_DI, 0);
                    RefreshViewControl();
                    // The DI tooltip appears only for these three tab names, only when the
                    // threshold changed, and anchored on lblDummyCalibration. Views not listed in
                    // the switch keep the label's last position.
                    if (GetCurrentViewTabName() == "Gesture Atom View" || GetCurrentViewTabName() == "Proximity View" || GetCurrentViewTabName() == "Graph XYI")
                    {
                        if (cbCalcDIThreshold.Checked)
                        {
                            ToolTip DI_tt = new ToolTip
                            {
                                ToolTipTitle = @"DI Threshold Update",
                                UseFading = true,
                                UseAnimation = true,
                                IsBalloon = true,
                                ToolTipIcon = ToolTipIcon.Info
                            };
                            String tt_value = "Current Value :\t" + DriverClass.GetCurrDIThreshold + "\n Previous Value :\t" + DriverClass.GetPreDIThreshold;
                            switch (CurrentView)
                            {
                                case ADUX1020DriverClass.AppOpModes.gestureApp:
                                    lblDummyCalibration.Location = new Point(219, 118);
                                    break;
                                case ADUX1020DriverClass.AppOpModes.spo2App:
                                    lblDummyCalibration.Location = new Point(459, 90);
                                    break;
                                case ADUX1020DriverClass.AppOpModes.algoSSProcApp:
                                    lblDummyCalibration.Location = new Point(543, 96);
                                    break;
                            }

                            // The tooltip is shown only when the threshold changed. An unchanged
                            // threshold shows nothing even with the box checked.
                            if (DriverClass.GetCurrDIThreshold != DriverClass.GetPreDIThreshold)
                                DI_tt.Show(tt_value, lblDummyCalibration, -10, -80, 3000);
                        }
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
            else if ((DriverClass.chipid & 0xFF) == 22)
            {

                #region ADUX Channel Calibration

                bool CalibrationSuccess = false;

                if (ssTemplateView.InvokeRequired)
                {
                    Invoke(m_udp.OffsetDelValue, new[] { sender, e });
                    return;
                }

                // In Graph View the first box's text goes to the bridge calibration unparsed, so
                // the 0 to 8192 check below applies only to the other views.
                if (GetCurrentViewName() == "Graph View")
                {
                    // On this path the success result is taken from the bridge, and nothing is
                    // written to the status label.
                    CalibrationSuccess = uarttransferclass.ChannelCalibration(mtbCalibrationTarget.Text);
                    if (CalibrationSuccess)
                    {
                        m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Success;

                        int reg_value;
                        // After success, the offsets for all four channels of both slots are read
                        // and written back, and then the operation mode is refreshed.
                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH1_OFFSET_A", false);
                        m_rc.I2CSetRegisterValue("CH1_OFFSET_A", reg_value);

                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH2_OFFSET_A", false);
                        m_rc.I2CSetRegisterValue("CH2_OFFSET_A", reg_value);

                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH3_OFFSET_A", false);
                        m_rc.I2CSetRegisterValue("CH3_OFFSET_A", reg_value);

                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH4_OFFSET_A", false);
                        m_rc.I2CSetRegisterValue("CH4_OFFSET_A", reg_value);

                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH1_OFFSET_B", false);
                        m_rc.I2CSetRegisterValue("CH1_OFFSET_B", reg_value);

                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH2_OFFSET_B", false);
                        m_rc.I2CSetRegisterValue("CH2_OFFSET_B", reg_value);

                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH3_OFFSET_B", false);
                        m_rc.I2CSetRegisterValue("CH3_OFFSET_B", reg_value);

                        reg_value = (ushort)m_rc.I2CGetRegisterValue("CH4_OFFSET_B", false);
                        m_rc.I2CSetRegisterValue("CH4_OFFSET_B", reg_value);

                        // The operation mode is refreshed only after all eight offsets have been
                        // written back.
                        uarttransferclass.refresh_Opmode();

                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("Device Channel Auto Calibration Completed Successfully");
                    }
                    else
                    {
                        // Unlike the driver path, a failure here also records FAIL_OFFSET_CALIB as
                        // the remote result code.
                        m_udp.resultStatus = UDPTransferClass.StatusByte.FAIL_OFFSET_CALIB;
                        m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
                        MessageBox.Show("Device Channel Auto Calibration Failed..Try Again");
                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                {
                    if (m_AllowCalibration)
                    {

                        try
                        {
                            // The B target is stored in the second driver before the A range
                            // check, so it is kept even when the A value is rejected.
                            m_CalibrationTarget = Convert.ToInt32(mtbCalibrationTarget.Text);
                            DriverClass_22.CalibrationTarget_B = Convert.ToInt32(mtbCalibrationTarget_B.Text);
                            if (m_CalibrationTarget > 8192)
                            {
                                m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                                MessageBox.Show("Allowed Calibration target is between 0 to 8192 only " + "\n Device Channel auto calibration failed");
                                ssTemplateViewText.Text = "Device Channel auto calibration failed";
                                ssTemplateView.Refresh();
                                m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
                                return;
                            }

                        }
                        catch
                        {
                            m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                            MessageBox.Show("Allowed Calibration target is between 0 to 8192 only " + "\n Device Channel auto calibration failed");

                            ssTemplateViewText.Text = "Device Channel auto calibration failed";
                            ssTemplateView.Refresh();
                            m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
                            return;
                        }

                        m_CalibrationTarget = Convert.ToInt32(mtbCalibrationTarget.Text);
                        DriverClass_22.CalibrationTarget_B = Convert.ToInt32(mtbCalibrationTarget_B.Text);
                        ssTemplateViewText.Text = "ADUX Channel auto calibration takes few seconds... Please wait.";
                        ssTemplateView.Refresh();
                        Cursor.Current = Cursors.WaitCursor;

                        bool AFECalibrationSuccess = false;
                        SystemSounds.Beep.Play();
                        string CalibrationSuccessMessage = string.Empty;

                        uarttransferclass.SetSlotMode(); // Calibration will happen based on  current UI slot slection (Single/dual) and Adxcmd.txt oparation mode configuration

                        // Only the first register whose name contains OP_MODE_CFG has its binding
                        // entry refreshed.
                        var RegItems = m_rc.m_regBindingList.GetRegNames();
                        for (int Index = 0; Index < m_rc.m_regBindingList.Count; Index++)
                        {
                            if (RegItems[Index].Contains("OP_MODE_CFG"))
                            {
                                m_rc.DoBindingListRegisterRefresh(Index);
                                break;
                            }
                        }

                        // This branch also uses the chip-1020 driver's calibration routine, with
                        // the A target and CurrentView.
                        AFECalibrationSuccess = DriverClass.ADUX1020_AFE_Calibration(m_CalibrationTarget, ssTemplateViewText, CurrentView, cbCalcDIThreshold.Checked);

                        if (AFECalibrationSuccess)
                        {
                            CalibrationSuccessMessage = " Device Channel auto calibration completed successfully ";
                            ssTemplateViewText.Text = CalibrationSuccessMessage;
                            ssTemplateView.Refresh();
                            m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Success;
                            MessageBox.Show(CalibrationSuccessMessage);
                        }
                        else
                        {
                            CalibrationSuccessMessage = " Device Channel auto calibration failed";
                            ssTemplateViewText.Text = CalibrationSuccessMessage;
                            ssTemplateView.Refresh();
                            m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
                            MessageBox.Show(CalibrationSuccessMessage);
                        }

                        lbSD_X1.Text = "SD_X1 : " + Math.Round(DriverClass.GetSD_X1, 1);
                        lbSD_X2.Text = "SD_X2 : " + Math.Round(DriverClass.GetSD_X2, 1);
                        lbSD_Y1.Text = "SD_Y1 : " + Math.Round(DriverClass.GetSD_Y1, 1);
                        lbSD_Y2.Text = "SD_Y2 : " + Math.Round(DriverClass.GetSD_Y2, 1);
                        lbSD_I.Text = "SD_I    : " + Math.Round(DriverClass.GetSD_I, 1);
                        lbSD_DI.Text = "SD_DI  : " + Math.Round(DriverClass.GetSD_DI, 1);

                        RefreshViewControl();
                        if (GetCurrentViewTabName() == "Gesture Atom View" || GetCurrentViewTabName() == "Proximity View" || GetCurrentViewTabName() == "Graph XYI")
                        {
                            if (cbCalcDIThreshold.Checked)
                            {
                                ToolTip DI_tt = new ToolTip
                                {
                                    ToolTipTitle = @"DI Threshold Update",
                                    UseFading = true,
                                    UseAnimation = true,
                                    IsBalloon = true,
                                    ToolTipIcon = ToolTipIcon.Info
                                };
                                String tt_value = "Current Value :\t" + DriverClass.GetCurrDIThreshold + "\n Previous Value :\t" + DriverClass.GetPreDIThreshold;
                                switch (CurrentView_22)
                                {
                                    case ADUX1022DriverClass.AppOpModes.gestureApp:
                                        lblDummyCalibration.Location = new Point(219, 118);
                                        break;
                                    case ADUX1022DriverClass.AppOpModes.spo2App:
                                        lblDummyCalibration.Location = new Point(459, 90);
                                        break;
                                    case ADUX1022DriverClass.AppOpModes.algoSSProcApp:
                                        lblDummyCalibration.Location = new Point(543, 96);
                                        break;
                                }

                                if (DriverClass.GetCurrDIThreshold != DriverClass.GetPreDIThreshold)
                                    DI_tt.Show(tt_value, lblDummyCalibration, -10, -80, 3000);
                            }
                        }
                        Cursor.Current = Cursors.Default;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Called from the power thread, so the text is marshalled to the UI thread.
        /// </summary>
        private void LEDCurrenDspLabel(string value)
        {
            if (lblLEDCurrentDsp.InvokeRequired)
            {
                LEDCurrenDspLabelCallback d = LEDCurrenDspLabel;
                Invoke(d, new object[] { value });
            }
            else
            {
                lblLEDCurrentDsp.Text = value;
            }
        }

        private void ASICCurrenDspLabel(string value)
        {
            if (lblASICCurrentDsp.InvokeRequired)
            {
                // This follows the same pattern as LEDCurrenDspLabel: the method re-invokes itself
                // on the UI thread through its callback delegate.
                ASICCurrenDspLabelCallback d = ASICCurrenDspLabel;
                Invoke(d, new object[] { value });
            }
            else
            {
                lblASICCurrentDsp.Text = value;
            }
        }

        /// <summary>
        /// Runs only when the active bridge is not UART; UART_RefreshPowerConsumption covers UART.
        /// The mode is reinterpreted by its underlying value for the second driver. Errors are
        /// logged and swallowed so the power thread keeps running.
        /// </summary>
        private void RefreshPowerConsumption(ADUX1020DriverClass.AppOpModes mode)
        {
            double totalPower = 0;
            try
            {
                var mode22 = (ADUX1022DriverClass.AppOpModes)mode;
                double powerLED = 0;
                double powerASIC = 0;

                bool isMeasurementSuccess = false;
                if (!object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.GetMefName), "UART Bridge"))
                {
                    if (DriverClass.chipid == 1020)
                    {
                        isMeasurementSuccess = DriverClass.PowerMeasurement(ref totalPower, mode, ref powerLED, ref powerASIC);
                    }
                    else if ((DriverClass.chipid & 0xFF) == 22)
                    {
                        // The view name is cached in currentview and passed to the second driver's
                        // measurement.
                        currentview = GetCurrentViewName();
                        isMeasurementSuccess = DriverClass_22.PowerMeasurement(ref totalPower, mode22, ref powerLED, ref powerASIC, currentview);
                    }
                    if (isMeasurementSuccess)
                    {
                        // Both readings are rounded to three decimals, so a reading of 1.23456
                        // shows as "LED: 1.235 mA".
                        powerLED = Math.Round(powerLED, 3);
                        LEDCurrenDspLabel("LED: " + powerLED + " mA");
                        powerASIC = Math.Round(powerASIC, 3);
                        ASICCurrenDspLabel("ASIC: " + powerASIC + " mA");
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
            }
        }

        /// <summary>
        /// This mirrors RefreshPowerConsumption but runs only when the active bridge is UART. The
        /// power thread calls both, so only one of them measures on a given tick unless the bridge
        /// changes between the two calls.
        /// </summary>
        private void UART_RefreshPowerConsumption(ADUX1020DriverClass.AppOpModes mode)
        {
            double totalPower = 0;
            try
            {
                var mode22 = (ADUX1022DriverClass.AppOpModes)mode;
                double powerLED = 0;
                double powerASIC = 0;

                bool isMeasurementSuccess = false;
                if (object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.GetMefName), "UART Bridge"))
                {
                    if (DriverClass.chipid == 1020)
                    {
                        isMeasurementSuccess = DriverClass.PowerMeasurement(ref totalPower, mode, ref powerLED, ref powerASIC);
                    }
                    else if ((DriverClass.chipid & 0xFF) == 22)
                    {
                        currentview = GetCurrentViewName();
                        isMeasurementSuccess = DriverClass_22.PowerMeasurement(ref totalPower, mode22, ref powerLED, ref powerASIC, currentview);
                    }
                    if (isMeasurementSuccess)
                    {
                        powerLED = Math.Round(powerLED, 3);
                        LEDCurrenDspLabel("LED: " + powerLED + " mA");
                        powerASIC = Math.Round(powerASIC, 3);
                        ASICCurrenDspLabel("ASIC: " + powerASIC + " mA");
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
            }
        }
        /// <summary>
        /// Recomputes averages and population standard deviations (dividing by n) for the queued
        /// windows, picking the branch from the UART sample size. Example: values 10, 12, 14 have
        /// mean 12 and squared deviations 4, 0, 4, so SD = sqrt(8 / 3) = 1.633. sc_A and sc_B are
        /// set to reference the shared sc and sc_AB objects, not copies.
        /// </summary>
        private StatsClass calculateSD(ref StatsClass sc_A, ref StatsClass sc_B)
        {
            double num_sum_sd = 0;

            // Sizes 1 and 2 match the worker's one- and two-value layouts. Any other size,
            // including 4 and 8, takes the four-channel branch.
            if (uarttransferclass.samplesize == 1)
            {
                if (cqX1.IsEmpty)
                {
                    // An empty window leaves SDCalculated false, so the power thread skips the
                    // label and statistics update for that pass.
                    SDCalculated = false;
                    return sc;
                }

                // Average over a queue of longs returns a double. Enumerating a ConcurrentQueue
                // works on a snapshot, so the worker can keep adding values while this runs.
                sc.Avg_X1 = cqX1.Average();
                num_sum_sd = cqX1.Select(val => (val - sc.Avg_X1) * (val - sc.Avg_X1)).Sum();
                sc.SD_X1 = Math.Sqrt(num_sum_sd / cqX1.Count);
                // The unused channels are zeroed so that the labels and setStatisticsData show 0
                // instead of earlier values.
                sc.Avg_X2 = sc.Avg_Y1 = sc.Avg_Y2 = 0;
                sc.SD_X2 = sc.SD_Y1 = sc.SD_Y2 = 0;

                // If the mode string contains neither "Slot A" nor "Slot B", sc_A and sc_B keep
                // whatever they referenced before.
                if (uarttransferclass.current_mode.Contains("Slot A"))
                {
                    sc_A = sc;
                    sc_B = sc_AB;
                }
                else if (uarttransferclass.current_mode.Contains("Slot B"))
                {
                    sc_A = sc_AB;
                    sc_B = sc;
                }
            }
            else if (uarttransferclass.samplesize == 2)
            {
                if (cqX1.IsEmpty || cqX2.IsEmpty)
                {
                    SDCalculated = false;
                    return sc;
                }

                sc.Avg_X1 = cqX1.Average();
                num_sum_sd = cqX1.Select(val => (val - sc.Avg_X1) * (val - sc.Avg_X1)).Sum();
                sc.SD_X1 = Math.Sqrt(num_sum_sd / cqX1.Count);

                sc.Avg_X2 = cqX2.Average();
                num_sum_sd = cqX2.Select(val => (val - sc.Avg_X2) * (val - sc.Avg_X2)).Sum();
                sc.SD_X2 = Math.Sqrt(num_sum_sd / cqX2.Count);

                if (uarttransferclass.current_mode.Contains("Slot A"))
                {
                    sc_A = sc;
                    sc_B = sc_AB;
                }
                else if (uarttransferclass.current_mode.Contains("Slot B"))
                {
                    sc_A = sc_AB;
                    sc_B = sc;
                }
                else
                {
                    // In the two-value layout, a mode naming neither slot counts as slot A.
                    sc_A = sc;
                    sc_B = sc_AB;
                }
                 
            }
            else
            {
                // The intensity window is required as well, because SD_I, dI/dt and SNR all read
                // it.
                if (cqX1.IsEmpty || cqX2.IsEmpty || cqY1.IsEmpty || cqY2.IsEmpty || cqIntensity.IsEmpty)
                {
                    SDCalculated = false;
                    return sc;
                }

                sc.Avg_X1 = cqX1.Average();
                num_sum_sd = cqX1.Select(val => (val - sc.Avg_X1) * (val - sc.Avg_X1)).Sum();
                sc.SD_X1 = Math.Sqrt(num_sum_sd / cqX1.Count);

                sc.Avg_X2 = cqX2.Average();
                num_sum_sd = cqX2.Select(val => (val - sc.Avg_X2) * (val - sc.Avg_X2)).Sum();
                sc.SD_X2 = Math.Sqrt(num_sum_sd / cqX2.Count);

                sc.Avg_Y1 = cqY1.Average();
                num_sum_sd = cqY1.Select(val => (val - sc.Avg_Y1) * (val - sc.Avg_Y1)).Sum();
                sc.SD_Y1 = Math.Sqrt(num_sum_sd / cqY1.Count);

                sc.Avg_Y2 = cqY2.Average();
                num_sum_sd = cqY2.Select(val => (val - sc.Avg_Y2) * (val - sc.Avg_Y2)).Sum();
                sc.SD_Y2 = Math.Sqrt(num_sum_sd / cqY2.Count);

                double avg_intensity = cqIntensity.Average();
                num_sum_sd = cqIntensity.Select(val => (val - avg_intensity) * (val - avg_intensity)).Sum();
                sc.SD_I = Math.Sqrt(num_sum_sd / cqIntensity.Count);

                // ToArray takes one fixed copy, so every difference below comes from the same
                // window even while the worker keeps adding values.
                double[] intensityArray = cqIntensity.ToArray();
                listDI.Clear();
                // Each entry is the intensity DiDtMVal samples later minus the current one. For a
                // lag of k over n samples, n - k differences are taken; for example, a lag of 2
                // over 51 samples gives 49.
                for (int i = 0; i < intensityArray.Length - DiDtMVal; i++)
                {
                    listDI.Add(intensityArray[DiDtMVal + i] - intensityArray[i]);
                }
                double avg_diff = listDI.Average();
                num_sum_sd = listDI.Select(val => (val - avg_diff) * (val - avg_diff)).Sum();
                sc.SD_DI = Math.Sqrt(num_sum_sd / listDI.Count);

                // The SNR is computed from the same intensity window together with the minimums
                // the worker has tracked since the last reset.
                sc.SNR = calculateSNRdB();
                // Example: Avg_X1 600 and Avg_X2 400 give (600 - 400) / (600 + 400) = 0.2. If both
                // averages are 0 the result is NaN, because this is double division.
                sc.X_Angle = (sc.Avg_X1 - sc.Avg_X2) / (sc.Avg_X1 + sc.Avg_X2);
                sc.Y_Angle = (sc.Avg_Y1 - sc.Avg_Y2) / (sc.Avg_Y1 + sc.Avg_Y2);
                // Offset is the spread between the largest and smallest of the four averages, and
                // Sensitivity is their mean. Example: 600, 400, 550, 450 give an offset of 200 and
                // a sensitivity of 500.
                sc.Offset = Math.Max(Math.Max(sc.Avg_X1, sc.Avg_X2), Math.Max(sc.Avg_Y1, sc.Avg_Y2)) - Math.Min(Math.Min(sc.Avg_X1, sc.Avg_X2), Math.Min(sc.Avg_Y1, sc.Avg_Y2));
                sc.Sensitivity = (sc.Avg_X1 + sc.Avg_X2 + sc.Avg_Y1 + sc.Avg_Y2) / 4;

                // The slot statistics are published to m_udp for remote clients. This happens only
                // in the four-channel branch.
                m_udp.p_sc.SD_X1 = sc.SD_X1;
                m_udp.p_sc.SD_X2 = sc.SD_X2;
                m_udp.p_sc.SD_Y1 = sc.SD_Y1;
                m_udp.p_sc.SD_Y2 = sc.SD_Y2;
                m_udp.p_sc.Avg_X1 = sc.Avg_X1;
                m_udp.p_sc.Avg_X2 = sc.Avg_X2;
                m_udp.p_sc.Avg_Y1 = sc.Avg_Y1;
                m_udp.p_sc.Avg_Y2 = sc.Avg_Y2;
                m_udp.p_sc.Offset = sc.Offset;
                m_udp.p_sc.SD_DI = sc.SD_DI;
                m_udp.p_sc.SD_I = sc.SD_I;
                m_udp.p_sc.Sensitivity = sc.Sensitivity;
                m_udp.p_sc.SNR = sc.SNR;
                m_udp.p_sc.X_Angle = sc.X_Angle;
                m_udp.p_sc.Y_Angle = sc.Y_Angle;

                // A sample size above 4 is treated as AB data. Otherwise the published AB
                // statistics are zeroed so remote clients do not see stale values.
                if (uarttransferclass.samplesize > 4)
                {
                    if (cqX3.IsEmpty || cqX4.IsEmpty || cqY3.IsEmpty || cqY4.IsEmpty || cqIntensity_AB.IsEmpty)
                    {
                        // Returns before SDCalculated is set and before sc_A and sc_B are
                        // reassigned, so the flag keeps its previous value.
                        return sc;
                    }
                    // The second slot's statistics use the same formulas, with X3, X4, Y3 and Y4
                    // in the roles of X1, X2, Y1 and Y2.
                    sc_AB.Avg_X1 = cqX3.Average();
                    num_sum_sd = cqX3.Select(val => (val - sc_AB.Avg_X1) * (val - sc_AB.Avg_X1)).Sum();
                    sc_AB.SD_X1 = Math.Sqrt(num_sum_sd / cqX3.Count);

                    sc_AB.Avg_X2 = cqX4.Average();
                    num_sum_sd = cqX4.Select(val => (val - sc_AB.Avg_X2) * (val - sc_AB.Avg_X2)).Sum();
                    sc_AB.SD_X2 = Math.Sqrt(num_sum_sd / cqX4.Count);

                    sc_AB.Avg_Y1 = cqY3.Average();
                    num_sum_sd = cqY3.Select(val => (val - sc_AB.Avg_Y1) * (val - sc_AB.Avg_Y1)).Sum();
                    sc_AB.SD_Y1 = Math.Sqrt(num_sum_sd / cqY3.Count);

                    sc_AB.Avg_Y2 = cqY4.Average();
                    num_sum_sd = cqY4.Select(val => (val - sc_AB.Avg_Y2) * (val - sc_AB.Avg_Y2)).Sum();
                    sc_AB.SD_Y2 = Math.Sqrt(num_sum_sd / cqY4.Count);
  
                    double avg_intensity_AB = cqIntensity_AB.Average();
                    num_sum_sd = cqIntensity_AB.Select(val => (val - avg_intensity_AB) * (val - avg_intensity_AB)).Sum();
                    sc_AB.SD_I = Math.Sqrt(num_sum_sd / cqIntensity_AB.Count);

                    double[] intensityArray_AB = cqIntensity_AB.ToArray();
                    // The scratch list is cleared again so that the AB differences do not mix with
                    // the first slot's.
                    listDI.Clear();
                    for (int i = 0; i < intensityArray_AB.Length - DiDtMVal; i++)
                    {
                        listDI.Add(intensityArray_AB[DiDtMVal + i] - intensityArray_AB[i]);
                    }
                    double avg_diff_AB = listDI.Average();
                    num_sum_sd = listDI.Select(val => (val - avg_diff_AB) * (val - avg_diff_AB)).Sum();
                    sc_AB.SD_DI = Math.Sqrt(num_sum_sd / listDI.Count);
                    sc_AB.SNR = calculateSNRdB_AB();
                    sc_AB.X_Angle = (sc_AB.Avg_X1 - sc_AB.Avg_X2) / (sc_AB.Avg_X1 + sc_AB.Avg_X2);
                    sc_AB.Y_Angle = (sc_AB.Avg_Y1 - sc_AB.Avg_Y2) / (sc_AB.Avg_Y1 + sc_AB.Avg_Y2);
                    sc_AB.Offset = Math.Max(Math.Max(sc_AB.Avg_X1, sc_AB.Avg_X2), Math.Max(sc_AB.Avg_Y1, sc_AB.Avg_Y2)) - Math.Min(Math.Min(sc_AB.Avg_X1, sc_AB.Avg_X2), Math.Min(sc_AB.Avg_Y1, sc_AB.Avg_Y2));
                    sc_AB.Sensitivity = (sc_AB.Avg_X1 + sc_AB.Avg_X2 + sc_AB.Avg_Y1 + sc_AB.Avg_Y2) / 4;

                    m_udp.p_sc_AB.SD_X1 = sc_AB.SD_X1;
                    m_udp.p_sc_AB.SD_X2 = sc_AB.SD_X2;
                    m_udp.p_sc_AB.SD_Y1 = sc_AB.SD_Y1;
                    m_udp.p_sc_AB.SD_Y2 = sc_AB.SD_Y2;
                    m_udp.p_sc_AB.Avg_X1 = sc_AB.Avg_X1;
                    m_udp.p_sc_AB.Avg_X2 = sc_AB.Avg_X2;
                    m_udp.p_sc_AB.Avg_Y1 = sc_AB.Avg_Y1;
                    m_udp.p_sc_AB.Avg_Y2 = sc_AB.Avg_Y2;
                    m_udp.p_sc_AB.Offset = sc_AB.Offset;
                    m_udp.p_sc_AB.SD_DI = sc_AB.SD_DI;
                    m_udp.p_sc_AB.SD_I = sc_AB.SD_I;
                    m_udp.p_sc_AB.Sensitivity = sc_AB.Sensitivity;
                    m_udp.p_sc_AB.SNR = sc_AB.SNR;
                    m_udp.p_sc_AB.X_Angle = sc_AB.X_Angle;
                    m_udp.p_sc_AB.Y_Angle = sc_AB.Y_Angle;
                }
                else
                {
                    m_udp.p_sc_AB.SD_X1 = 0;
                    m_udp.p_sc_AB.SD_X2 = 0;
                    m_udp.p_sc_AB.SD_Y1 = 0;
                    m_udp.p_sc_AB.SD_Y2 = 0;
                    m_udp.p_sc_AB.Avg_X1 = 0;
                    m_udp.p_sc_AB.Avg_X2 = 0;
                    m_udp.p_sc_AB.Avg_Y1 = 0;
                    m_udp.p_sc_AB.Avg_Y2 = 0;
                    m_udp.p_sc_AB.Offset = 0;
                    m_udp.p_sc_AB.SD_DI = 0;
                    m_udp.p_sc_AB.SD_I = 0;
                    m_udp.p_sc_AB.Sensitivity = 0;
                    m_udp.p_sc_AB.SNR = 0;
                    m_udp.p_sc_AB.X_Angle = 0;
                    m_udp.p_sc_AB.Y_Angle = 0;
                }

                // In the Slot B modes the roles swap: sc_B receives the values computed from the
                // first four channels.
                if (uarttransferclass.current_mode == "Slot B 16-Bits" ||
    uarttransferclass.current_mode == "Slot B 32-Bits")
                {
                    sc_A = sc_AB;
                    sc_B = sc;
                }
                else
                {
                    sc_A = sc;
                    sc_B = sc_AB;
                }
            }
            SDCalculated = true;
            // sc is returned even in Slot B modes, so SetSNRTools always shows the statistics of
            // the first four channels.
            return sc;
        }

        /// <summary>
        /// sc_A and sc_B reference the shared sc and sc_AB objects after calculateSD, so this
        /// clears those objects. The values published to m_udp are not touched.
        /// </summary>
        public void Statistics_Reset()
        {
            // sc_A and sc_B are null until calculateSD first assigns them, so a reset before any
            // statistics have been computed does nothing.
            if (sc_A != null)
            {
                sc_A.SD_X1 = 0;
                sc_A.SD_X2 = 0;
                sc_A.SD_Y1 = 0;
                sc_A.SD_Y2 = 0;
                sc_A.Avg_X1 = 0;
                sc_A.Avg_X2 = 0;
                sc_A.Avg_Y1 = 0;
                sc_A.Avg_Y2 = 0;
                sc_A.Offset = 0;
                sc_A.SD_DI = 0;
                sc_A.SD_I = 0;
                sc_A.Sensitivity = 0;
                sc_A.SNR = 0;
                sc_A.X_Angle = 0;
                sc_A.Y_Angle = 0;

            }
            if (sc_B != null)
            {
                sc_B.SD_X1 = 0;
                sc_B.SD_X2 = 0;
                sc_B.SD_Y1 = 0;
                sc_B.SD_Y2 = 0;
                sc_B.Avg_X1 = 0;
                sc_B.Avg_X2 = 0;
                sc_B.Avg_Y1 = 0;
                sc_B.Avg_Y2 = 0;
                sc_B.Offset = 0;
                sc_B.SD_DI = 0;
                sc_B.SD_I = 0;
                sc_B.Sensitivity = 0;
                sc_B.SNR = 0;
                sc_B.X_Angle = 0;
                sc_B.Y_Angle = 0;
            }
        }

        private double calculateSNRdB()
        {
            double snrdB = 0;
            double max_min_diff;
            double avg_diff;

            // The baseline is the sum of the four slot-A channel minimums since the last reset.
            // Example: mean intensity 5000, minimum sum 1000 and max-min spread 40 give 20 *
            // log10(4000 / 40) = 40 dB.
            long sum_min = minRaw[0] + minRaw[1] + minRaw[2] + minRaw[3];
            // Max and Min throw on an empty queue. calculateSD calls this only after checking that
            // cqIntensity is not empty.
            max_min_diff = cqIntensity.Max() - cqIntensity.Min();
            avg_diff = cqIntensity.Average();

            avg_diff = avg_diff - sum_min;
            // If the mean equals the minimum sum, the log of 0 is negative infinity and is clamped
            // to 0. A mean below the sum gives NaN, which the clamp does not catch. A flat window
            // (spread 0) with a positive numerator gives positive infinity.
            snrdB = 20 * (Math.Log(avg_diff / max_min_diff, 10)); //Math.log(x)=ln(x) , ln(x)= 2.303*log(x)
            if (snrdB < 0)
            {
                snrdB = 0;
            }

            return snrdB;
        }
        private double calculateSNRdB_AB()
        {
            double snrdB = 0;
            double max_min_diff;
            double avg_diff;

            // Same formula as calculateSNRdB, using the second set of minimums (indices 4 to 7)
            // and the AB intensity window.
            long sum_min = minRaw[4] + minRaw[5] + minRaw[6] + minRaw[7];
            // calculateSD calls this only after checking that cqIntensity_AB is not empty.
            max_min_diff = cqIntensity_AB.Max() - cqIntensity_AB.Min();
            avg_diff = cqIntensity_AB.Average();

            avg_diff = avg_diff - sum_min;
            snrdB = 20 * (Math.Log(avg_diff / max_min_diff, 10)); //Math.log(x)=ln(x) , ln(x)= 2.303*log(x)
            if (snrdB < 0)
            {
                snrdB = 0;
            }

            return snrdB;
        }
        /// <summary>
        /// Runs about every 100 ms. Power is refreshed after more than 1000 ms, the slow rate after
        /// SLOW_DATARATE_INTERVAL, and the fast rate after FAST_DATARATE_INTERVAL. Statistics are
        /// recomputed on the fast tick. The stopwatches must already exist and be running, which
        /// StopWatch_Start arranges.
        /// </summary>
        private void PowerCalculationThread(ADUX1020DriverClass.AppOpModes mode)
        {
            while (PowerCalculationThreadActive)
            {
                if (stopwatch.ElapsedMilliseconds > 1000)
                {
                    // Both refreshes run on every power tick, and each returns early for the
                    // bridge it does not handle.
                    RefreshPowerConsumption(mode);
                    UART_RefreshPowerConsumption(mode);
                    stopwatch.Reset();
                    stopwatch.Restart();
                }

                if (stopWatchSlowRate.ElapsedMilliseconds > SLOW_DATARATE_INTERVAL)
                {
                    // The rate is samples per second over the measured time. Example: 1200 samples
                    // in 5010 ms give 239.5, shown as 239.
                    SetDataRate((Interlocked.Exchange(ref SlowRateSampleCount, 0) * 1000.0) / stopWatchSlowRate.ElapsedMilliseconds, false);

                    stopWatchSlowRate.Reset();
                    stopWatchSlowRate.Restart();
                }

                if (stopWatchFastRate.ElapsedMilliseconds > FAST_DATARATE_INTERVAL)
                {
                    SetDataRate((Interlocked.Exchange(ref FastRateSampleCount, 0) * 1000.0) / stopWatchFastRate.ElapsedMilliseconds, true);

                    stopWatchFastRate.Reset();
                    stopWatchFastRate.Restart();

                    // The statistics follow the fast-rate tick, so they refresh about every
                    // FAST_DATARATE_INTERVAL, which is half a second.
                    StatsClass stats = calculateSD(ref sc_A, ref sc_B);
                    // SetSNRTools updates labels only while Auto Update is checked. The subclass
                    // hook is skipped while paused, but the statistics are still computed.
                    if (SDCalculated)
                    {
                        if (cbAutoUpdate.Checked)
                        {
                            SetSNRTools(stats);
                        }
                        if(!(m_Pause))
                        {
                            setStatisticsData(sc_A, sc_B);
                        }
                        
                    }
                }

                // GraphRedraw runs on every pass, whether or not any interval has elapsed.
                GraphRedraw();

                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// CurrentView is stored here because the calibration tooltip placement and
        /// UpdateDeviceRegisters read it later. The thread runs at lowest priority so it yields to
        /// the acquisition thread.
        /// </summary>
        protected void PowerCalculationThreadStart(ADUX1020DriverClass.AppOpModes mode)
        {
            CurrentView = mode;
            // mode is captured by the lambda, so using a different mode means stopping this thread
            // and starting a new one.
            PowerCalculationThreadInstance = new Thread(() => PowerCalculationThread(mode))
            {
                Priority = ThreadPriority.Lowest
            };
            // The flag is set before Start so that the loop's first check passes.
            PowerCalculationThreadActive = true;
            PowerCalculationThreadInstance.Start();
        }
        private void PowerCalculationThreadStop()
        {
            // 500 + 100 equals the fast-rate interval plus the loop's 100 ms sleep.
            const int Timeout = 500 + 100;

            // The call does nothing when no power thread is active, so a second call after a stop
            // returns at once.
            if (PowerCalculationThreadActive)
            {
                // Clearing the flag ends the loop at its next check. A thread that has not
                // finished within the timeout is aborted.
                PowerCalculationThreadActive = false;
                try
                {
                    if (!PowerCalculationThreadInstance.Join(Timeout))
                    {
                        ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Power Thread.Join(TO) == false", false);
                        PowerCalculationThreadInstance.Abort();
                        PowerCalculationThreadInstance.Join();
                    }
                    // The reference is dropped once the thread has ended, and a later start
                    // creates a new thread.
                    PowerCalculationThreadInstance = null;
                }
                catch (Exception e)
                {
                    ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
                }
            }
        }

        /// <summary>
        /// Both target boxes are wired to this handler, so Enter in either box re-reads and
        /// validates the B box only. A value above 8192 or an unparsable one falls back to the
        /// configured default.
        /// </summary>
        private void mtbCalibrationTarget_B_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    DriverClass_22.CalibrationTarget_B = Convert.ToInt32(mtbCalibrationTarget_B.Text);
                    if (DriverClass_22.CalibrationTarget_B > 8192)
                    {
                        DriverClass_22.CalibrationTarget_B = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                        MessageBox.Show("Allowed Calibration target is between 0 to 8192 only");
                    }
                }
                catch
                {
                    DriverClass_22.CalibrationTarget_B = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                }
                // The box is rewritten with the value that was kept, so a rejected entry is
                // replaced by the default on screen.
                mtbCalibrationTarget_B.Text = DriverClass_22.CalibrationTarget_B.ToString();

            }
        }

        /// <summary>
        /// This refreshes the power labels for CurrentView and then re-checks the first target with
        /// the same 0 to 8192 rule and default fallback that the calibration paths use.
        /// </summary>
        protected virtual void UpdateDeviceRegisters()
        {
            RefreshPowerConsumption(CurrentView);
            try
            {
                m_CalibrationTarget = Convert.ToInt32(mtbCalibrationTarget.Text);
                if (m_CalibrationTarget > 8192)
                {
                    m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                    MessageBox.Show("Allowed Calibration target is between 0 to 8192 only");
                }
            }
            catch
            {
                m_CalibrationTarget = Convert.ToInt32(ConfigurationManager.AppSettings["ADPD103-CALIBRATION_TARGET"]);
                MessageBox.Show("Allowed Calibration target is between 0 to 8192 only");
            }
            mtbCalibrationTarget.Text = m_CalibrationTarget.ToString();
        }
        /// <summary>
        /// Power is refreshed here only for non-UART bridges, and the view controls are then
        /// reloaded from the device.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            RefreshPowerConsumption(CurrentView);
            RefreshViewControl();
        }




        #region Statistics
        /// <summary>
        /// m_showstats is flipped last, so the width change above uses the old value. Counters and
        /// stopwatches restart together so the next rate covers a clean interval.
        /// </summary>
        private void toolStripButtonStasView_Click(object sender, EventArgs e)
        {
            // The form width grows or shrinks by the width of the data-rate panel, and the panel
            // is then shown or hidden according to the view name.
            if (m_showstats)
            {
                Width -= panelDataRate.Width;
            }
            else
            {
                Width += panelDataRate.Width;
            }
            SetDataRate(0, true);
            SetDataRate(0, false);

            FastRateSampleCount = 0;
            SlowRateSampleCount = 0;

            stopwatch.Reset();
            stopwatch.Restart();
            stopWatchSlowRate.Reset();
            stopWatchSlowRate.Restart();
            stopWatchFastRate.Reset();
            stopWatchFastRate.Restart();

            // Gesture Atom View never shows the rate panel, although the form width still changes.
            if (string.Equals(GetCurrentViewName(), "Gesture Atom View"))
            {
                panelDataRate.Visible = false;
                lblDataRate.Visible = false;
            }
            else
            {
                panelDataRate.Visible = true;
                lblDataRate.Visible = true;
            }

            m_showstats = !m_showstats;
        }

        /// <summary>
        /// Skips updates while the form is hidden or the value is NaN. When called from the power
        /// thread it marshals to the UI thread through Invoke.
        /// </summary>
        private void SetDataRate(double value, bool fastRate)
        {
            if (!Visible || Double.IsNaN(value))
            {
                return;
            }

            // If either label needs Invoke, this call came from a background thread. The callback
            // re-enters this method on the UI thread, where the range check below runs.
            if (labelSlowRate.InvokeRequired || labelFastRate.InvokeRequired)
            {
                SetDataRateCallback d = SetDataRate;
                Invoke(d, new object[] { value, fastRate });
            }
            else
            {
                // Rates above 500 or below 0 are shown as 0, and the rest are truncated. For
                // example, 235.9 shows as "235" and 612 shows as "0".
                if (value > 500.0)
                {
                    value = 0;
                }
                else if (value < 0.0)
                {
                    value = 0;
                }

                int temp = (int)value;

                if (fastRate)
                {
                    labelFastRate.Text = temp.ToString();
                }
                else
                {
                    labelSlowRate.Text = temp.ToString();
                }
            }
        }

        /// <summary>
        /// Labels are filled with fixed precision: SNR is floored to whole dB, SDs get one decimal,
        /// averages, offset and sensitivity are whole numbers, and angles get five decimals.
        /// </summary>
        private void SetSNRTools(StatsClass sc)
        {
            if (!Visible)
            {
                return;
            }
            // If any of the listed labels needs marshalling, the whole update is re-invoked on the
            // UI thread as one call.
            if (lblSNR.InvokeRequired || lbSD_X1.InvokeRequired || lbSD_X2.InvokeRequired || lbSD_Y1.InvokeRequired || lbSD_Y2.InvokeRequired
                || lbSD_I.InvokeRequired || lbSD_DI.InvokeRequired || lblAvgX1.InvokeRequired || lblAvgX2.InvokeRequired || lblAvgY1.InvokeRequired
                || lblAvgY2.InvokeRequired || lblYAngle.InvokeRequired || lblXAngle.InvokeRequired || lblOffset.InvokeRequired)
            {
                SetSNRToolsCallback d = SetSNRTools;
                Invoke(d, new object[] { sc });
            }
            else
            {
                // For example, an SNR of 39.8 shows as "SNR  : 39 dB", and an SD of 1.633 shows as
                // "1.6".
                lblSNR.Text = "SNR  : " + Math.Floor(sc.SNR) + " dB";
                lbSD_X1.Text = "SD_X1 : " + sc.SD_X1.ToString("F1");
                lbSD_X2.Text = "SD_X2 : " + sc.SD_X2.ToString("F1");
                lbSD_Y1.Text = "SD_Y1 : " + sc.SD_Y1.ToString("F1");
                lbSD_Y2.Text = "SD_Y2 : " + sc.SD_Y2.ToString("F1");
                lbSD_I.Text = "SD_I    : " + sc.SD_I.ToString("F1");
                lbSD_DI.Text = "SD_DI  : " + sc.SD_DI.ToString("F1");
                lblAvgX1.Text = "Avg_X1 : " + sc.Avg_X1.ToString("F0");
                lblAvgX2.Text = "Avg_X2 : " + sc.Avg_X2.ToString("F0");
                lblAvgY1.Text = "Avg_Y1 : " + sc.Avg_Y1.ToString("F0");
                lblAvgY2.Text = "Avg_Y2 : " + sc.Avg_Y2.ToString("F0");
                lblXAngle.Text = "X_Angle : " + sc.X_Angle.ToString("F5");
                lblYAngle.Text = "Y_Angle : " + sc.Y_Angle.ToString("F5");
                lblOffset.Text = "Offset : " + sc.Offset.ToString("F0");
                lblSensitivity.Text = "Sensitivity : " + sc.Sensitivity.ToString("F0");
            }
        }
        #endregion

        #region Public

        /// <summary>
        /// Checks that the LED time fits in one sample period at the chosen rate and may write it
        /// to OP_TIME3. It returns false without writing when it does not fit. It writes only when
        /// "current index above requested index" equals trigger. The other OP_TIME fields are read
        /// only for the log line.
        /// </summary>
        protected bool SetOpTime3(int sampleval, int currentSampleVal, int LEDPeriod, int LEDNumber, bool trigger)
        {
            // This is true when the requested index is lower than the current one, which means a
            // slower rate. For example, current 9 (100 Hz) and requested 5 (5 Hz) give true.
            bool isNeedToUpdate = currentSampleVal > sampleval;
            // These four fields and LED_OFFSET are read through m_rc on every call. Only
            // LED_OFFSET affects the result, and the rest go to the log.
            int RREF_TIME = m_rc.I2CGetRegisterFieldValue("OP_TIME1", "R_REF_TIME", false);
            int ROS32M_TIME = m_rc.I2CGetRegisterFieldValue("OP_TIME1", "R_OS32M_TIME", false);
            int RDIGITAL_TIME = m_rc.I2CGetRegisterFieldValue("OP_TIME1", "R_DIGITAL_TIME", false);
            int RAFE_TIME = m_rc.I2CGetRegisterFieldValue("OP_TIME2", "R_AFE_TIME", false);
            int LED_OFFSET = m_rc.I2CGetRegisterFieldValue("LED_OFFSET", "R_LED_OFFSET", false);
            
            // Integer arithmetic truncates before the +1 below. Example: LEDPeriod 19, LEDNumber
            // 3, LED_OFFSET 25 gives (57 + 25) * 32 / 1000 = 2624 / 1000 = 2, then 3 after the
            // increment.
            int RLEDS_TIME = (LEDPeriod * LEDNumber + LED_OFFSET) * 32 / 1000;
            // (32000/Fs - 11) <-> (RREF_TIME + ROS32M_TIME + RDIGITAL_TIME + RLEDS_TIME + RAFE_TIME + DSAMPLE_TIME)
            double actualsamplert = sampleRate[sampleval];
            // Worked example: sample-rate index 9 is 100.0 Hz, giving 32000 / 100 - 11 = 309. At
            // index 13 (1400 Hz) it is (int)(22.857 - 11) = 11, so the LED time must be at most
            // 11. sampleval must be 0 to 13, or the sampleRate lookup throws.
            int DSAMPLE_TIME = (int)(32000 / actualsamplert - 11);
            RLEDS_TIME += 1;
            // At index 13, for example, an LED time of 12 is larger than 11, so that rate is
            // refused and nothing is written.
            if (RLEDS_TIME > DSAMPLE_TIME)
            {
                return false;
            }

            // With trigger true, the write happens only when moving to a slower rate. With trigger
            // false, it happens only when the rate stays the same or gets faster.
            if (isNeedToUpdate == trigger)
            {
                // OP_TIME3 receives RLEDS_TIME as the whole register value, not as a single field.
                m_rc.I2CSetRegisterValue("OP_TIME3", RLEDS_TIME);
                Console.WriteLine("Before samplert = {0} \t RefTime = {1} \t OS32MTime = {2} \t DigitalTime = {3} \t AFETime = {4} \t DSampleTime = {5} {6}",
                    actualsamplert, RREF_TIME, ROS32M_TIME, RDIGITAL_TIME, RAFE_TIME, DSAMPLE_TIME, RLEDS_TIME);
            }
            // true means the timing fits, whether or not a write happened.
            return true;
        }
        #endregion

        #region Private

        /// <summary>
        /// Each remote command is pointed at the matching click handler. Each handler re-enters
        /// itself through its own delegate, so remote and local clicks run the same code on the UI
        /// thread.
        /// </summary>
        protected void AssignDelegatesUDP()
        {
            #region Assign Delegates
            m_udp.PlayDelValue = toolStripPlay_Click;
            m_udp.StopDelValue = toolStripStop_Click;
            m_udp.OffsetDelValue = toolStripChannelConfig_Click;
            m_udp.ClockDelValue = toolStripCal32KHzClock_Click;
            m_udp.LEDDelValue = toolStripLedCalibration_Click;
            #endregion
        }

        /// <summary>
        /// Reads one tab-separated line per call and packs each value as a 16-bit big-endian pair:
        /// 1000 (0x03E8) becomes data[0] = 0x03, data[1] = 0xE8. Bits above 16 are dropped. data
        /// must hold 8, 16 or 24 bytes for lines of 4, 9 or 13 fields.
        /// </summary>
        private void SimulateFromFile(ref byte[] data)
        {
            if (ssTemplateView.InvokeRequired)
            {
                // The bytes are written into the caller's array and the reference is never
                // reassigned, so the writes still reach the caller when the call is marshalled
                // through Invoke.
                SimulateFromFileCallback d = SimulateFromFile;
                Invoke(d, new object[] { data });
            }
            else
            {
                // With no open file the call returns and data keeps its previous contents.
                if (rawdataFile == null)
                {
                    return;
                }

                string line;
                if ((line = rawdataFile.ReadLine()) != null)
                {
                    try
                    {
                        // Fields are split on tabs only. The last field of a 9- or 13-field line
                        // is never parsed.
                        string[] tempSplit = line.Split('\t');
                        int tempField1, tempField2, tempField3, tempField4;
                        int tempField5, tempField6, tempField7, tempField8;
                        int tempField9, tempField10, tempField11, tempField12;
                        if (tempSplit.Count() >= 4)
                        {

                            tempField1 = Convert.ToInt32(tempSplit[0]);
                            tempField2 = Convert.ToInt32(tempSplit[1]);
                            tempField3 = Convert.ToInt32(tempSplit[2]);
                            tempField4 = Convert.ToInt32(tempSplit[3]);
                            data[1] = (byte)(tempField1);
                            data[0] = (byte)(tempField1 >> 8);
                            data[3] = (byte)(tempField2);
                            data[2] = (byte)(tempField2 >> 8);
                            data[5] = (byte)(tempField3);
                            data[4] = (byte)(tempField3 >> 8);
                            data[7] = (byte)(tempField4);
                            data[6] = (byte)(tempField4 >> 8);
                            // Exactly 9 fields fill eight values and exactly 13 fill twelve. Any
                            // other count of 4 or more fills only the first four.
                            if (tempSplit.Count() == 9)
                            {
                                tempField5 = Convert.ToInt32(tempSplit[4]);
                                tempField6 = Convert.ToInt32(tempSplit[5]);
                                tempField7 = Convert.ToInt32(tempSplit[6]);
                                tempField8 = Convert.ToInt32(tempSplit[7]);
                                data[9] = (byte)(tempField5);
                                data[8] = (byte)(tempField5 >> 8);
                                data[11] = (byte)(tempField6);
                                data[10] = (byte)(tempField6 >> 8);
                                data[13] = (byte)(tempField7);
                                data[12] = (byte)(tempField7 >> 8);
                                data[15] = (byte)(tempField8);
                                data[14] = (byte)(tempField8 >> 8);
                            }
                            else if (tempSplit.Count() == 13)
                            {
                                tempField5 = Convert.ToInt32(tempSplit[4]);
                                tempField6 = Convert.ToInt32(tempSplit[5]);
                                tempField7 = Convert.ToInt32(tempSplit[6]);
                                tempField8 = Convert.ToInt32(tempSplit[7]);
                                tempField9 = Convert.ToInt32(tempSplit[8]);
                                tempField10 = Convert.ToInt32(tempSplit[9]);
                                tempField11 = Convert.ToInt32(tempSplit[10]);
                                tempField12 = Convert.ToInt32(tempSplit[11]);
                                data[9] = (byte)(tempField5);
                                data[8] = (byte)(tempField5 >> 8);
                                data[11] = (byte)(tempField6);
                                data[10] = (byte)(tempField6 >> 8);
                                data[13] = (byte)(tempField7);
                                data[12] = (byte)(tempField7 >> 8);
                                data[15] = (byte)(tempField8);
                                data[14] = (byte)(tempField8 >> 8);
                                data[17] = (byte)(tempField9);
                                data[16] = (byte)(tempField9 >> 8);
                                data[19] = (byte)(tempField10);
                                data[18] = (byte)(tempField10 >> 8);
                                data[21] = (byte)(tempField11);
                                data[20] = (byte)(tempField11 >> 8);
                                data[23] = (byte)(tempField12);
                                data[22] = (byte)(tempField12 >> 8);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A parse failure leaves data partly updated, because the values before
                        // the bad field have already been written.
                        ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
                    }
                    // The line counts as done even when it had fewer than 4 fields or failed to
                    // parse.
                    linesDone++;
                }
                else
                {
                    // At end of file, playback stops and the reader is closed.
                    linesDone = 0;
                    // linesDone goes back to 0 for the next file, and the stop runs before the
                    // end-of-file message is shown.
                    ssTemplateViewText.Text = "Simulation from file ended";
                    InvokeStop();
                    MessageBox.Show("Simulation of raw data from file has been completed");
                    rawdataFile.Close();
                }
            }
        }
        private void cbAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Appends to the last chosen statistics file and asks for a name only when none is set
        /// yet. The displayed label text is written, not freshly computed values.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(StatisticsSaveFileName))
            {
                SaveFileDialog dlg = new SaveFileDialog
                {
                    Filter = @"Text files (*.txt)|*.txt|All files (*.*)|*.*",
                    FilterIndex = 1,
                    RestoreDirectory = true,
                    OverwritePrompt = true,
                    DefaultExt = "txt",
                    InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath)
                };
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    StatisticsSaveFileName = dlg.FileName;
                }
                // Cancelling the dialog leaves the name empty, and nothing is written.
                if (string.IsNullOrEmpty(StatisticsSaveFileName))
                {
                    return;
                }
            }

            // File.AppendText creates the file if it does not exist, so an Export to a new name
            // also works.
            using (StreamWriter w2 = File.AppendText(StatisticsSaveFileName))
            {
                if (w2 == null)
                {
                    Console.WriteLine(@"Cannot open file");
                    return;
                }
                w2.WriteLine("*****************************************");
                // The timestamp is written as day/month/year with a 12-hour clock and an AM or PM
                // marker.
                w2.WriteLine(DateTime.Now.ToString("dd/MM/yyyy h:mm:ss tt"));
                w2.WriteLine("*****************************************");
                w2.WriteLine(lbSD_X1.Text);
                w2.WriteLine(lbSD_X2.Text);
                w2.WriteLine(lbSD_Y1.Text);
                w2.WriteLine(lbSD_Y2.Text);
                w2.WriteLine(lbSD_I.Text);
                w2.WriteLine(lbSD_DI.Text);
                w2.WriteLine(lblAvgX1.Text);
                w2.WriteLine(lblAvgX2.Text);
                w2.WriteLine(lblAvgY1.Text);
                w2.WriteLine(lblAvgY2.Text);
                w2.WriteLine(lblXAngle.Text);
                w2.WriteLine(lblYAngle.Text);
                w2.WriteLine(lblSensitivity.Text);
                w2.WriteLine(lblOffset.Text);
                w2.WriteLine(lblSNR.Text);
                w2.WriteLine("");
            }
        }

        /// <summary>
        /// This always asks for a file, remembers the name for Export, and writes the same block of
        /// label text.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog
            {
                Filter = @"Text files (*.txt)|*.txt|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true,
                OverwritePrompt = true,
                DefaultExt = "txt",
                InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath)
            };
            // A cancelled dialog keeps the previously remembered file name.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                StatisticsSaveFileName = dlg.FileName;
                // Overwrites the chosen file. Later Export clicks append to it.
                using (StreamWriter w2 = new StreamWriter(StatisticsSaveFileName))
                {
                    if (w2 == null)
                    {
                        Console.WriteLine(@"Cannot open file");
                        return;
                    }
                    w2.WriteLine("*****************************************");
                    w2.WriteLine(DateTime.Now.ToString("dd/MM/yyyy h:mm:ss tt"));
                    w2.WriteLine("*****************************************");
                    w2.WriteLine(lbSD_X1.Text);
                    w2.WriteLine(lbSD_X2.Text);
                    w2.WriteLine(lbSD_Y1.Text);
                    w2.WriteLine(lbSD_Y2.Text);
                    w2.WriteLine(lbSD_I.Text);
                    w2.WriteLine(lbSD_DI.Text);
                    w2.WriteLine(lblAvgX1.Text);
                    w2.WriteLine(lblAvgX2.Text);
                    w2.WriteLine(lblAvgY1.Text);
                    w2.WriteLine(lblAvgY2.Text);
                    w2.WriteLine(lblXAngle.Text);
                    w2.WriteLine(lblYAngle.Text);
                    w2.WriteLine(lblSensitivity.Text);
                    w2.WriteLine(lblOffset.Text);
                    w2.WriteLine(lblSNR.Text);
                    w2.WriteLine("");
                }
            }
        }

        /// <summary>
        /// The width is limited to 5 to 10000 in steps of 10. The options window's control is
        /// updated as well so both show the same value.
        /// </summary>
        private void numSamplesCount_ValueChanged(object sender, EventArgs e)
        {
            m_opt.sdSnrSamplesCount = (int)numSamplesCount.Value;
            m_opt.nudSamplesCount.Value = (int)numSamplesCount.Value;
        }

        #endregion

        private void toolStripLedCalibration_Click(object sender, EventArgs e)
        {
            // Off the UI thread, the click is re-invoked through m_udp.LEDDelValue.
            if (ssTemplateView.InvokeRequired)
            {
                Invoke(m_udp.LEDDelValue, new[] { sender, e });
            }
            else
            {
                // Success is recognised by a case-sensitive substring of the returned text. The
                // LED drive fields are refreshed whether or not calibration succeeded.
                if (toolStripLedCalibration.Enabled)
                {  
                    Cursor.Current = Cursors.WaitCursor;
                    //UART_LedCalibration
                    string status = uarttransferclass.LedCalibration();
                    if(status.Contains("Led Calibration SuccessFul"))
                        m_udp.ledcalibStatus = UDPTransferClass.LedCalibStatus.Success; 
                    else
                    {
                        m_udp.resultStatus = UDPTransferClass.StatusByte.FAIL_LED_CALIB;
                        m_udp.ledcalibStatus = UDPTransferClass.LedCalibStatus.Failure;
                    }
                    Cursor.Current = Cursors.Default;
                    // The bridge's own status text is shown to the user unchanged.
                    MessageBox.Show(status);

                    UpdateLedCalResField();
                }
            }
        }
        /// <summary>
        /// Each LED drive register is read and written back, and the subclass is told which
        /// register changed.
        /// </summary>
        public void UpdateLedCalResField()
        {
            int reg_value;
            reg_value = (ushort)m_rc.I2CGetRegisterValue("LED1_DRV", false);
            m_rc.I2CSetRegisterValue("LED1_DRV", reg_value);
            ledcurrentUpdate("LED1_DRV");

            reg_value = (ushort)m_rc.I2CGetRegisterValue("LED2_DRV", false);
            m_rc.I2CSetRegisterValue("LED2_DRV", reg_value);
            ledcurrentUpdate("LED2_DRV");

            reg_value = (ushort)m_rc.I2CGetRegisterValue("LED3_DRV", false);
            m_rc.I2CSetRegisterValue("LED3_DRV", reg_value);
            ledcurrentUpdate("LED3_DRV");
        }

        #region Delegate Register
        /// <summary>
        /// The worker handles data in PLAY, reads and drops samples in PAUSE, and does nothing in
        /// STOP.
        /// </summary>
        public enum STATE
        {
            /// <summary>
            /// The order sets the enum's underlying values: STOP is 0, PAUSE is 1 and PLAY is 2.
            /// </summary>
            STOP,
            PAUSE,
            PLAY
        }
        /// <summary>
        /// These callback delegates let each label updater re-invoke itself through Control.Invoke
        /// with a matching signature.
        /// </summary>
        private delegate void SetDataRateCallback(double value, bool fastRate);

        private delegate void SetSNRToolsCallback(StatsClass sc);

        private delegate void ASICCurrenDspLabelCallback(string value);
        private delegate void LEDCurrenDspLabelCallback(string value);


        /// <summary>
        /// The ref parameter matches SimulateFromFile's signature. Invoke passes the array inside
        /// an object array.
        /// </summary>
        private delegate void SimulateFromFileCallback(ref byte[] data); //Used to simulate packets from file
        #endregion
    }
}
