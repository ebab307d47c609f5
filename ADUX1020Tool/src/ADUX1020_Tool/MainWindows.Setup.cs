/*
 * Sets up and drives the main window. The constructor seeds timing fields from the designer
 * controls, builds the register grid's context menu, fills the Connect and View menus, starts a
 * WMI device-removal watcher on Windows 6.2 or later, and routes UDP remote commands to the Auto*
 * methods. Each Auto* method re-invokes its own delegate on the UI thread before doing any work.
 * Config loading runs validation, load, apply and then a view refresh, and initXMLRegData picks
 * the register-map XML from app settings by the detected ASIC revision. Grid clicks feed
 * UpdateFieldView, which records m_currentRegName for btnApply_Click, and disconnecting closes
 * views, stops UART_IsAlive_ThreadStop's thread and drops the bridge before resetting the UI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Analog.Views;
using Analog.CfgSupport;
using Analog.Generic;
using DataClass;
using System.Reflection;
using Analog.Register;

using System.IO;
using Analog.NetworkDataTransfer;
using Analog.NetworkTransferClass;
using Analog.ADUX1020Driver;

using Analog.ASICBridge.UartDebug;


namespace ADUX1020_Tool
{
    using System.Management;

    public partial class MainWindows : Form
    {
        private FirmwareUpdateInfo m_FUI = FirmwareUpdateInfo.Instance;

        /// <summary>
        /// A fresh BridgeDebug per window, unlike the singleton Instance members around it.
        /// </summary>
        BridgeDebug uartbridge = new BridgeDebug();

        #region Private Variables
        // Members (also returns a new instance of ViewsMEFHandler).
        private readonly ViewsMEFHandler m_views = ViewsMEFHandler.Instance;

        // Register class (also returns a new instance of RegisterClass).
        private readonly RegisterClass m_rc = RegisterClass.Instance;

        // Gesture Views
        private readonly GestureXYIViewClass m_graphview = GestureXYIViewClass.Instance;
        
        // Configuration Supporting class
        private readonly DevCfgClass m_cfgsupport = DevCfgClass.Instance;

        // Device drivers.
        private readonly ADUX1020DriverClass m_adux1020drv = ADUX1020DriverClass.Instance;
        /// <summary>
        /// Second driver singleton held beside the 1020 driver; initXMLRegData and
        /// ViewSelectHandler in this file query only m_adux1020drv.
        /// </summary>
        private readonly ADUX1022DriverClass m_adux1022drv = ADUX1022DriverClass.Instance;

        /// <summary>
        /// The constructor calls checkForUpdate(true) on this instance when the auto-update menu
        /// item ends up checked.
        /// </summary>
        private readonly AutoUpdate autoUpdater = AutoUpdate.Instance;
        // Tool Mode
        private readonly ToolModeTest m_tm = ToolModeTest.Instance;

        //about.h
        AboutWavetool m_abt = new AboutWavetool();

        //For Configuration browse tooltip
        private ToolTip m_configPathToolTip = new ToolTip();

        //For Listening UDP Connections
        private readonly UDPTransferClass m_udp = UDPTransferClass.Instance;

        /// <summary>
        /// The constructor gives this options window ApplyToolConfig as its apply callback, so
        /// applying options there runs code in this form.
        /// </summary>
        OptionsWindowClass m_optionForm = OptionsWindowClass.Instance;

        #endregion

        // Members.
        protected BitValuesClass m_bvc = new BitValuesClass();

        #region Constants

        /// <summary>
        /// Each string becomes one item under the Connect menu through AddToASICBridgeList; the
        /// item's Name is this text, and clicking it runs BridgeConnectHandler.
        /// </summary>
        string[] m_bridgeConnectType =
        {
            "Auto Connect",
            "Select Port"
        };

        private string Driver_ExecutableName = "SDPDriversNET.exe";
        private string driver_name = " ADI SDP Drivers 1.4.4.0";
        #endregion

        private string Platform = "";
        private string Device = "";
        private string FirmwareVersion = "";
        /// <summary>
        /// Filled in the constructor with a copy of m_bridgeConnectType, then passed to
        /// AddToASICBridgeList.
        /// </summary>
        private List<String> connect_type = new List<string>(); 

        private int MAX_VAL = 65536;
        /// <summary>
        /// Sixteen current steps from 25 to 250 rising by 15 each (25 + 15 × 15 = 250); the three
        /// tables hold identical values.
        /// </summary>
        private int[] LEDCurrentValues_1 = { 25, 40, 55, 70, 85, 100, 115, 130, 145, 160, 175, 190, 205, 220, 235, 250 };
        private int[] LEDCurrentValues_2 = { 25, 40, 55, 70, 85, 100, 115, 130, 145, 160, 175, 190, 205, 220, 235, 250 };
        private int[] LEDCurrentValues_3 = { 25, 40, 55, 70, 85, 100, 115, 130, 145, 160, 175, 190, 205, 220, 235, 250 };
        /// <summary>
        /// Eight power-of-two rates, 2^0 = 1 up to 2^7 = 128.
        /// </summary>
        private int[] decimationRate = { 1, 2, 4, 8, 16, 32, 64, 128 };
        private string RegName = "";
        private string[] RegNameParts = new string[2];
        private string UserRegAddress = "";

        #region CONSTRUCTOR /  DESTRUCTOR
        /// <summary>
        /// Order matters: InitializeComponent must run before any control is read, menus are filled
        /// before the UDP delegates are wired, and the splash screen closes only after the grid,
        /// menus and watcher are ready.
        /// </summary>
        public MainWindows()
        {
            

            String hostname = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
            InitializeComponent();

            // Seeds the timing fields from the designer's initial NumericUpDown values; each
            // decimal Value is truncated by the int cast.
            Samp_Frequency = (int)num_sampfrequency.Value;
            Pulse_PeriodA = (int)num_pulseA.Value;
            Pulse_PeriodB = (int)num_pulseB.Value;
            AFE_WidthA = (int)numAFEwidth_A.Value;
            AFE_WidthB = (int)num_AFEwidthB.Value;
            AFE_OffsetA = (int)num_AFEoffsetA.Value;
            AFE_OffsetB = (int)num_AFEoffsetB.Value;
            // The fine offsets go through int before Decimal, so a fractional control value is
            // cut, e.g. 2.7 becomes 2.
            AFE_FineOffsetA = (Decimal)(int)num_AFEfineOffsetA.Value;
            AFE_FineOffsetB = (Decimal)(int)num_AFEfineOffsetB.Value;
            Pulse_WidthA = (int)numpulsewidth_A.Value;
            Pulse_WidthB = (int)num_PulsewidthB.Value;
            Pulse_OffsetA = (int)num_pulseOffsetA.Value;
            Pulse_OffsetB = (int)num_pulseOffsetB.Value;

            // Binds the UART transfer field to its shared singleton before any connect handler can
            // use it.
            uarttransferclass = UARTTransferClass.Instance;

            autoUpdateToolStripMenuItem.Visible = true;
            checkForUpdatesToolStripMenuItem.Visible = true;
            toolsToolStripMenuItem.Visible = true;
            optionsToolStripMenuItem.Visible = true;
            toolsToolStripMenuItem.Visible = true;

            // The checked state is first forced true, then the saved AutoUpdate option below
            // overrides it either way.
            autoUpdateToolStripMenuItem.Checked = true;
            autoUpdateToolStripMenuItem.Visible = true;

            if(ADPD103_Tool.Properties.Options.Default.AutoUpdate)
            {
                autoUpdateToolStripMenuItem.Checked = true;
            }
            else
            {
                autoUpdateToolStripMenuItem.Checked = false;
            }
            

            // Only a checked item triggers the update check, so the saved option alone decides
            // whether checkForUpdate(true) runs at start-up.
            if (autoUpdateToolStripMenuItem.Checked)
            {
                autoUpdateToolStripMenuItem.Checked = true;
                autoUpdater.checkForUpdate(true);
            }

           
            // Outside tool mode the form is narrowed to 200 pixels and the register list, field
            // editor and Apply button are hidden, leaving only the high-level controls.
            if (!m_tm.ToolMode)
            {
                this.Width = 200;
                comboRegisterView.Visible = false;
                lblRegisterView.Visible = false;
                dgRegisters.Visible = false;
                lblRegisterFieldEditView.Visible = false;
                btnApply.Visible = false;
                dgvRegEdit.Visible = false;
            }

            string ThisI2CAddr = System.Configuration.ConfigurationManager.AppSettings["ADPD103-I2C"];
            if (ThisI2CAddr == null)
            {
                ThisI2CAddr = "0x64"; /* Default setting */
            }
            
            // Context menu for the register grid: refresh the selected rows, refresh all rows, or
            // switch the number format of the selected rows.
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripMenuItem refreshSeletedMenu = new ToolStripMenuItem("Refresh Selected");
            ToolStripMenuItem refreshAllMenu = new ToolStripMenuItem("Refresh All");

            // F5 fires mnuRefreshAll_Click while the menu's owner has focus.
            refreshAllMenu.ShortcutKeys = Keys.F5;
            refreshAllMenu.ShowShortcutKeys = true;

            // mnuShowHex is kept as a field because menuShowHex_Click reads its Checked state to
            // pick decimal or hex.
            mnuShowHex = new ToolStripMenuItem("Show Hex");
            mnuShowHex.Click += menuShowHex_Click;
            refreshSeletedMenu.Click += menuRefresh_Click;
            refreshAllMenu.Click += mnuRefreshAll_Click;

            menu.Items.AddRange(new ToolStripItem[] 
                    { refreshSeletedMenu, refreshAllMenu, mnuShowHex });

            dgRegisters.ContextMenuStrip = menu;
            // The grid shows m_rc's binding list directly, so rows reflect whatever RegisterClass
            // puts in that list.
            dgRegisters.DataSource = m_rc.m_regBindingList;

            dgRegisters.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(dgRegisters_CellToolTipTextNeeded);
            dgRegisters.CellClick += new DataGridViewCellEventHandler(dgRegisters_CellClick);

            // Header clicks do not sort; handlers below pass a row's Index straight to m_rc calls,
            // so grid order is kept as the bound list's order.
            foreach (DataGridViewColumn column in dgRegisters.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // The two connect choices are copied into connect_type and turned into Connect menu
            // items; AddToViewsList then adds one View item per available view.
            foreach (string Connecttype in m_bridgeConnectType)
            {
                connect_type.Add(Connecttype);
            }
            AddToASICBridgeList(connect_type);
            AddToViewsList();
 
            // When the options window applies its settings it calls back into ApplyToolConfig on
            // this form.
            m_optionForm.ApplyConfigDelegate = new OptionsWindowClass.ApplyConfig(ApplyToolConfig);

            #region initialize member data for clean up if necessary

            // Read through the Initialized property once construction has got this far.
            m_initalized = true;
            #endregion

            int os_ver = Environment.OSVersion.Version.Major;
            int os_ver_Minor = Environment.OSVersion.Version.Minor;

            // The removal watcher is started from version 6.2 on, 10.0 included. EventType 3 in
            // Win32_DeviceChangeEvent is device removal.
            if (os_ver > 6 || (os_ver == 6 && os_ver_Minor >= 2))
            {
                // Without WMI (Mono) there is no removal watcher; the keep-alive thread still
                // notices a lost port.
                try
                {
                WqlEventQuery watchForRemovalQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3");
                // The root\CIMV2 namespace holds Win32_DeviceChangeEvent; EnablePrivileges is set
                // on the scope before the watcher is created from it.
                scope = new ManagementScope(@"root\CIMV2");
                scope.Options.EnablePrivileges = true;
                watcherRemove = new ManagementEventWatcher(scope, watchForRemovalQuery);
                // WMI raises EventArrived off the UI thread, so watcher_EventRemoved runs on a
                // worker thread.
                watcherRemove.EventArrived
                    += new EventArrivedEventHandler(watcher_EventRemoved);
                watcherRemove.Start();
                }
                catch (NotImplementedException) { }
            }
            
            m_configPathToolTip.ToolTipTitle = "Full Path";
            lblConfigFile.Text = "None";
            m_configPathToolTip.SetToolTip(lblConfigFile, lblConfigFile.Text);
            // The splash screen is closed only after the menus, grid and watcher are set up.
            SplashScreenClass.CloseForm();

            //enabling UDP 
            if (cb_enableUDP.Checked)
                m_udp.Start();

            // Each UDP command delegate points at an Auto* method; every one of them re-invokes
            // its own delegate when called off the UI thread, so the work always runs on the
            // form's thread.
            m_udp.ConnectDelValue = (UDPTransferClass.CallConnect)AutoConnect;
            m_udp.OpenViewDelValue = (UDPTransferClass.CallOpenView)AutoViewSelect;
            m_udp.LoadConfigDelValue = (UDPTransferClass.CallLoadConfig)AutoLoadConfig;
            m_udp.DisConnectDelValue = (UDPTransferClass.CallDisConnect)AutoDisConnect;
            m_udp.updatehighlevelDelValue = (UDPTransferClass.RefreshViewControl)AutoRefreshViewControl;
            
            // High-level controls stay disabled until a connection enables them;
            // disconnectToolStripMenuItem_Click disables them again.
            gb_highlevelview.Enabled = false;
        }

        /// <summary>
        /// Target of m_udp.updatehighlevelDelValue; MainMenuStrip is tested for InvokeRequired
        /// because it shares the form's UI thread.
        /// </summary>
        private void AutoRefreshViewControl()
        {
            if (this.MainMenuStrip.InvokeRequired)
            {
                // Invoke is synchronous, so the UDP thread waits while this same method reruns on
                // the UI thread and takes the else branch.
                Invoke(m_udp.updatehighlevelDelValue);
                return;
            }
            else
                RefreshViewControl();

        }

        /// <summary>
        /// Returns whether the config loaded; when called from the UDP thread, the synchronous
        /// Invoke reruns this method on the UI thread, which sets IsConfigFileAvailable before the
        /// caller reads it.
        /// </summary>
        private bool AutoLoadConfig(string filename)
        {
            if (this.MainMenuStrip.InvokeRequired)
            {
                Invoke(m_udp.LoadConfigDelValue, filename);
                return IsConfigFileAvailable;
            }
            else
            {
                IsConfigFileAvailable = InvokeLoadConfig(filename);
                return IsConfigFileAvailable;
            }
        }

        /// <summary>
        /// Loads a .dcfg file from the SampleCfgs folder beside the executable and reports success
        /// in IsConfigFileAvailable, which is also returned; the label shows "Loading..." until an
        /// outcome replaces it.
        /// </summary>
        private bool InvokeLoadConfig(string filename)
        {
            try
            {
                lblConfigFile.Text = "Loading...";

                // GetFullPath with the trailing backslash keeps the folder ending in a separator,
                // so the prefix test below cannot match a sibling such as a folder named
                // SampleCfgsOld.
                string cfgFolder = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + @"SampleCfgs\");
                string fullPath = Path.GetFullPath(cfgFolder + filename);
                // A name that resolves outside the folder is refused, e.g. "..\x.dcfg" resolves
                // into the base directory, which does not start with the SampleCfgs path; the
                // comparison ignores case.
                if (!fullPath.StartsWith(cfgFolder, StringComparison.OrdinalIgnoreCase))
                {
                    lblConfigFile.Text = "None";
                    m_configPathToolTip.SetToolTip(lblConfigFile, lblConfigFile.Text);
                    IsConfigFileAvailable = false;
                    return IsConfigFileAvailable;
                }
                // The extension check lowers the case, so "Setup.DCFG" is accepted while ".txt"
                // reaches the message box below.
                string Extension = System.IO.Path.GetExtension(fullPath);

                if (Extension.ToLower() == ".dcfg")
                {
                    // The wait cursor is reset on the invalid-file return and after the load
                    // attempt.
                    Cursor.Current = Cursors.WaitCursor;

                    #region Validate File Integrity
                    {
                        // A file that fails validation shows a message and is not loaded.
                        if (!m_cfgsupport.IsValidFile(fullPath))
                        {
                            MessageBox.Show("Invalid Configuration File");
                            lblConfigFile.Text = "None";
                            IsConfigFileAvailable = false;
                            Cursor.Current = Cursors.Default;
                            return IsConfigFileAvailable;
                        }
                    }
                    #endregion
                    #region Check and Load Configuration File (DevCfgClass Linked To RegisterClass)
                    {
                        // LoadDevCfg must succeed before ApplyDevCfg runs, and only then are the
                        // Apply Config menu item enabled, the short name shown with the full path
                        // as tooltip, and the high-level view refreshed.
                        if (m_cfgsupport.LoadDevCfg(fullPath))
                        {
                            m_cfgsupport.ApplyDevCfg();
                            applyConfigToolStripMenuItem.Enabled = true;
                            lblConfigFile.Text = Path.GetFileName(fullPath);
                            m_configPathToolTip.SetToolTip(lblConfigFile, fullPath);
                            RefreshViewControl();
                            IsConfigFileAvailable = true;
                        }
                        else
                        {
                            lblConfigFile.Text = "None";
                            m_configPathToolTip.SetToolTip(lblConfigFile, lblConfigFile.Text);
                            // A failed load resets the label to "None" and reports the error
                            // through ExceptionPrint.
                            ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to Load Device Configuration File", true);
                            IsConfigFileAvailable = false;
                        }
                    } 
                    #endregion
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    // Any extension other than .dcfg leaves the label untouched and only shows
                    // this message.
                    MessageBox.Show("Unable to load " + Extension + " file.\nPlease select .dcfg file", "Invalid File");
                    IsConfigFileAvailable = false;
                }
            }

            catch (Exception ex)
            {
                // Any exception during the load is written to the console and the method returns
                // false.
                Console.WriteLine("Exception : " + (ex).ToString());
                IsConfigFileAvailable = false;
            }

            return IsConfigFileAvailable;
        }

        /// <summary>
        /// Opens a view by name for a UDP request; a name not known to m_views sets
        /// IsViewPluginAvailable false without opening anything.
        /// </summary>
        private bool AutoViewSelect(string viewname)
        {
            if (this.MainMenuStrip.InvokeRequired)
            {
                // Synchronous Invoke reruns this method on the UI thread, so the flag read at the
                // end reflects that run.
                Invoke(m_udp.OpenViewDelValue, viewname);
            }
            else
            {
                if (m_views.IsViewAvailable(viewname))
                {
                    InvokeViewSelect(viewname);
                    IsViewPluginAvailable = true;
                }
                else
                {
                    IsViewPluginAvailable = false;
                }
            }
            return IsViewPluginAvailable;
        }

        /// <summary>
        /// Unlike ViewSelectHandler, this UDP path places the view 10 pixels right of the main
        /// window, skips the Triangulation check and leaves the View menu enabled.
        /// </summary>
        private void InvokeViewSelect(string viewname)
        {
            string viewName = viewname;
            if (viewName == null)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, String.Format("Err (3): {0}", viewName), false);
                return;
            }

            // Make sure to close views before selecting a different view.
            if (m_currentView != null)
            {
                // Only one view is open at a time; the current one is closed first.
                m_views.CloseView(m_currentView, false);
            }

            // CloseViewHandler is passed as the closing callback so that closing the view from its
            // own window re-enables the View menu.
            if (m_views.OpenView(viewName, this, m_rc, new ClosingView(CloseViewHandler),
                            this.DesktopLocation.X + this.Width + 10, this.DesktopLocation.Y))
            {
                m_currentView = viewName;
                // The UDP side is told the view name only when OpenView succeeds.
                m_udp.CurrentViewName = m_currentView;
            }
            else
            {
                toolStripStatusError.Text = "Unable to open view " + viewName;
            }
        }

        /// <summary>
        /// Connect request from UDP; UDP_Connect is set before the call so it is already true while
        /// BridgeConnectHandler runs, and the handler gets a null sender instead of a menu item.
        /// </summary>
        private void AutoConnect()
        {
            if (this.MainMenuStrip.InvokeRequired)
            {
                Invoke(m_udp.ConnectDelValue);
            }
            else
            {
                UDP_Connect = true;
                BridgeConnectHandler(null, null);
             
            }
        }

        /// <summary>
        /// Disconnect request from UDP; UDP_Connect is cleared before Disconnect runs.
        /// </summary>
        private void AutoDisConnect()
        {
            if (this.MainMenuStrip.InvokeRequired)
            {
                Invoke(m_udp.DisConnectDelValue);
            }
            else
            {
                UDP_Connect = false;
                Disconnect();
            }
        }

        // Initialize register class with xml data.
        bool initXMLRegData()
        {
            //Determine connected ASIC revision
            ADUX1020DriverClass.ASICREVISION ASIC_Version = m_adux1020drv.checkASICRevision();
            // Each revision reads its XML name from app settings: the plain key first, and the
            // ENCRYPTED key only when the plain one is null or empty; true is returned only after
            // m_rc.Initialize succeeds.
            switch (ASIC_Version)
            {
                case ADUX1020DriverClass.ASICREVISION.ADPD103_REV0:
                    {
                        /* Acquire full XML file name from .EXE.CONFIG file */
                        String XMLFileName = System.Configuration.ConfigurationManager.AppSettings["ADPD103-XML-R0"];
                        // An empty setting is treated like a missing one and falls back to the
                        // encrypted entry; that entry itself is passed to Initialize without a
                        // null check.
                        if (String.IsNullOrEmpty(XMLFileName))
                        {
                            // Was unable to find not-encrypted XML file, so attempt to find encrypted file instead
                            XMLFileName = System.Configuration.ConfigurationManager.AppSettings["ADPD103-XML-R0-ENCRYPTED"];
                            if (!m_rc.Initialize(XMLFileName))
                            {
                                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to find the encrypted XML file, " + XMLFileName + ", exiting program.", true);
                                return false;
                            }
                        }
                        else
                        {
                            if (!m_rc.Initialize(XMLFileName))
                            {
                                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to find XML file, " + XMLFileName + ", exiting program.", true);
                                return false;
                            }
                        }

                        break;
                    }
                // An ADUX1020 device is announced with a message box and uses the R1 XML keys.
                case ADUX1020DriverClass.ASICREVISION.ADUX1020_REV0:
                    {
                        MessageBox.Show(" Detected ADUX1020 Device. ");
                        String XMLFileName = System.Configuration.ConfigurationManager.AppSettings["ADUX1020-XML-R1"];
                        if (String.IsNullOrEmpty(XMLFileName))
                        {
                            // Was unable to find not-encrypted XML file, so attempt to find encrypted file instead
                            XMLFileName = System.Configuration.ConfigurationManager.AppSettings["ADUX1020-XML-R1-ENCRYPTED"];
                            if (!m_rc.Initialize(XMLFileName))
                            {
                                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to find the encrypted XML file, " + XMLFileName + ", exiting program.", true);
                                return false;
                            }
                        }
                        else
                        {
                            if (!m_rc.Initialize(XMLFileName))
                            {
                                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to find XML file, " + XMLFileName + ", exiting program.", true);
                                return false;
                            }
                        }

                        break;
                    }
                // Revision 1 of ADPD103 reads the same R0 keys as revision 0, so both load the
                // same register map.
                case ADUX1020DriverClass.ASICREVISION.ADPD103_REV1:
                    {
                        /* Acquire full XML file name from .EXE.CONFIG file */
                        String XMLFileName = System.Configuration.ConfigurationManager.AppSettings["ADPD103-XML-R0"];
                        if (String.IsNullOrEmpty(XMLFileName))
                        {
                            // Was unable to find not-encrypted XML file, so attempt to find encrypted file instead
                            XMLFileName = System.Configuration.ConfigurationManager.AppSettings["ADPD103-XML-R0-ENCRYPTED"];
                            if (!m_rc.Initialize(XMLFileName))
                            {
                                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to find the encrypted XML file, " + XMLFileName + ", exiting program.", true);
                                return false;
                            }
                        }
                        else
                        {
                            if (!m_rc.Initialize(XMLFileName))
                            {
                                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to find XML file, " + XMLFileName + ", exiting program.", true);
                                return false;
                            }
                        }

                        break;
                    }
                // Any other revision value means no recognised target; the user is told to check
                // connections and false is returned.
                default:
                    {
                        MessageBox.Show("Target not found\nCheck connections or Reset target");
                        return false;
                    }
            }
            return true;
        }

        /// <summary>
        /// Runs when the form is first shown; only when already connected and outside tool mode
        /// does it auto-load a config and open the graph view.
        /// </summary>
        private void MainWindows_Shown(object sender, EventArgs e)
        {

            // Auto load the default configuration file when already connected.
            if (m_connected && (m_tm.ToolMode == false))
            {
                /* Acquire full DCFG file name from .EXE.CONFIG file */
                String DCFGName = System.Configuration.ConfigurationManager.AppSettings["ADPD103-AUTOCONNECT_DCFG"];
                // A missing app setting falls back to FarReachR1.dcfg inside SampleCfgs.
                if (DCFGName == null)
                {
                    DCFGName = "FarReachR1.dcfg"; // default setting, note the file must reside in the SampleCfgs folder of the ADPD103 EXE
                }

                // The path is built from the executable's folder rather than through
                // InvokeLoadConfig, so the prefix and extension checks there do not apply here.
                string fullPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\SampleCfgs\" + DCFGName;
                // On success the config is applied and the label and tooltip are set as in
                // InvokeLoadConfig, but RefreshViewControl is not called here.
                if (m_cfgsupport.LoadDevCfg(fullPath))
                {
                    m_cfgsupport.ApplyDevCfg();
                    applyConfigToolStripMenuItem.Enabled = true;
                    lblConfigFile.Text = Path.GetFileName(fullPath);
                    m_configPathToolTip.SetToolTip(lblConfigFile, fullPath);
                    // By default start with gesture view.
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    // ViewSelectHandler reads only the sender's Name, so a throwaway menu item
                    // named after the view is enough to open it.
                    item.Name = "Graph View";
                    ViewSelectHandler(item, new EventArgs());
                }
                else
                {
                    MessageBox.Show("Unable to Load Configuration File", "File not found");
                }
            }
        }

        /// <summary>
        /// Indicates if the form has is properly initializes.
        /// </summary>
        public bool Initialized
        {
            get
            {
                // True once the constructor has reached its end.
                return m_initalized;
            }
        }

        /// <summary>
        /// Clean up function.
        /// </summary>
        public void CleanUp()
        {
            // Make sure to close open UI plug-ins and save settings.
            m_views.CleanUp();
        }

        #endregion

        #region Connect Interface Handling
        // Add to asic bridge dropdownlist.
        private void AddToASICBridgeList(List<string> ConnectType)
        {
            // A null list is reported and no items are added.
            if (ConnectType == null)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "asicbridgenames == null", false);
                return;
            }
            foreach (string name in ConnectType)
            {
                // Create a new item
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Name = name;
                item.Text = name;
                // Every connect item shares BridgeConnectHandler, which can tell the choice apart
                // by the item's Name.
                item.Click += new EventHandler(BridgeConnectHandler);
                connectToolStripMenuItem.DropDownItems.Add(item);
            }
        }
        #endregion

        #region Setup Views Handling
        // Add to views dropdownlist.
        private void AddToViewsList()
        {
            // A null name list is reported and the View menu stays empty.
            if (m_views.ViewModeNames == null)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "m_views.ViewModeNames == null", false);
                return;
            }

            // Add the names to the list.
            foreach (string name in m_views.ViewModeNames)
            {
                AddToViewsList(name);
            }
        }

        // Add to views dropdownlist.
        private void AddToViewsList(string viewname)
        {
            // Names that m_views does not report as available are skipped.
            if (m_views.IsViewAvailable(viewname))
            {
                // Create a new item
                ToolStripMenuItem item = new ToolStripMenuItem();
                // Items start disabled; the disconnect path disables them all again.
                item.Enabled = false;
                item.Name = viewname;
                item.Text = viewname;
                item.Click += new EventHandler(ViewSelectHandler);
                viewToolStripMenuItem.DropDownItems.Add(item);
            }
        }
        #endregion

        #region Register Views list handling

        // Called when list to the Register Views list.
        // Populates comboRegisterView control in MainWindow.
        private void AddToRegisterViewList(IList<string> registerviewlist)
        {
            // Replaces the combo contents with the given names.
            if (registerviewlist == null)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "registerviewlist == null", false);
                return;
            }
            comboRegisterView.Items.Clear();
            foreach (string name in registerviewlist)
            {
                comboRegisterView.Items.Add(name);
            }
            // Only an enabled, non-empty combo gets an automatic selection.
            if (comboRegisterView.Items.Count > 0 && comboRegisterView.Enabled == true)
            {
                try
                {
                    // Setting SelectedIndex fires comboRegisterView_SelectedIndexChanged, so the
                    // register view and field view update; anything that throws there is caught
                    // and printed.
                    comboRegisterView.SelectedIndex = 0;
                }
                catch (Exception ex)
                {
                    ExceptionPrint.PrintException(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                }
            }
        }

        #endregion

        #region Register Tab

        // Update views when a new selection has been made.
        // Refresh the display
        private void dgRegisters_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Header cells (RowIndex -1) get no tooltip; the Name column shows the register
            // description, and any other column shows the parsed register value.
            string sCrLf = System.Environment.NewLine;

            if (e.RowIndex >= 0 && e.ColumnIndex > 0)
            {
                DataGridViewRow theRow = this.dgRegisters.Rows[e.RowIndex];

                char[] delimiterChars = { ' ' };

                // Remove anything appended after the address (like [REV0] or [REV1])
                String regName = theRow.Cells["Name"].Value.ToString().Split(delimiterChars)[0];
                // The Name cell text is cut at the first space, e.g. "REG_X [REV1]" gives "REG_X",
                // before lookup in m_rc.
                e.ToolTipText = String.Format("{0}", m_rc.GetParsedRegister(regName));
            }
            else if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                DataGridViewRow theRow = this.dgRegisters.Rows[e.RowIndex];

                char[] delimiterChars = { ' ' };

                // Remove anything appended after the address (like [REV0] or [REV1])
                String regName = theRow.Cells["Name"].Value.ToString().Split(delimiterChars)[0];
                // Column 0 is taken as the Name column here, while the lookup reads the cell named
                // "Name".
                e.ToolTipText = String.Format("{0}", m_rc.GetRegisterDescription(regName));
            }
        }

        private void comboRegisterView_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selecteditem = (string)comboRegisterView.SelectedItem;
            // A new register view choice rebuilds the grid through m_rc, then the field editor
            // shows the first row.
            m_rc.UpdateRegisterView(selecteditem, true);
            UpdateFieldView(0);

        }

        /// <summary>
        /// A header click passes -1, which UpdateFieldView rejects in its bounds check.
        /// </summary>
        private void dgRegisters_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            UpdateFieldView(e.RowIndex);
        }

        private void menuShowHex_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow theRow in dgRegisters.SelectedRows)
            {
                // A checked item switches the selected rows to decimal, an unchecked one to hex;
                // each row is then refreshed in the binding list.
                if (mnuShowHex.Checked)
                {
                    m_rc.setRegFormatDec(theRow.Index);
                }
                else
                {
                    m_rc.setRegFormatHex(theRow.Index);
                }
                m_rc.DoBindingListRegisterRefresh(theRow.Index);
            }
        }


        /// <summary>
        /// For every selected row the register entry is refreshed and the high-level controls for
        /// that register are updated.
        /// </summary>
        private void menuRefresh_Click(object sender, EventArgs e)
        {
            // Show the hour glass cursor, turning it off throughout exit paths.
            Cursor.Current = Cursors.WaitCursor;

            foreach (DataGridViewRow theRow in dgRegisters.SelectedRows)
            {
                m_rc.DoBindingListRegisterRefresh(theRow.Index);

                // Refresh High Level
                // Remove anything appended after the address (like [REV0] or [REV1])
                char[] delimiterChars = { ' ' };

                // Uses the first cell by index and drops any text after the first space to get the
                // register name.
                String regName = theRow.Cells[0].Value.ToString().Split(delimiterChars)[0];
                UpdateHighLevelView(regName);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// One bulk refresh of the whole list, then the field editor for each selected row, then
        /// the high-level view.
        /// </summary>
        private void mnuRefreshAll_Click(object sender, EventArgs e)
        {
            // Show the hour glass cursor, turning it off throughout exit paths.
            Cursor.Current = Cursors.WaitCursor;

            // Do single call to refresh all under optimization.
            m_rc.DoBindingListRefresh();

            foreach (DataGridViewRow theRow in dgRegisters.SelectedRows)
            {
                // Local Function (eliminates the string type read).
                UpdateFieldView(theRow.Index);
            }

            // The cursor is reset before RefreshViewControl, so the high-level refresh runs with
            // the normal cursor.
            Cursor.Current = Cursors.Default;

            // Refresh View
            RefreshViewControl();
        }

        /// <summary>
        /// Needs m_currentRegName, which only UpdateFieldView sets; without a selected register the
        /// error is printed and nothing is written.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (m_rc != null && m_currentRegName != null)
            {
                // Writes the register's current value, then re-reads the selected rows and updates
                // the high-level controls for that register.
                m_rc.I2CSetRegisterValue(m_currentRegName);
                menuRefresh_Click(null, new EventArgs());

                // Refresh High Level
                UpdateHighLevelView(m_currentRegName);
            }
            else
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, String.Format("Err (1): {0} {1}", m_rc, m_currentRegName), false);
        }

        #region Inner Register DataGridView Control
        /// <summary>
        /// Only the Value column is checked; other columns accept any edit.
        /// </summary>
        private void dgvRegEdit_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string headerText =
                dgvRegEdit.Columns[e.ColumnIndex].HeaderText;

            // Abort validation if cell is not in the Value column.
            if (!headerText.Equals("Value")) return;

            // Confirm that the cell is not empty.
            if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
            {
                // An empty cell cancels the edit; it would also fail the hex parse below.
                e.Cancel = true;
            }

            // Confirm that the cell is hex value.
            string newDescriptionData = e.FormattedValue.ToString();
            int result;

            // HexNumber accepts bare hex digits such as "1F" but not a "0x" prefix, and nine
            // digits such as "100000000" overflow int, so both cancel the edit.
            bool success = int.TryParse(newDescriptionData, System.Globalization.NumberStyles.HexNumber, null, out result);
            if (success == false)
            {
                e.Cancel = true;
            }

        }

        // Handle all control changes to Register.
        private void dgvRegEdit_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Nothing happens until a register has been picked through UpdateFieldView.
            if (m_currentRegName == null)
            {
                return;
            }

            {
                // Test to see if I can get the value
                String headerText = dgvRegEdit.Columns[e.ColumnIndex].HeaderText;
                char[] delimiterChars = { ' ' };
                String fieldName = dgvRegEdit.Rows[e.RowIndex].Cells[0].FormattedValue.ToString().Split(delimiterChars)[0];
                String boolValue = dgvRegEdit.Rows[e.RowIndex].Cells[1].FormattedValue.ToString();
            }
        }

        #endregion

        #endregion

        #region IO Handling

        /// <summary>
        /// Runs in this order: close views, reset high-level controls, stop the UART keep-alive
        /// thread, then drop the bridge; the UI is reset only if the bridge reports success.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null sender returns before any teardown.
            if (sender == null)
                return;
            // Make ToolStripMenuItem a generic item
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            string selection = item.Name;
            // Show the hour glass cursor, turning it off throughout exit paths.
            Cursor.Current = Cursors.WaitCursor;
            {
                m_views.CleanUp();
                Reset_HighLevelControls();
                gb_highlevelview.Enabled = false;
                UART_IsAlive_ThreadStop();

                if (m_rc.DisconnectBridge())
                {
                    toolStripStatusLabelConnection.Text = "No Connection";
                    statusStrip1.Refresh();
                    dgRegisters.Rows.Clear();
                    dgRegisters.Refresh();
                    dgvRegEdit.Rows.Clear();
                    dgvRegEdit.Refresh();
                    lblFirmwareVersion.Text = "0";

                    dgRegisters.Enabled = false;
                    dgvRegEdit.Enabled = false;

                    connectToolStripMenuItem.Enabled = true;
                    disconnectToolStripMenuItem.Enabled = false;
                    viewToolStripMenuItem.DropDown.Enabled = true;

                    loadCfgToolStripMenuItem.Enabled = false;
                    saveCfgToolStripMenuItem.Enabled = false;
                    applyConfigToolStripMenuItem.Enabled = false;

                    // Low Level Register I/O Control
                    tb_RegAddress.Text = "";
                    tb_RegValue.Text = "";
                    dumpToolStripMenuItem.Enabled = false;

                    // Close all views that are enabled.
                    foreach (ToolStripItem amenu in viewToolStripMenuItem.DropDownItems)
                    {
                        amenu.Enabled = false;
                    }

                    comboRegisterView.Enabled = false;
                    btnApply.Enabled = false;

                    // When the register edit panel had widened the form, the width shrinks by
                    // deltaRegEditWidth and the height is kept.
                    if (m_regEditViewOpen)
                    {
                        // Change just width back.
                        this.Size = new Size(this.Width - deltaRegEditWidth, this.Height);
                        m_regEditViewOpen = false;
                    }

                    lblConfigFile.Text = "None";
                    m_configPathToolTip.SetToolTip(lblConfigFile, lblConfigFile.Text);
                    // The local and UDP connection flags are cleared together and the UDP side
                    // sees "No View".
                    m_connected = false;
                    m_udp.isconnected = false;
                    m_udp.CurrentViewName = "No View";
                    gb_SingleRegisterControl.Enabled = false;
                }
                else
                {
                    // On a failed disconnect the error is shown and m_connected stays true, but
                    // views and high-level controls were already closed above.
                    ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to disconnect", true);
                    m_connected = true;
                }
                
            }

            Cursor.Current = Cursors.Default;
        }
        

        /// <summary>
        /// Valid rows are 0 to RowCount - 1, e.g. 0 to 9 for ten rows; -1 from a header click or an
        /// index past the end returns without changing m_currentRegName.
        /// </summary>
        private void UpdateFieldView(int rowforreg)
        {
            // Stay in bounds.
            if (rowforreg < 0 || rowforreg > dgRegisters.RowCount - 1)
            {
                return;
            }

            DataGridViewRow theRow = dgRegisters.Rows[rowforreg];
            char[] delimiterChars = { ' ' };

            // Remove anything appended after the address (like [REV0] or [REV1])
            String regName = theRow.Cells["Name"].Value.ToString().Split(delimiterChars)[0];

            // Make sure the row selected actually has a field view associated.
            if (m_rc != null)
            {
                // After m_rc updates the field view, each field row is marked read-only according
                // to m_rc, using the field name from the first cell cut at its first space.
                m_rc.UpdateFieldView(regName);

                //check if field readonly
                for (int iter = 0; iter < dgvRegEdit.RowCount; iter++)
                {
                    DataGridViewRow editrow = dgvRegEdit.Rows[iter];
                    DataGridViewCell cell = editrow.Cells[0];
                    string fieldname = cell.Value.ToString().Split(delimiterChars)[0];
                    bool ret = m_rc.IsFieldReadOnly(regName, fieldname);
                    editrow.ReadOnly = ret;
                    // Read-only fields get a light blue name and value cell; writable rows are
                    // left with the style they already have.
                    if (ret == true)
                    {
                        DataGridViewCellStyle cs = new DataGridViewCellStyle();
                        cs.BackColor = Color.LightBlue;
                        editrow.Cells[0].Style = cs;
                        editrow.Cells[1].Style = cs;
                    }
                }
            }
            else
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, String.Format("Err (2): {0} {1}", m_rc, regName), false);
            }

            // The register name is stored and Apply enabled even when m_rc is null and only the
            // error was printed.
            m_currentRegName = regName;
            btnApply.Enabled = true;
        }
        #endregion

        #region View add / remove handling

        // Called when View is selected from menu.
        private void ViewSelectHandler(object sender, EventArgs e)
        {
            // Opens the view named by the clicked item's Name, closing any open view first.
            if (sender == null)
                return;
            // Make ToolStripMenuItem a generic item
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            string viewName = item.Name;
            if (viewName == "Triangulation View")
            {
                // With chipid 1020 the Triangulation View is refused with a message.
                if (m_adux1020drv.chipid == 1020)
                {
                    MessageBox.Show("Triangulation View Only for ADPD103 Sensor");
                    return;
                }
            }
           
            if (viewName == null)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, String.Format("Err (3): {0}", viewName), false);
                return;
            }

            // Make sure to close views before selecting a different view.
            if (m_currentView != null)
            {
                m_views.CloseView(m_currentView, false);
            }

            // Unlike the UDP path, the view opens at the main window's own position, and on
            // success the View menu is disabled until CloseViewHandler re-enables it.
            if (m_views.OpenView(viewName, this, m_rc, new ClosingView(CloseViewHandler),
                            this.DesktopLocation.X, this.DesktopLocation.Y))
            {
                m_currentView = viewName;
                m_udp.CurrentViewName = m_currentView;
                viewToolStripMenuItem.DropDown.Enabled = false;
            }
            else
            {
                toolStripStatusError.Text = "Unable to open view " + viewName;
            }
        }

        /// <summary>
        /// Closing callback handed to every OpenView call; data carries the view name, and a null
        /// value is ignored.
        /// </summary>
        private void CloseViewHandler(object data)
        {
            if (data == null)
                return;
            String viewname = (string)data;
            // The view is closed, the status error cleared and the View menu enabled again, while
            // m_currentView keeps the old name.
            m_views.CloseView(viewname, false);
            toolStripStatusError.Text = "";
            viewToolStripMenuItem.DropDown.Enabled = true;
        }
        #endregion

    }

}
