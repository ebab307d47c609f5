/*
 * Event handlers for a WinForms view that plots gesture data with ZedGraph on a time tab and a
 * frequency tab. Closing the form, switching tabs and changing slot mode write view, tab and mode
 * names into the shared m_udp object. Raw-data files can be chosen for playback, which
 * checkFileValidity checks and leaves open past their header, or saved after the register settings
 * are written. Thread_Start runs SetDatasource on a worker thread, which polls DriverClass_22 once
 * a second and rebinds the channel combo box through ChangeFFTCmbSampleSelect on the UI thread,
 * and Thread_Stop ends that worker. Changes to channel, slot mode or FFT sample count clear
 * FFT_List.
 */
using System;
using System.Windows.Forms;
using DotNETRoutines;
using ZedGraph;
using Analog.Generic;
using Analog.NetworkDataTransfer;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Analog.NetworkTransferClass;
using Analog.ADUX1020Driver;
using Analog.CfgSupport;
using System.Reflection;
using System.ComponentModel.Composition;

namespace Analog.Views
{
    public partial class GestureXYIViewClass : TemplateViewClass, IViewsInterface
    {
        public enum APPLY_BUTTON
        {
            NONE,
            GESTURE_XYI,
            SETTINGS
        }

        /// <summary>
        /// A single shared instance, built when the type is first used, so the form's constructor
        /// runs at that point.
        /// </summary>
        private static readonly GestureXYIViewClass m_instance = new GestureXYIViewClass();

        /// <summary>
        /// Delegate signatures for handing work from another thread to the UI thread through
        /// Invoke; ChangeFFTCmbSampleSelectCallback is the one this file builds.
        /// </summary>
        delegate void UpdateGraphViewX1X2Y1Y2_Callback(uint dataX1, uint dataX2, uint dataY1, uint dataY2);
        delegate void UpdateGraphViewX1X2Y1Y2_X3X4Y3Y4_Callback(uint dataX1, uint dataX2, uint dataY1, uint dataY2, uint dataX3, uint dataX4, uint dataY3, uint dataY4);
        delegate void UpdateGraphViewX1X2Y1Y2_X3X4Y3Y4_X5X6Y5Y6_Callback(int dataX1, int dataX2, int dataY1, int dataY2, int dataX3, int dataX4, int dataY3, int dataY4, int dataX5, int dataX6, int dataY5, int dataY6 );
        private delegate void channel_checkBox_Callback();
        private delegate void ChangeFFTCmbSampleSelectCallback(int CurrMode);


        delegate void SetStatDataCallback(StatsClass sc_A,StatsClass sc_B);
        delegate void Manage_GroupboxCallback();
        delegate void checkOffsetEnableUpdate(bool enable);

        #region base template members override

        /// <summary>
        /// Unless m_finalDestroy is set, the close is cancelled and the form object lives on. In
        /// both cases m_udp is told no view is active and m_GraphViewCreated is cleared.
        /// </summary>
        private void GestureXYIViewClass_FormClosing(object sender, FormClosingEventArgs e)
        {
            //if form was just hidden, cancel destroy operation
            if (m_finalDestroy == false)
            {
                e.Cancel = true;
            }

            // These resets run even when the close was cancelled above.
            m_udp.CurrentViewName = "No View";
            m_udp.CurrentTabNameXYI = String.Empty;
            //set graph view flag flase, as the form is closed now
            m_GraphViewCreated = false;
        }
        #endregion base template members override

        /// <summary>
        /// Chooses the branch by the selected page's Text, so a page title other than the two
        /// checked here takes the error branch. That branch only logs, and the m_CurrentTabName
        /// from the last tab change is still copied to m_udp.
        /// </summary>
        private void tabXYIGraphControl_SelectedTabIndexChanged(object sender, System.EventArgs e)
        {
            if (String.Equals(this.tabXYIGraphControl.TabPages[this.tabXYIGraphControl.SelectedIndex].Text, "Time View"))
            {
                // The pane's Tag records which graph is now showing.
                zedgraphDataXY_timeGraph.GraphPane.Tag = "TimeGraph";
                m_CurrentTabName = "Time View";
                // The progress bar and status label are hidden on the time tab.
                toolStripProgressBar1.Visible = false;
                toolStripStatusLabel1.Visible = false;
            }            
            else if (String.Equals(this.tabXYIGraphControl.TabPages[this.tabXYIGraphControl.SelectedIndex].Text, "Frequency View"))
            {
                zedgraphDataXY_freqGraph.GraphPane.Tag = "FrequencyView";
                m_CurrentTabName = "Frequency View";
                //if fft frame update pending, resume back by making it visible
                if((toolStripProgressBar1.Value > 0) && (toolStripProgressBar1.Value < m_FrameUpdateRate))
                {                    
                    // The bar is shown again only while an update is partway: with
                    // m_FrameUpdateRate 100, a value of 40 shows it, while 0 or 100 leaves it
                    // hidden.
                    toolStripProgressBar1.Visible = true;
                }
            }
            else
            {
                ExceptionPrint.PrintError(this.GetType().Name, 
                    System.Reflection.MethodBase.GetCurrentMethod().Name, 
                    " Neither XYI nor X1X2Y1Y2 Graphing Selected", 
                    false);
            }
            // Shared with m_udp so the transfer side knows which tab is in front.
            m_udp.CurrentTabNameXYI = m_CurrentTabName;
        

        }

        /// <summary>
        /// Applies the min box to the time graph's Y axis only on Return. If anything throws, the
        /// box is reset to 0 and the axis min takes min_val, which is still 0 unless the conversion
        /// had already succeeded. Every key, not only Return, is marked handled.
        /// </summary>
        private void MinVal_KeyDown(object sender, KeyEventArgs e)
        {

                // Fallback minimum for the axis when the value cannot be read.
                double min_val = 0;

            

            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    min_val = Convert.ToDouble(NUDMinVal.Value);
                    zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.Min = min_val;
                }
            }
            catch
            {
                NUDMinVal.Value = 0;
                zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.Min = min_val;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Same pattern as MinVal_KeyDown for the maximum, with 10000 as the fallback for both the
        /// box and the axis.
        /// </summary>
        private void MaxVal_KeyDown(object sender, KeyEventArgs e)
        {
            double max_val = 10000;

            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    max_val = Convert.ToDouble(NUDMaxVal.Value);
                    zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.Max = max_val;
                }
            }
            catch
            {
                NUDMaxVal.Value = 10000;
                zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.Max = max_val;
            }

            e.Handled = true;
        }

        /// <summary>
        /// The channel configuration strip is enabled exactly while this box is checked.
        /// </summary>
        private void cbX1X2Y1Y2_CheckedChanged(object sender, EventArgs e)
        {
            toolStripChannelConfig.Enabled = cbX1X2Y1Y2.Checked;
        }
        #region UDP stuff
        /// <summary>
        /// Sets the UDP transfer checkbox from a state byte: 0 unchecks it, 1 checks it, and any
        /// other value leaves it alone. From a non-UI thread, m_udp.StreamDelValue is invoked on
        /// the UI thread with the same state instead.
        /// </summary>
        private void StreamRawDataUDP(byte state)
        {
            if (this.UDPTransferEnabled.InvokeRequired)
            {
                this.Invoke(m_udp.StreamDelValue, state);
            }
            else
            {
                if (state == 0)
                {
                    this.UDPTransferEnabled.CheckState = CheckState.Unchecked;
                }
                if (state == 1)
                {
                    this.UDPTransferEnabled.CheckState = CheckState.Checked;
                }
            }
        }
        #endregion UDP stuff

        private bool checkFileValidity()
        {
            // Reads the file line by line until a "[RAW DATA]" or "[Raw Data]" header appears.
            // Every line before the header adds to invalidlines, and totalLines is the whole
            // file's line count minus those lines. For example, a 1,000-line file with 40 lines
            // above the header gives totalLines 960. The reader stays open at the point where
            // reading stopped, so playback carries on from after the first data row was looked at.
            // A reader left from an earlier file is closed first, and so is the reader of a file
            // without the header.
            if (rawdataFile != null)
            {
                rawdataFile.Close();
            }
            invalidlines = 0;
            rawdataFile = new System.IO.StreamReader(playFileLocation);

            string line = null;
            // The 30-slot array is only a starting value; each Split below replaces it with an
            // array of the line's own length.
            int len = 0; string[] templine = new string[30];

            while ((line = rawdataFile.ReadLine()) != null)
            {
                Console.WriteLine(line);
                // The header must start the line and match one of the two spellings exactly.
                if (line.StartsWith("[RAW DATA]") || line.StartsWith("[Raw Data]"))
                {
                    //get total Lines
                    int lineCount = System.IO.File.ReadLines(playFileLocation).Count();
                    // After the header, blank lines are skipped and only the first non-blank line
                    // is split on tabs. Five fields count as slot A data and nine as slot AB, but
                    // cmb_modeselect is set only when the low byte of DriverClass.chipid is 22.
                    // Any other field count ends the scan with no change, and the method still
                    // returns true.
                    while ((line = rawdataFile.ReadLine()) != null)
                    {
                        if (line != "")
                        {
                            templine = line.Split('\t');
                            len = templine.Length;
                            if (len == 5)
                            {
                                //if 1022 6bytedata, check for slotselect
                                if ((DriverClass.chipid & 255) == 22)
                                {
                                    cmb_modeselect.Text = "Slot A";
                                }
                                break;
                            }
                            else if (len == 9)
                            {
                                //if 1022 6bytedata, check for slotselect
                                if ((DriverClass.chipid & 255) == 22)
                                {
                                    cmb_modeselect.Text = "Slot AB";
                                }
                                break;
                            }
                            else break;
                        }
                    }
                    totalLines = lineCount - invalidlines;
                    Console.WriteLine("Lines Count: " + totalLines);
                    // Reset after use, so the count has meaning only during a scan.
                    invalidlines = 0;
                    return true;
                }
                else
                {
                    invalidlines++;
                }
            }
            // No header anywhere in the file: the reader is closed and the file is rejected.
            rawdataFile.Close();
            return false;
        }

        /// <summary>
        /// Each of the three slot names is passed to uarttransferclass.SlotSelect and stored as
        /// current_mode on both DriverClass_22 and m_udp. Text matching none of them skips that,
        /// but OP_MODE_CFG is still refreshed and FFT_List still cleared.
        /// </summary>
        private void cmb_modeselect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(cmb_modeselect.Text == "Slot A")
            {
                uarttransferclass.SlotSelect("Slot A");
                // Repaints the form at once, before the mode strings are stored.
                Refresh();    

                DriverClass_22.current_mode = "Slot A";
                m_udp.current_mode = "Slot A";
            }
            else if(cmb_modeselect.Text == "Slot B")
            {
                uarttransferclass.SlotSelect("Slot B");
                Refresh();

                DriverClass_22.current_mode = "Slot B";
                m_udp.current_mode = "Slot B";
            }
            else if(cmb_modeselect.Text == "Slot AB")
            {
                uarttransferclass.SlotSelect("Slot AB");
                Refresh();

                DriverClass_22.current_mode = "Slot AB";
                m_udp.current_mode = "Slot AB";

            }
            // Update the OP_MODE_CFG Register to the new Mode (Slot A, B, AB), by finding the index of OP_MODE_CFG
            List<string> RegnameTemp = m_rc.m_regBindingList.GetRegNames();
            // Linear search by name for OP_MODE_CFG, so that register shows the new mode. It
            // relies on GetRegNames returning one name per binding-list entry in the same order;
            // only the first match is refreshed, and nothing is refreshed if the name is absent.
            for (int tempindex = 0; tempindex < m_rc.m_regBindingList.Count; tempindex++)
            {
                if (RegnameTemp[tempindex] == "OP_MODE_CFG")
                {
                    m_rc.DoBindingListRegisterRefresh(tempindex);
                    break;
                }
            }
            //Initialize the FFT List Clear
            FFT_List.Clear();
        }


        /// <summary>
        /// This method spawns the GestureXYI thread. This GestureXYI thread keeps the
        /// channel selection in the plot window in step with the current slot mode
        /// </summary>
        public bool Thread_Start()
        {
            try
            {
                // The lambda runs SetDatasource, whose loop has no exit, so the thread lasts until
                // Thread_Stop ends it.
                m_threadDelegate = new ThreadStart(() => { SetDatasource(); });
                m_workerThread = new System.Threading.Thread(m_threadDelegate);
                m_workerThread.Start();
                // Priority is set after Start, so the thread may run briefly at normal priority.
                m_workerThread.Priority = ThreadPriority.Lowest;
                return true;
            }
            catch (Exception e)
            {
                // A failure to create or start the thread is logged and the method returns false.
                ExceptionPrint.PrintException(
                    this.GetType().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    e.Message,
                    false);
            }
            return false;
        }

        /// <summary>
        /// This method is used to stop the GestureXYI thread
        /// </summary>
        public bool Thread_Stop()
        {
            // Waits up to 600 ms for the worker. Because SetDatasource never returns by itself,
            // the wait usually times out, and the thread is then aborted and joined with no time
            // limit.
            if (m_workerThread != null)
            {
                if (m_workerThread.Join(600) == false)
                {
                    ExceptionPrint.PrintError(
                        this.GetType().Name,
                        System.Reflection.MethodBase.GetCurrentMethod().Name,
                        "m_workerThread.Join(TO) == false",
                        false);
                    m_workerThread.Abort();
                    m_workerThread.Join();
                }
                // Clearing the field lets a later Thread_Start make a fresh thread, and makes a
                // second Thread_Stop take the false branch.
                m_workerThread = null;
                return true;
            }
            else
            {
                ExceptionPrint.PrintError(
                    this.GetType().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    "m_workerThread != null",
                    false);
                Console.WriteLine("Stop() method catched");
            }
            return false;
        }

        /// <summary>
        /// Checks once a second whether DriverClass_22.slotmode_selectedindex differs from the
        /// cached slotmode_selectedindex. A change is cached first and then pushed to the combo
        /// box, so each new mode is applied once, up to about a second after it happens.
        /// </summary>
        public void SetDatasource()
        {
            while (true)
            {
                //If slotmode is already not up to date with the DriverClass_22 slotmode, only then get into the process
                if (slotmode_selectedindex != DriverClass_22.slotmode_selectedindex)
                {
                    slotmode_selectedindex = DriverClass_22.slotmode_selectedindex;
                    ChangeFFTCmbSampleSelect(slotmode_selectedindex);
                }
                System.Threading.Thread.Sleep(1000);
            }
        }
        
        public void ChangeFFTCmbSampleSelect(int CurrMode)
        {
            // Check if this control, in another thread, requests this call,
            // before doing work. If so, create a delegate for this thread
            // to invoke itself to do the work.
            //https://msdn.microsoft.com/en-us/library/ms171728(v=vs.110).aspx
            if (this.cmb_ChannelSelect.InvokeRequired)
            {
                ChangeFFTCmbSampleSelectCallback d = new ChangeFFTCmbSampleSelectCallback(ChangeFFTCmbSampleSelect);
                this.Invoke(d, new object[] { CurrMode });
            }
            else
            {
                // BSSLOTLIST is told to re-read its values and metadata before the combo box gets
                // a new list.
                BSSLOTLIST.ResetBindings(true);
                // Each FAST mode uses the same list as its plain mode; SLOTAFAST, for example,
                // binds SLOTA. The plain, SUM, DI and DIB groups each have their own A, B and AB
                // lists. A mode with no case leaves the DataSource unchanged, but FFT_List is
                // still cleared.
                switch (CurrMode)
                {
                    case (int)Constants.SlotModeConstants.SLOTA:
                        {
                            cmb_ChannelSelect.DataSource = SLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SLOTB:
                        {
                            cmb_ChannelSelect.DataSource = SLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SLOTAB:
                        {
                            cmb_ChannelSelect.DataSource = SLOTAB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SLOTAFAST:
                        {
                            cmb_ChannelSelect.DataSource = SLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SLOTBFAST:
                        {
                            cmb_ChannelSelect.DataSource = SLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SLOTABFAST:
                        {
                            cmb_ChannelSelect.DataSource = SLOTAB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SUMSLOTA:
                        {
                            cmb_ChannelSelect.DataSource = SUMSLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SUMSLOTB:
                        {
                            cmb_ChannelSelect.DataSource = SUMSLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SUMSLOTAB:
                        {
                            cmb_ChannelSelect.DataSource = SUMSLOTAB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SUMSLOTAFAST:
                        {
                            cmb_ChannelSelect.DataSource = SUMSLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SUMSLOTBFAST:
                        {
                            cmb_ChannelSelect.DataSource = SUMSLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.SUMSLOTABFAST:
                        {
                            cmb_ChannelSelect.DataSource = SUMSLOTAB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DISLOTA:
                        {
                            cmb_ChannelSelect.DataSource = DISLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DISLOTB:
                        {
                            cmb_ChannelSelect.DataSource = DISLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DISLOTAB:
                        {
                            cmb_ChannelSelect.DataSource = DISLOTAB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DISLOTAFAST:
                        {
                            cmb_ChannelSelect.DataSource = DISLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DISLOTBFAST:
                        {
                            cmb_ChannelSelect.DataSource = DISLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DISLOTABFAST:
                        {
                            cmb_ChannelSelect.DataSource = DISLOTAB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DIBSLOTA:
                        {
                            cmb_ChannelSelect.DataSource = DIBSLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DIBSLOTB:
                        {
                            cmb_ChannelSelect.DataSource = DIBSLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DIBSLOTAB:
                        {
                            cmb_ChannelSelect.DataSource = DIBSLOTAB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DIBSLOTAFAST:
                        {
                            cmb_ChannelSelect.DataSource = DIBSLOTA;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DIBSLOTBFAST:
                        {
                            cmb_ChannelSelect.DataSource = DIBSLOTB;
                            break;
                        }
                    case (int)Constants.SlotModeConstants.DIBSLOTABFAST:
                        {
                            cmb_ChannelSelect.DataSource = DIBSLOTAB;
                            break;
                        }
                }
                FFT_List.Clear();
            }
        }

        /// <summary>
        /// Checking the box opens a file dialog in the program's folder. A cancel, an extension
        /// other than .txt, or a file without a raw-data header all uncheck the box again. Only a
        /// file that passes checkFileValidity leaves filePlayCheck true with playFileLocation set.
        /// </summary>
        private void cbPlayFile_CheckedChanged_1(object sender, EventArgs e)
        {
            if(cbPlayFile.Checked == true)
            {
                #region Play File
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                open.FilterIndex = 1;
                open.RestoreDirectory = true;
                open.DefaultExt = "txt";
                open.InitialDirectory = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                if (open.ShowDialog() == DialogResult.OK)
                {
                    string fileName = open.FileName;

                    //check for file type txt
                    string fileExtn = System.IO.Path.GetExtension(fileName);
                    // Compared in lower case, so a file ending in .TXT is accepted.
                    if(fileExtn.ToLower() != ".txt")
                    {
                        MessageBox.Show("Invalid Rawdata file, Please use .txt file");
                        cbPlayFile.Checked = false;
                        return;
                    }

                    // Must be set before checkFileValidity, which opens the file from this field.
                    playFileLocation = open.FileName;

                    filePlayCheck = checkFileValidity();

                    // On an invalid file the checkbox is cleared, and filePlayCheck stays false
                    // so no playback happens.
                    if (filePlayCheck == false)
                    {
                        MessageBox.Show("Invalid Rawdata file. Please use the file that is saved using 'Save Raw Data to file' Option.");
                        // Unchecking here raises this handler again, and the else branch clears
                        // filePlayCheck and the status text.
                        cbPlayFile.Checked = false;
                        return;
                    }
                }
                else
                {
                    filePlayCheck = false;
                    cbPlayFile.Checked = false;
                    return;
                }
                #endregion Play File
            }
            else
            {
                // Reached on a user uncheck and on each re-entry from the branches above. Setting
                // Checked to false while it is already false raises no further event.
                filePlayCheck = false;
                cbPlayFile.Checked = false;
                ssTemplateViewText.Text = "";
                return;
            }
        }

        #region cbSaveRawData

        /// <summary>
        /// Checking the box offers a file in an ADPD103Logs folder under the user's documents
        /// folder, creating the folder if needed. The file name comes from the clock, so 14:30:15
        /// gives ADPDlog143015.txt.
        /// </summary>
        private void cbSaveRawData_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbSaveRawData.Checked == true)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.DefaultExt = "txt";

                string LogPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ADPD103Logs";
                if (!Directory.Exists(LogPath))
                {
                    DirectoryInfo Folder = Directory.CreateDirectory(LogPath);
                }
                saveFileDialog.InitialDirectory = LogPath;          // Store the raw data files to the ADPD103Logs directory (created in case the directory does not already exist.

                //Give Temporary name ADPD and save file as
                saveFileDialog.FileName = "ADPDlog" + System.DateTime.Now.ToString("HHmmss") + ".txt";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The register data is written to the chosen file first. collectRawData turns
                    // on only if that write succeeds; if it fails, the box stays checked with
                    // collection off.
                    if (m_cfgsupport.SaveRegData(saveFileDialog.FileName) == true)
                    {
                        currentRawfilePath = saveFileDialog.FileName;  // Save file path of Raw Data file

                        collectRawData = true;
                    }
                    else
                    {
                        collectRawData = false;
                        ExceptionPrint.PrintError(this.GetType().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    "Unable to Save Reg Data",
                    true);
                    }
                }
                else
                {
                    // Unchecking after a cancelled dialog re-enters this handler, whose last
                    // branch clears collectRawData as well.
                    cbSaveRawData.Checked = false;
                    collectRawData = false;
                }
            }
            else if (cbSaveRawData.Checked == false)
            {
                collectRawData = false;
            }
        }
        #endregion


        /// <summary>
        /// With auto scale off, both limit boxes are enabled and their values set the time graph's
        /// Y axis. With it on, the boxes are disabled and ZedGraph picks both limits. Before that,
        /// a box whose value fails to convert is reset to 0 for min or 10000 for max.
        /// </summary>
        private void X1X2Y1Y2AutoScaleEnable_CheckedChanged_1(object sender, EventArgs e)
        {
            if (X1X2Y1Y2AutoScaleEnable.Checked == false)
            {
                NUDMinVal.Enabled = true;
                NUDMaxVal.Enabled = true;
            }
            else
            {
                NUDMinVal.Enabled = false;
                NUDMaxVal.Enabled = false;
            }

            try
            {
                Convert.ToDouble(NUDMinVal.Value);
            }
            catch
            {
                NUDMinVal.Value = 0;
            }

            try
            {
                Convert.ToDouble(NUDMaxVal.Value);
            }
            catch
            {
                NUDMaxVal.Value = 10000;
            }

            if (X1X2Y1Y2AutoScaleEnable.Checked == false)
            {
                zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.Min = Convert.ToDouble(NUDMinVal.Value);
                zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.Max = Convert.ToDouble(NUDMaxVal.Value);
            }
            else
            {
                zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.MaxAuto = true;
                zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.MinAuto = true;
            }

        }
        #region XYI Panes
        /// <summary>
        /// Adds nothing to the base refresh.
        /// </summary>
        protected override bool RefreshViewControl()
        {
            return base.RefreshViewControl();
        }
        #endregion XYI Panes

        /// <summary>
        /// Left empty, so LED current updates sent to this view change nothing.
        /// </summary>
        protected override void ledcurrentUpdate(string ledCurrent)
        {

        }

        public void UpdateDevce_new_Registers()
        {

        }

        #region ADPD103 Configurations

        /// <summary>
        /// A new channel clears FFT_List.
        /// </summary>
        private void cmb_ChannelSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            FFT_List.Clear();
        }
        private void num_sampfrequency_ValueChanged(object sender, EventArgs e)
        {
        }
        #region ADPD103 Drive/PD/Fs Configurations
        private void cmb_decrate_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void trb_led1_ValueChanged(object sender, EventArgs e)
        {
        }
        private void cmb_ledcoarse1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void cmb_ledscalefactor1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void trb_led1_MouseLeave(object sender, EventArgs e)
        {
        }
        private void led2_final_current_change()
        {
        }
        private void trb_led2_ValueChanged(object sender, EventArgs e)
        {
        }
        private void cmb_ledcoarse2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void cmb_ledscalefactor2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void trb_led2_MouseLeave(object sender, EventArgs e)
        {
        }
        private void trb_led3_ValueChanged(object sender, EventArgs e)
        {
        }
        private void cmb_ledcoarse3_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void cmb_ledscalefactor3_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion ADPD103/ADPD105 Drive/PD/Fs Configurations


        #region Other Methods


        private void zedgraphDataXY_timeGraph_Scroll(object sender, ScrollEventArgs e)
        {
            Console.WriteLine("");
        }

        private void zedgraphDataXY_timeGraph_MouseWheel(object sender, MouseEventArgs e)
        {
            
        }
        private void zedgraphDataXY_timeGraph_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {            
            
        }

        private void GestureXYIViewClass_Load(object sender, EventArgs e)
        {

        }

        #endregion Other Methods

        /// <summary>
        /// Sets the wait cursor and restores the default straight away, with no work between them.
        /// </summary>
        private void btn_apply_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Counts under 100 show a message and are raised to 100. Setting Value raises this handler
        /// again, and that nested call sees 100. SAMPLECOUNT then sizes positiveFreq and a new
        /// window array of type WndType: 256 samples gives a 256-element positiveFreq. FFT_List is
        /// cleared so stored data does not mix old and new lengths.
        /// </summary>
        private void num_FFTSamples_ValueChanged(object sender, EventArgs e)
        {
            if(num_FFTSamples.Value < 100)
            {
                System.Windows.Forms.MessageBox.Show("Invalid FFT Sample Counts\nMinimum allowable count is 100");
                num_FFTSamples.Value = 100;
            }

            SAMPLECOUNT = (int)num_FFTSamples.Value;
            positiveFreq = new double[SAMPLECOUNT];
            //intializing the window array
            wnd_data = DotNETRoutines.Signal.GetWindowArray(SAMPLECOUNT, WndType);

            //Initialize the FFT List Clear
            FFT_List.Clear();
        }
        #endregion ADPD103 Configurations

        protected override void UpdateDeviceRegisters()
        {

        }
        private void tb_final_led1_TextChanged(object sender, EventArgs e)
        {

        }

        private void NUDMinVal_ValueChanged(object sender, EventArgs e)
        {
            // Keeps min strictly below max: a min of 500 against a max of 500 becomes 499. Setting
            // Value raises this handler again with the corrected number.
            if (NUDMinVal.Value >= NUDMaxVal.Value)
            {
                NUDMinVal.Value = NUDMaxVal.Value - 1;
            }
            // The axis follows the box only while auto scale is off.
            if (X1X2Y1Y2AutoScaleEnable.Checked == false)
            {
                DataXYPane.YAxis.Scale.Min = Convert.ToDouble(NUDMinVal.Value);
            }

        }

        /// <summary>
        /// Caps max at uint.MaxValue; otherwise keeps it above min, so a max of 150 with a min of
        /// 200 becomes 201.
        /// </summary>
        private void NUDMaxVal_ValueChanged(object sender, EventArgs e)
        {
            if (NUDMaxVal.Value > uint.MaxValue)
            {
                NUDMaxVal.Value = uint.MaxValue;
            }
            else if (NUDMaxVal.Value <= NUDMinVal.Value)
            {
                NUDMaxVal.Value = NUDMinVal.Value + 1;
            }

            if (X1X2Y1Y2AutoScaleEnable.Checked == false)
            {
                DataXYPane.YAxis.Scale.Max = Convert.ToDouble(NUDMaxVal.Value);
            }
        }

        /// <summary>
        /// Only enforces the lower bound of 50; nothing else is updated here.
        /// </summary>
        private void num_timegraphCount_ValueChanged(object sender, EventArgs e)
        {
            /*Time domain sample counts needs to be minimum of 50    
                 */
            if (num_timegraphCount.Value < 50)
            {
                System.Windows.Forms.MessageBox.Show("Invalid Sample Counts\nMinimum allowable count is 50");
                num_timegraphCount.Value = 50;
            }
        }

        private void num_FFTSamples_Enter(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Return moves focus to the tab control. Leaving a NumericUpDown commits typed text, which
        /// raises num_FFTSamples_ValueChanged if the number changed.
        /// </summary>
        private void num_FFTSamples_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                tabXYIGraphControl.Focus();
            }
        }
    }
}
