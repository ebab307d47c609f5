/*
 * Hosts a graph view with a time-domain tab and a spectrum tab, both drawn with ZedGraph. It is
 * exposed to the host through IViewsInterface and through a MEF export of one static instance. The
 * constructor reads FFT and plotting sizes from the application configuration and fills lookup
 * lists. CreateView requires a register class, starts power calculation, routes UDP streaming and
 * tab-select callbacks to this view, shows the form, starts the worker thread, styles both panes
 * and applies defaults last. DestroyView reverses this by shutting the device down, stopping the
 * worker, hiding the form and stopping both UDP transfers.
 */
using Analog.ADUX1020Driver;
using Analog.CfgSupport;
using Analog.Generic;
using Analog.NetworkDataTransfer;
using Analog.NetworkTransferClass;
using Analog.Register;
using DotNETRoutines;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;

namespace Analog.Views
{
    /// <summary>
    /// MEF plug in for gesture
    /// </summary>
    public partial class GestureXYIViewClass : TemplateViewClass, IViewsInterface
    {
        // view name for drop down window, and option list
        string m_viewName = "Graph View";
        /// <summary>
        /// Both driver fields refer to each driver class's shared Instance.
        /// </summary>
        private readonly ADUX1020DriverClass DriverClass = ADUX1020DriverClass.Instance;
        public readonly ADUX1022DriverClass DriverClass_22 = ADUX1022DriverClass.Instance;

        /// <summary>
        /// abstract view variables
        /// </summary>
        const bool m_exclusive = false;

        /// <summary>
        /// m_udp receives the stream and tab-select callbacks set in CreateView and has its
        /// transfers stopped in DestroyView; both UART fields refer to the same
        /// UARTTransferClass.Instance.
        /// </summary>
        private readonly UDPTransferClass m_udp = UDPTransferClass.Instance;
        private readonly UARTTransferClass m_uartclass = UARTTransferClass.Instance;
        private UARTTransferClass uarttransferclass = UARTTransferClass.Instance;

        /// <summary>
        /// Global options; CreateView copies its sdSnrSamplesCount into numSamplesCount before
        /// anything else.
        /// </summary>
        private Analog.Generic.OptionsWindowClass m_opt = OptionsWindowClass.Instance;

        const double m_xyRangeDefault = 0.2;
        /// <summary>
        /// Also the time-graph count that Defaultsettings restores, replacing the TIMEGRAPH_COUNT
        /// value read in the constructor.
        /// </summary>
        const int m_FrameUpdateRate = 100;
        const double offset = 1.5;
        private int modeAB;

        private TabControl tabXYIGraphControl;
        private LineItem x1Line;
        private LineItem x2Line;
        private LineItem y1Line;
        private LineItem y2Line;
        private LineItem x3Line;
        private LineItem x4Line;
        private LineItem y3Line;
        private LineItem y4Line;
        private LineItem x5Line;
        private LineItem x6Line;
        private LineItem y5Line;
        private LineItem y6Line;
        private LineItem SumLine_A;
        private LineItem SumLine_B;
        private LineItem FFT_Line;
        private ClosingView m_closingDelegate;
        private ViewsMEFHandler m_viewHandler;
        private bool m_finalDestroy;
        private int timeX1X2Y1Y2;
        private string SelectedFFTScaleType;
        public APPLY_BUTTON m_applybutton;
        /// <summary>
        /// volatile so a write on one thread is seen by reads on another without taking a lock.
        /// </summary>
        public volatile bool SlotgbUpdated;
        private GraphPane DataXYPane;
        private GraphPane FFT_Pane;
        private IContainer components;
        private ToolTip toolTip1;
        private int bufferCapacity;
        private TabPage tabTimeView;
        private TabPage tabFrequencyView;
        private ZedGraphControl zedgraphDataXY_timeGraph;
        private ZedGraphControl zedgraphDataXY_freqGraph;
        private System.Windows.Forms.Label lbl_modeselect;
        public ComboBox cmb_modeselect;
        private CheckBox cbX1X2Y1Y2;
        private CheckBox UDPTransferEnabled;
        private GroupBox gb_SlotA;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private GroupBox gb_SlotB;
        private CheckBox checkBox7;
        private CheckBox checkBox8;
        private CheckBox checkBox6;
        private CheckBox checkBox5;
        private CheckBox cbPlayFile;
        private CheckBox cbSaveRawData;
        private CheckBox checkOffset;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private CheckBox X1X2Y1Y2AutoScaleEnable;
        private ComboBox cmb_ChannelSelect;
        private int SAVE_SAMPLECOUNT;
        private double[] FFTOutData;
        public double SAMPLING_FREQUENCY;
        private double[] wnd_data;
        /// <summary>
        /// FFT length parsed from the NPOINT_FFT app setting; num_FFTSamples shows it until
        /// Defaultsettings sets that control to 500.
        /// </summary>
        private int SAMPLECOUNT;
        /// <summary>
        /// Parsed from the RATE_FFT app setting in the constructor.
        /// </summary>
        private int RATE_FFT;
        private ComboBox cmb_ScaleType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private NumericUpDown num_timegraphCount;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private NumericUpDown num_FFTSamples;
        private CheckBox cb_SlotASum;
        private CheckBox cb_SlotBSum;
        public GroupBox groupBox2;
        private System.Windows.Forms.Label lbl_AvgX1_B;
        private System.Windows.Forms.Label lbl_AvgX2_B;
        private System.Windows.Forms.Label lbl_AvgY1_B;
        private System.Windows.Forms.Label lbl_AvgY2_B;
        public GroupBox groupBox1;
        private System.Windows.Forms.Label lbl_AvgX1_A;
        private System.Windows.Forms.Label lbl_SDX1_A;
        private System.Windows.Forms.Label lbl_SDX2_A;
        private System.Windows.Forms.Label lbl_SDY1_A;
        private System.Windows.Forms.Label lbl_AvgX2_A;
        private System.Windows.Forms.Label lbl_SDY2_A;
        private System.Windows.Forms.Label lbl_AvgY1_A;
        private System.Windows.Forms.Label lbl_AvgY2_A;
        private System.Windows.Forms.Label lbl_SDX1_B;
        private System.Windows.Forms.Label lbl_SDX2_B;
        private System.Windows.Forms.Label lbl_SDY1_B;
        private System.Windows.Forms.Label lbl_SDY2_B;
        private CheckBox cb_AvgB2;
        private CheckBox cb_SDB1;
        private CheckBox cb_SDB2;
        private CheckBox cb_AvgB3;
        private CheckBox cb_AvgB4;
        private CheckBox cb_SDB3;
        private CheckBox cb_SDB4;
        private CheckBox cb_AvgB1;
        private CheckBox cb_AvgA2;
        private CheckBox cb_SDA1;
        private CheckBox cb_SDA2;
        private CheckBox cb_AvgA3;
        private CheckBox cb_AvgA4;
        private CheckBox cb_SDA3;
        private CheckBox cb_SDA4;
        private CheckBox cb_AvgA1;
        private CheckBox cb_AvgSumB;
        private CheckBox cb_SDsum_B;
        private System.Windows.Forms.Label lbl_AvgSum_B;
        private System.Windows.Forms.Label lbl_SD_SumB;
        private CheckBox cb_AvgSumA;
        private CheckBox cb_SDsum_A;
        private System.Windows.Forms.Label lbl_AvgSum_A;
        private System.Windows.Forms.Label lbl_SD_SumA;
        private FileSystemWatcher fileSystemWatcher1;
        private double[] positiveFreq;
        private NumericUpDown NUDMaxVal;
        private NumericUpDown NUDMinVal;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox3;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel3;

        /// <summary>
        /// Set true only near the end of CreateView, just before Thread_Start; a null register
        /// class leaves it false.
        /// </summary>
        private bool m_GraphViewCreated;
        private int m_XYRefreshCnt;
        private int m_X1X2Y1Y2RefreshCnt;
        private int X1X2Y1Y2RollingBufferSize;
        private bool plotXY;

        private IPointListEdit pFFTList;
        private ulong SUM;
        private ulong SUM_SlotA;
        private ulong SUM_SlotB;
        private TextObj text;
        private double Effective_SF;
        public bool SlotA_SD_Mean_Updated;
        public bool SlotB_SD_Mean_Updated;
        private int invalidlines;
        protected Thread m_workerThread;
        private ThreadStart m_threadDelegate;
        private int SWDecimationVal = 1;

        /// <summary>
        /// Both count lists hold the same ten sizes, from 25 up to 100000.
        /// </summary>
        int[] Graphxy_CountList = { 25, 50, 100, 200, 300, 400, 500, 1000, 10000, 100000 };
        int[] GraphIt_CountList = { 25, 50, 100, 200, 300, 400, 500, 1000, 10000, 100000 };
        /// <summary>
        /// Foreground and background color name lists, nine entries each.
        /// </summary>
        string[] Graph_ColorList = { "Black", "Blue", "Green", "Magenta", "Pink", "Orange", "Red", "Tomato", "Violet" };
        string[] Graph_BgColorList = { "Aqua", "LightGray", "LightCoral", "LightSeaGreen", "LightSkyBlue", "LightSlateGray", "LightSteelBlue", "LightYellow", "Olive" };
        /// <summary>
        /// Paired by index, e.g. entry 1 is "X Ratio" in GraphNames and "X Value" in YAxisNames.
        /// </summary>
        string[] GraphNames = { "Intensity", "X Ratio", "Y Ratio", "dI/dt" };
        string[] YAxisNames = { "I Value", "X Value", "Y Value", "dI Value" };
        string[] GraphModes = { "Basic", "Advanced" };

        #region Tindeboard Integration
        /// <summary>
        /// Filled once by the constructor loop: minLengthValues and both 256 lists hold 0 to 255,
        /// both 64 lists hold 0 to 63, and cb16Values1 holds 0 to 8.
        /// </summary>
        List<int> minLengthValues = new List<int>();
        List<int> cb16Values1 = new List<int>();
        List<int> cb64Values1 = new List<int>();
        List<int> cb64Values2 = new List<int>();
        List<int> cb256Values1 = new List<int>();
        List<int> cb256Values2 = new List<int>();
        Queue<int> dIBuffer = new Queue<int>();
        List<long> listX1 = new List<long>();
        List<long> listX2 = new List<long>();
        List<long> listY1 = new List<long>();
        List<long> listY2 = new List<long>();


        public int ledcurrValIndex_1 = 0;
        public int ledcurrValIndex_2 = 0;
        public int ledcurrValIndex_3 = 0;
        /// <summary>
        /// Default of 10, replaced in the constructor by the SAMPLE_AVERAGE app setting.
        /// </summary>
        int SAMPLE_AVERAGE = 10;

        DotNETRoutines.Constants.WindowConstants WndType = DotNETRoutines.Constants.WindowConstants.Rectangular;

        private readonly DevCfgClass m_cfgsupport = DevCfgClass.Instance;
        BindingSource BSSLOTLIST = new BindingSource();

        /// <summary>
        /// Channel label sets per slot; each AB variant lists the slot A entries followed by the
        /// slot B entries, and DIBSLOTAB keeps each slot's sample and background labels together.
        /// </summary>
        string[] SLOTA = { "SLOTA - CH 1", "SLOTA - CH 2", "SLOTA - CH 3", "SLOTA - CH 4"};
        string[] SLOTB = { "SLOTB - CH 1", "SLOTB - CH 2", "SLOTB - CH 3", "SLOTB - CH 4"};
        string[] SLOTAB = { "SLOTA - CH 1", "SLOTA - CH 2", "SLOTA - CH 3", "SLOTA - CH 4", "SLOTB - CH 1", "SLOTB - CH 2", "SLOTB - CH 3", "SLOTB - CH 4"};
        string[] SUMSLOTA = { "SLOTA - SUM" };
        string[] SUMSLOTB = { "SLOTB - SUM" };
        string[] SUMSLOTAB = { "SLOTA - SUM", "SLOTB - SUM" };
        string[] DISLOTA = { "SLOTA - SAMPLE" };
        string[] DISLOTB = { "SLOTB - SAMPLE" };
        string[] DISLOTAB = { "SLOTA - SAMPLE", "SLOTB - SAMPLE" };
        string[] DIBSLOTA = { "SLOTA - SAMPLE", "SLOTA - BACKGROUND" };
        string[] DIBSLOTB = { "SLOTB - SAMPLE", "SLOTB - BACKGROUND" };
        string[] DIBSLOTAB = { "SLOTA - SAMPLE", "SLOTA - BACKGROUND", "SLOTB - SAMPLE", "SLOTB - BACKGROUND" };

        List<double> FFT_List = new List<double>();
        object m_lock = new object();
        string strRATE_FFT = "";
        string strSampleAverage = "";
        string strSAMPLECOUNT = "";
        string strTIMEGRAPH_COUNT = "";
        private int slotmode_selectedindex;
        private string lastSlotMode = "Slot A 16-Bits";
        bool savedata_initial = true;
        private Stopwatch m_sw = new Stopwatch();

        private bool collectRawData;
        private string currentRawfilePath;
        PointPairList LineMaxList = new PointPairList();
        LineItem LineMax = new LineItem("LineMax");
        /// <summary>
        /// Three fixed 1000-element buffers, allocated once with the instance.
        /// </summary>
        double[] FFT_3hz = new double[1000];
        double[] FFT_10hz = new double[1000];
        double[] FFT_20hz = new double[1000];
        int cnt = 1;


        #endregion

        /// <summary>
        /// Reads four integer settings from the application configuration and fills the lookup
        /// lists. A missing key yields a null string, which Convert.ToInt32 turns into 0. A
        /// non-numeric value throws FormatException, and a value outside a NumericUpDown's Minimum
        /// to Maximum range throws ArgumentOutOfRangeException, so a bad setting stops
        /// construction.
        /// </summary>
        public GestureXYIViewClass()
        {
            // Controls must exist before the settings below are written into num_FFTSamples and
            // num_timegraphCount.
            InitializeComponent();

            // Turns on the base view's calibration support.
            this.m_AllowCalibration = true;

            strSAMPLECOUNT = System.Configuration.ConfigurationManager.AppSettings["NPOINT_FFT"];
            SAMPLECOUNT = Convert.ToInt32(strSAMPLECOUNT);
            num_FFTSamples.Value = SAMPLECOUNT;

            strRATE_FFT = System.Configuration.ConfigurationManager.AppSettings["RATE_FFT"];
            RATE_FFT = Convert.ToInt32(strRATE_FFT);

            strSampleAverage = System.Configuration.ConfigurationManager.AppSettings["SAMPLE_AVERAGE"];
            SAMPLE_AVERAGE = Convert.ToInt32(strSampleAverage);

            strTIMEGRAPH_COUNT = System.Configuration.ConfigurationManager.AppSettings["TIMEGRAPH_COUNT"];
            num_timegraphCount.Value = Convert.ToInt32(strTIMEGRAPH_COUNT);

            // One pass over 0 to 255 in which each list takes i while i is below its own limit;
            // e.g. at i = 100 only minLengthValues and the two 256 lists grow.
            for (int i = 0; i < 256; i++)
            {
                if (i < 256)
                {
                    minLengthValues.Add(i);
                }
                if (i < 9)
                {
                    cb16Values1.Add(i);
                }
                if (i < 256)
                {
                    cb256Values1.Add(i);
                }
                if (i < 256)
                {
                    cb256Values2.Add(i);
                }
                if (i < 64)
                {
                    cb64Values1.Add(i);

                }
                if (i < 64)
                {
                    cb64Values2.Add(i);
                }
            }
        }

        /// <summary>
        /// returns view type enumeration
        /// </summary>
        public ViewType GetViewType
        {
            get
            {
                return ViewType.GRAPH_VIEW;
            }
        }

        /// <summary>
        /// Used to get delegate for for closing of view
        /// </summary>
        public ClosingView ClosingDelegate
        {
            get
            {
                return m_closingDelegate;
            }
            set
            {
                m_closingDelegate = value;
            }
        }

        /// <summary>
        /// used to get a delegate for the views MEF function access
        /// </summary>
        public ViewsMEFHandler ViewHandler
        {
            get
            {
                return m_viewHandler;
            }
            set
            {
                m_viewHandler = value;
            }
        }

        /// <summary>
        /// Static access to the single view object, the same one the MEF export below returns.
        /// </summary>
        public static GestureXYIViewClass Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// MEF export of the single instance, so the view the handler opens is the one Instance
        /// gives.
        /// </summary>
        [Export(typeof(IViewsInterface))]
        private static IViewsInterface ExportedView
        {
            get { return m_instance; }
        }

        /// <summary>
        /// returns the name of the view
        /// </summary>
        public string GetName
        {
            get
            {
                return m_viewName;
            }
        }

        /// <summary>
        /// Creates View Control
        /// </summary>
        /// 
        public bool CreateView(Form owner, RegisterClass rc, int x, int y)
        {
            // Runs before the null check, so the count is copied even when creation fails.
            this.numSamplesCount.Value = m_opt.sdSnrSamplesCount;

            // A null register class makes creation fail, leaves the view marked as not created,
            // and skips everything below, including thread start.
            if (rc == null)
            {
                m_GraphViewCreated = false;
                return false;
            }
            if (owner != null)
            {
                this.Owner = owner;
            }

            m_rc = rc;
            // A view reopened after a final destroy (CleanUp) is hidden again, not disposed, when
            // the user closes it.
            m_finalDestroy = false;

            // If the stats panel was showing, the form shrinks by the panel's width and the flag
            // is cleared, so each creation starts with the panel hidden.
            if (m_showstats)
            {
                this.Width -= panelDataRate.Width;
                m_showstats = !m_showstats;
            }

            // Empties both graphs so curves from a previous session are not drawn again.
            zedgraphDataXY_timeGraph.GraphPane.CurveList.Clear();
            zedgraphDataXY_freqGraph.GraphPane.CurveList.Clear();

            RefreshViewControl();

            // Starts power calculation in the SDK2_READY_PSM operating mode.
            PowerCalculationThreadStart(ADUX1020DriverClass.AppOpModes.SDK2_READY_PSM);

            // Base UDP delegates are assigned first; the two lines below then route raw-data
            // streaming to StreamRawDataUDP and remote tab changes to tabselect.
            base.AssignDelegatesUDP();
            m_udp.StreamDelValue = StreamRawDataUDP;
            m_udp.TabSelectDelValue = tabselect;

            // Manual min/max limits are editable only while autoscale is off.
            if (X1X2Y1Y2AutoScaleEnable.Checked)
            {
                NUDMinVal.Enabled = false;
                NUDMaxVal.Enabled = false;
            }
            else
            {
                NUDMinVal.Enabled = true;
                NUDMaxVal.Enabled =true;
            }

            // The form is shown before the calibration tip, the FFT sample selection and the scale
            // type are set up.
            this.Show();

            ShowCalibrationTip();
            ChangeFFTCmbSampleSelect(0);
            cmb_ScaleType.SelectedIndex = 1;

            // Clears the running SD and mean state of both slots so the statistics restart with
            // this session.
            Reset_SD_Mean_A();
            Reset_SD_Mean_B();
        
            // Marked created before Thread_Start, so the flag is already true when the worker
            // begins.
            m_GraphViewCreated = true;
            
            Thread_Start();

            toolStripProgressBar1.Visible = false;

            // Matches the initial value of m_CurrentTabName, so the UDP side treats the time tab
            // as current.
            m_udp.CurrentTabNameXYI = "Time View";
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Visible = false;
            // Cleared again after the thread starts; the time pane is then styled with sample
            // index on x and LSBs on y.
            zedgraphDataXY_timeGraph.GraphPane.CurveList.Clear();
            DataXYPane = this.zedgraphDataXY_timeGraph.GraphPane;
            DataXYPane.Title.Text = "Raw Data Channels";
            DataXYPane.XAxis.Type = AxisType.Linear;
            DataXYPane.XAxis.Title.Text = "Sample (Index)";
            DataXYPane.XAxis.Title.FontSpec.Size = 13;
            DataXYPane.YAxis.Title.FontSpec.Size = 13;
            DataXYPane.XAxis.Title.FontSpec.FontColor = Color.CadetBlue;
            DataXYPane.YAxis.Title.FontSpec.FontColor = Color.CadetBlue;
            DataXYPane.Title.FontSpec.FontColor = Color.SteelBlue;
            DataXYPane.XAxis.Scale.FontSpec.Size = 13;
            DataXYPane.YAxis.Scale.FontSpec.Size = 13;
            DataXYPane.XAxis.Scale.FontSpec.FontColor = Color.DarkMagenta;
            DataXYPane.YAxis.Scale.FontSpec.FontColor = Color.DarkViolet;
            // With font scaling off, the sizes set here stay fixed when the pane is resized.
            DataXYPane.IsFontsScaled = false;
            DataXYPane.YAxis.Title.Text = "LSBs";

            FFT_Pane = this.zedgraphDataXY_freqGraph.GraphPane;
            FFT_Pane.Title.Text = "Spectrum";
            FFT_Pane.Title.FontSpec.FontColor = Color.SteelBlue;
            FFT_Pane.Title.FontSpec.Size = 18f;
            FFT_Pane.XAxis.Title.Text = "Frequency (Hz)";
            // Hides the axis magnitude multiplier in the x axis title.
            FFT_Pane.XAxis.Title.IsOmitMag = true;
            FFT_Pane.XAxis.Title.FontSpec.Size = 13;
            FFT_Pane.YAxis.Title.FontSpec.Size = 13;
            FFT_Pane.XAxis.Title.FontSpec.FontColor = Color.CadetBlue;
            FFT_Pane.YAxis.Title.FontSpec.FontColor = Color.CadetBlue;
            FFT_Pane.XAxis.Scale.FontSpec.Size = 13;
            FFT_Pane.YAxis.Scale.FontSpec.Size = 13;
            FFT_Pane.IsFontsScaled = false;
            FFT_Pane.XAxis.Scale.FontSpec.FontColor = Color.DarkMagenta;
            FFT_Pane.YAxis.Scale.FontSpec.FontColor = Color.DarkViolet;
            FFT_Pane.YAxis.Title.Text = "Amplitude";

            // Runs last, so its values win. Time graph count 100 and FFT samples 500 replace the
            // config-derived values from the constructor. Autoscale is checked again after the
            // min/max boxes were already enabled or disabled above.
            Defaultsettings();

            return true;
        }

        /// <summary>
        /// Resets controls to fixed defaults: UDP transfer and raw-data saving off, SD and average
        /// display on for all four channels of both slots, and sum statistics off. Setting Checked
        /// or SelectedIndex to a new value raises that control's change event, so any handlers
        /// attached to these controls run here.
        /// </summary>
        public void Defaultsettings() 
        {
            UDPTransferEnabled.Checked = false;
            cbSaveRawData.Checked = false;

            cb_SDB1.Checked = true; cb_SDB2.Checked = true; cb_SDB3.Checked = true; cb_SDB4.Checked = true; ; cb_SDsum_B.Checked = false;
            cb_AvgB1.Checked = true; cb_AvgB2.Checked = true; cb_AvgB3.Checked = true; cb_AvgB4.Checked = true; cb_AvgSumB.Checked = false;

            cb_SDA1.Checked = true; cb_SDA2.Checked = true; cb_SDA3.Checked = true; cb_SDA4.Checked = true; cb_SDsum_A.Checked = false;
            cb_AvgA1.Checked = true; cb_AvgA2.Checked = true; cb_AvgA3.Checked = true; cb_AvgA4.Checked = true; cb_AvgSumA.Checked = false;

            X1X2Y1Y2AutoScaleEnable.Checked = true;
            num_timegraphCount.Value = m_FrameUpdateRate; //100

            mtbCalibrationTarget.Text = "400";
            cmb_ScaleType.SelectedIndex = 1;
            num_FFTSamples.Value = 500;
            cmb_ChannelSelect.SelectedIndex = 0;
        }

        /// <summary>
        /// Reached through m_udp.TabSelectDelValue, so the tab change is marshaled with Invoke,
        /// which blocks the caller until the UI thread has run it. Any exception is shown in a
        /// message box instead of propagating to the caller.
        /// </summary>
        private void tabselect(Int32 selectindex) 
        {
            MethodInvoker mi = delegate
            {
                tabXYIGraphControl.SelectedIndex = selectindex;
            };
            try {
                this.Invoke(mi);
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception : " + e);
            }
        }
        /// <summary>
        /// closes view
        /// </summary>
        /// <returns></returns>
        public bool DestroyView(bool final = false)
        {
            // The device and worker thread stop before the form hides and the UDP transfers end.
            // Transfer failures are only logged through PrintError, and the method returns true in
            // every case.
            ShutDownDevice();
            Thread_Stop();
            this.Hide();
            m_finalDestroy = final;
            bool ret = m_udp.StopRawDataTransfer();
            if (!ret)
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "m_udp.StopRawDataTransfer() Error", false);

            ret = m_udp.StopGestureDataTransfer();
            if (!ret)
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "m_udp.StopGestureDataTransfer() Error", false);

            return true;
        }

        /// <summary>
        /// updates view data
        /// </summary>
        /// <param name="obj">sender object</param>
        public void Update(object obj)
        {
            // Only a null argument refreshes the view; any other object is ignored.
            if (obj == null)
            {
                RefreshViewControl();
            }
        }

        /// <summary>
        /// moves view to position x, y, on screen
        /// </summary>
        public void MoveView(int x, int y)
        {
        }

        /// <summary>
        /// Gives the base view this view's name; the current tab name starts as "Time View".
        /// </summary>
        protected override string GetCurrentViewName()
        {
            return m_viewName;
        }

        protected override string GetCurrentViewTabName()
        {
            return m_CurrentTabName;
        }

        #region Graph ADPD103 Integration

        string m_CurrentTabName = "Time View";
        #endregion

        /// <summary>
        /// Rebuilds the spectrum pane: it clears every curve, sets the x axis type from
        /// SelectedFFTScaleType and adds a new empty FFT_Line. "Linear" and "Logarithmic" are the
        /// only values that change the type; any other value, null included, leaves it as it was.
        /// Points must go to the new FFT_Line, because the old curve is no longer in the pane.
        /// </summary>
        public void fftGraphAxisChange()
        {
            FFT_Pane = this.zedgraphDataXY_freqGraph.GraphPane;
            FFT_Pane.CurveList.Clear();
            if (SelectedFFTScaleType == "Linear")
                FFT_Pane.XAxis.Type = AxisType.Linear;
            else if (SelectedFFTScaleType == "Logarithmic")
                FFT_Pane.XAxis.Type = AxisType.Log;
            // Autoscale on both axes, so the limits follow the data instead of the range in use
            // before the change.
            FFT_Pane.XAxis.Scale.MinAuto = true;
            FFT_Pane.XAxis.Scale.MaxAuto = true;
            FFT_Pane.YAxis.Scale.MaxAuto = true;
            FFT_Pane.YAxis.Scale.MinAuto = true;
            FFT_Line = FFT_Pane.AddCurve("", null, Color.Blue, SymbolType.None);
            FFT_Line.Symbol.Fill = new Fill(Color.White);
            FFT_Line.Symbol.Size = 9;
            // Ticks are drawn only on the axis side, with all major and minor ticks shown, a major
            // grid on both axes and a minor grid on x.
            FFT_Pane.YAxisList[0].MajorTic.IsOpposite = false;
            FFT_Pane.YAxisList[0].MinorTic.IsOpposite = false;
            FFT_Pane.XAxis.MajorTic.IsOpposite = false;
            FFT_Pane.XAxis.MinorTic.IsOpposite = false;
            FFT_Pane.XAxis.MinorTic.IsAllTics = true;
            FFT_Pane.XAxis.MajorTic.IsAllTics = true;
            FFT_Pane.YAxisList[0].MajorTic.IsAllTics = true;
            FFT_Pane.YAxisList[0].MinorTic.IsAllTics = true;
            FFT_Pane.XAxis.MajorGrid.IsVisible = true;
            FFT_Pane.YAxis.MajorGrid.IsVisible = true;
            FFT_Pane.XAxis.MinorGrid.IsVisible = true;
        }

    }
}
