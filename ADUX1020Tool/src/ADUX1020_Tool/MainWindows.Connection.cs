/*
 * Connects the form to an evaluation board over a UART bridge, loads the register map, and keeps
 * the register grids, high-level controls and menus in step with the connection state. Both
 * connect paths, UartBridgeConnect and BridgeConnectHandler, run the same sequence:
 * m_rc.ConnectBridge, a check of the UART form-closed flag, ApplyToolConfig, initXMLRegData, then
 * enabling controls and binding the register lists. Each failed step clears m_connected and
 * m_connectedBridgeName before returning. BridgeConnectHandler also starts a keep-alive thread
 * that polls the port once a second and calls Disconnect when the port drops; Disconnect marshals
 * itself onto the UI thread. A grid edit passes from the validating handler to CellEndEdit through
 * the shared editValue field, and is then written over I2C and read back into the bound row.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Management;
using System.Globalization;
using System.Drawing;
using ADPD103_Tool.Properties;
using System.Threading;
using Analog.Register;
using Analog.Generic;


namespace ADUX1020_Tool
{
    public partial class MainWindows : Form
    {
        /// Synchronizes the register list with clock sync results.
        private void UpdateClockCalResults()
        {
            // Each register is read by name and the same value is set again straight away,
            // oscillator and access registers first, then sampling, averaging and FIFO settings.
            // Only the call order is fixed here. Nothing checks that a name exists in the register
            // map.
            int reg_val;

            reg_val = m_rc.I2CGetRegisterValue("OS32M_CAL_OUT", false);
            m_rc.I2CSetRegisterValue("OS32M_CAL_OUT", reg_val);
            reg_val = m_rc.I2CGetRegisterValue("OSC32K", false);
            m_rc.I2CSetRegisterValue("OSC32K", reg_val);
            reg_val = m_rc.I2CGetRegisterValue("OSC32M_TRIM", false);
            m_rc.I2CSetRegisterValue("OSC32M_TRIM", reg_val);
            reg_val = m_rc.I2CGetRegisterValue("ACCESS_CTRL", false);
            m_rc.I2CSetRegisterValue("ACCESS_CTRL", reg_val);
            reg_val = m_rc.I2CGetRegisterValue("TEST_MODE", false);
            m_rc.I2CSetRegisterValue("TEST_MODE", reg_val);
            

            reg_val = m_rc.I2CGetRegisterValue("SAMPLING_FREQ", false);
            m_rc.I2CSetRegisterValue("SAMPLING_FREQ", reg_val);
            reg_val = m_rc.I2CGetRegisterValue("INT_AVG_MODE", false);
            m_rc.I2CSetRegisterValue("INT_AVG_MODE", reg_val);
            reg_val = m_rc.I2CGetRegisterValue("FIFO_LENGTH", false);
            m_rc.I2CSetRegisterValue("FIFO_LENGTH", reg_val);
        }

        /// <summary>
        /// Connects with the fixed name "UART Bridge". Unlike BridgeConnectHandler, it starts no
        /// keep-alive thread, leaves the m_udp flags untouched, calls ApplyToolConfig before the
        /// form-closed check, and ends by running clock calibration instead of loading a default
        /// configuration.
        /// </summary>
        private void UartBridgeConnect()
        {
            string conn_name = "UART Bridge";
            // These three values and the UID match the ones BridgeConnectHandler passes to
            // ConnectBridge; keep both sets the same when changing either.
            int dev_addr = 47;
            int delay = 400;
            long UID = 6946082451443094626;
            // The trace setting is read once, at connect time; later toggles reach the bridge
            // through traceToolStripMenuItem_Click setting m_rc.TraceBridge.
            bool trace = traceToolStripMenuItem.Checked;
            
            //Connect to sdp board
            if (m_rc.ConnectBridge(conn_name, (byte)dev_addr, delay, UID, trace) == false)
            {
                // After logging, the state is cleared so that watcher_EventRemoved finds no bridge
                // name and returns without acting.
                ExceptionPrint.PrintError(this.GetType().Name,
                                          MethodInfo.GetCurrentMethod().Name,
                                          "Unable to connect",
                                          false);
                MessageBox.Show("No Target found");

                m_connectedBridgeName = null;
                m_connected = false;
                return;
            }
            // ApplyToolConfig fills the platform, firmware and device labels, unless
            // uarttransferclass.Play_clicked is set, in which case it returns at once.
            ApplyToolConfig();
            // The wait cursor goes up only after ConnectBridge has returned, and each later early
            // return puts back the default cursor.
            Cursor.Current = Cursors.WaitCursor;

            // If the UART form was closed during the connect, the bridge is torn down and the flag
            // is cleared, so the next attempt does not see a stale close.
            if (uarttransferclass.is_UartFormClosed == true)
            {
                m_rc.DisconnectBridge();
                m_connectedBridgeName = null;
                m_connected = false;
                Cursor.Current = Cursors.Default;
                uarttransferclass.is_UartFormClosed = false;
                return;
            }
            // Without the register XML data no grid can be bound, so the bridge is disconnected
            // and the method stops before any control is enabled.
            if (initXMLRegData() == false)
            {
                m_rc.DisconnectBridge();
                m_connectedBridgeName = null;
                m_connected = false;
                Cursor.Current = Cursors.Default;
                return;
            }

            //Update controls
            toolStripStatusLabelConnection.Text = conn_name;
            statusStrip1.Refresh();
            connectToolStripMenuItem.Enabled = false;
            disconnectToolStripMenuItem.Enabled = true;
            viewToolStripMenuItem.DropDown.Enabled = true;
            dgRegisters.Enabled = true;
            gb_highlevelview.Enabled = true;

            //Add the bridge supported views to the list
            AddToRegisterViewList(m_rc.GetListofViews);

            //Search for views  update register controls.
            string selected_view = (string)comboRegisterView.SelectedItem;
            // Builds the register grid for whatever view the combo holds right after
            // AddToRegisterViewList. The combo is forced to index 0 further down.
            m_rc.UpdateRegisterView (selected_view, true);

            loadCfgToolStripMenuItem.Enabled = true;
            saveCfgToolStripMenuItem.Enabled = true;
            comboRegisterView.Enabled = true;
            dumpToolStripMenuItem.Enabled = true;
            foreach (ToolStripItem dropdownitem in viewToolStripMenuItem.DropDownItems)
            {
                dropdownitem.Enabled = true;
            }

            // The field grid binds straight to m_rc's field list, so later changes to that list
            // show up without rebinding.
            dgvRegEdit.DataSource = m_rc.m_fieldBindingList;
            dgvRegEdit.Enabled = true;
            
            //Select the first item of comboRegisterView and setup datasource for dgRegisters grid
            comboRegisterView.SelectedIndex = 0;
           

            //Update 
            UpdateFieldView(0);
            // The connected flag and bridge name are set only after every earlier step has
            // succeeded. optionsToolStripMenuItem_Click reads m_connected when opening the options
            // form.
            m_connected = true;
            m_connectedBridgeName = conn_name;
            //Run clock calibration on connect
            
                if (uarttransferclass.ClockCalibration())
                {
                    // Only a successful calibration copies the oscillator and sampling registers
                    // back through UpdateClockCalResults.
                    UpdateClockCalResults();
                }
                else
                {
                    // A failed calibration is reported, but the connection stays up and every
                    // control enabled above stays enabled.
                    MessageBox.Show("Clock Calibration Failed..");
                }
                Cursor.Current = Cursors.Default;

            
        }

         /// <summary>
         /// sender is cast to a menu item and its Name picks the connection type. If the cast or
         /// the Name read throws, for example on the UDP path, the catch leaves conn_menu_name
         /// empty and the UDP_Connect flag decides.
         /// </summary>
         private void BridgeConnectHandler(object sender, EventArgs e)
         {
             string conn_menu_name="";

             Cursor.Current = Cursors.WaitCursor;
             try
             {
                 ToolStripMenuItem m = (ToolStripMenuItem)sender;
                 conn_menu_name = m.Name;
             }
             catch  
             {
                 Console.WriteLine("connecting via UDP");
             }
             // "Auto Connect", or UDP_Connect being true, maps to "UART Bridge" with AUTO_CONNECT,
             // and "Select Port" maps to "UART Bridge" with SELECT_PORT. Any other name goes to
             // ConnectBridge unchanged and leaves m_ConnectType as it was. Example: a menu item
             // named "Select Port" gives conn_menu_name "UART Bridge" and SELECT_PORT.
             if (conn_menu_name == "Auto Connect" || UDP_Connect)
             {
                 conn_menu_name = "UART Bridge";
                 uarttransferclass.m_ConnectType =Analog.NetworkTransferClass.UARTTransferClass.ConnectionType.AUTO_CONNECT;
             }

             else if (conn_menu_name == "Select Port")
             {
                 conn_menu_name = "UART Bridge";
                  uarttransferclass.m_ConnectType =Analog.NetworkTransferClass.UARTTransferClass.ConnectionType.SELECT_PORT;
              }
             int dev_addr = 47;
             int delay = 400;
             long UID = 6946082451443094626;
             bool trace = traceToolStripMenuItem.Checked;


             //Connect to SDP
             if (m_rc.ConnectBridge(conn_menu_name, (byte)dev_addr, delay, UID, trace) == false)
             {
                 ExceptionPrint.PrintError(this.GetType().Name,
                                           MethodInfo.GetCurrentMethod().Name,
                                           "Unable to connect",
                                           false);
                 // The message depends on the connect type. Only AUTO_CONNECT also clears
                 // m_udp.is_TargetConnected, so the UDP side stops treating the target as present.
                 if (uarttransferclass.m_ConnectType == Analog.NetworkTransferClass.UARTTransferClass.ConnectionType.AUTO_CONNECT)
                 {
                     m_udp.is_TargetConnected = false;
                     m_udp.is_connecting = false;
                     MessageBox.Show("Target not found\nCheck connections or Reset target");
                 }
                 else if (uarttransferclass.m_ConnectType == Analog.NetworkTransferClass.UARTTransferClass.ConnectionType.SELECT_PORT)
                 { MessageBox.Show("Select the Proper COM Port and Click Connect"); }
                 Cursor.Current = Cursors.Default;
                 // is_connecting is cleared on every exit of this method, success included, so the
                 // UDP side can start a new attempt.
                 m_udp.is_connecting = false;
                 m_connectedBridgeName = null;
                 m_connected = false;
                 return;
             }
             if (uarttransferclass.is_UartFormClosed == true)
             {
                 m_rc.DisconnectBridge();
                 m_connectedBridgeName = null;
                 m_connected = false;
                 m_udp.is_connecting = false;
                 Cursor.Current = Cursors.Default;
                 uarttransferclass.is_UartFormClosed = false;
                 return;
             }
             // The keep-alive thread starts before register data is loaded. The failure path below
             // stops it and disconnects the bridge.
             UART_IsAlive_ThreadStart();
             // Device information is read while the keep-alive thread is already polling the port.
             ApplyToolConfig();
             //Initial Register DataBinding
             if (initXMLRegData() == false)
             {
                 // UDP_Connect is reset only on this failure path in this method, so a later menu
                 // connect is not forced into AUTO_CONNECT by a stale flag.
                 UART_IsAlive_ThreadStop();
                 m_rc.DisconnectBridge();
                 m_connectedBridgeName = null;
                 m_connected = false;
                 m_udp.is_connecting = false;
                 UDP_Connect = false;
                 Cursor.Current = Cursors.Default;
                 return;
             }

             //Update controls
             toolStripStatusLabelConnection.Text = conn_menu_name;
             statusStrip1.Refresh();
             connectToolStripMenuItem.Enabled = false;
             disconnectToolStripMenuItem.Enabled = true;
             viewToolStripMenuItem.DropDown.Enabled = true;
             // The single-register box is enabled here but not in UartBridgeConnect; Disconnect
             // disables it again.
             gb_SingleRegisterControl.Enabled = true;
             dgRegisters.Enabled = true;
             gb_highlevelview.Enabled = true;

             //Add the bridge supported views to the list
             AddToRegisterViewList(m_rc.GetListofViews);

             //Update dgRegister Grid
             string selected_view = (string)comboRegisterView.SelectedItem;
             m_rc.UpdateRegisterView(selected_view, true);
             
             loadCfgToolStripMenuItem.Enabled = true;
             saveCfgToolStripMenuItem.Enabled = true;
             comboRegisterView.Enabled = true;
             dumpToolStripMenuItem.Enabled = true;
             foreach (ToolStripItem dropdownitem in viewToolStripMenuItem.DropDownItems)
             {
                   dropdownitem.Enabled = true;
             }
             dgvRegEdit.DataSource = m_rc.m_fieldBindingList;
             dgvRegEdit.Enabled = true;

             // Column 0 holds the register name and is locked; column 1 holds the value and stays
             // editable for dgRegisters_CellValidating. If the grid has fewer columns, the index
             // throws, the error is logged and the connect carries on.
             try
             {
                 dgRegisters.Columns[0].ReadOnly = true;
                 dgRegisters.Columns[1].ReadOnly = false;
             }
             catch (Exception e1) 
             {
                     ExceptionPrint.PrintException(GetType().Name, 
                                                 MethodBase.GetCurrentMethod().Name, 
                                                 e1.Message, 
                                                 false);
             }
             // Called after AddToRegisterViewList has filled the combo. With an empty list, index
             // 0 would be out of range.
             comboRegisterView.SelectedIndex = 0;
           
             //Update controls

             UpdateFieldView(0);
             m_connected = true;
             m_connectedBridgeName =  conn_menu_name;
             // All three m_udp flags are set only here, after the grids are bound and the views
             // refreshed.
             m_udp.isconnected = true;
             m_udp.is_connecting = false;
             m_udp.is_TargetConnected = true;
             // A default configuration is loaded by file name right after connecting. The
             // binding-list refresh and RefreshViewControl that follow make the grids show the
             // loaded values.
             AutoLoadConfig("Finger_PPG_default.dcfg");
             m_rc.DoBindingListRefresh();
             RefreshViewControl();
             Cursor.Current = Cursors.Default;
         }
        
        /// <summary>
        /// Each call creates a new thread and overwrites the field, so UART_IsAlive_ThreadStop acts
        /// only on the most recently started one. Lowest priority keeps the once-a-second poll
        /// behind the UI thread.
        /// </summary>
        private void UART_IsAlive_ThreadStart()
        {
            UART_IsAlive_ThreadInstance = new Thread(() => UART_IsAlive_Thread_Main());
            UART_IsAlive_ThreadInstance. Priority = ThreadPriority.Lowest;
            UART_IsAlive_ThreadInstance.Start();
        }

        private void UART_IsAlive_ThreadStop()
        {
            // Precondition: UART_IsAlive_ThreadStart must have set UART_IsAlive_ThreadInstance.
            // Both the connect failure path and Disconnect call this.
            UART_IsAlive_ThreadInstance.Abort();
        }
        /// <summary>
        /// Polls the port once per second and publishes each result into
        /// m_cfgsupport.BridgeConnectionStatus. The loop exits on the first false result, and the
        /// thread then ends; nothing but the next connect starts a new one.
        /// </summary>
        private void UART_IsAlive_Thread_Main()
        {
            bool UART_Port_Status;
            while (true)
            {
                UART_Port_Status = uarttransferclass.UART_IsAlive_Thread();
                m_cfgsupport.BridgeConnectionStatus = UART_Port_Status;
                if (UART_Port_Status == false)
                {
                    Console.WriteLine("//////////////////////////" + UART_Port_Status);
                    break;
                }
                Thread.Sleep(1000);

            }
            // is_MainFormClosed is set in MainWindows_FormClosing before cleanup begins, so a port
            // that drops during shutdown does not trigger Disconnect. Disconnect is called from
            // this worker thread and re-invokes itself on the UI thread.
            if (UART_Port_Status == false&&!is_MainFormClosed)
            {
                Disconnect();
            }
        } 

        /// <summary>
        /// Only resets the view combo to its first entry. Any regrid follows from whatever the
        /// combo's selection handler does.
        /// </summary>
        public void UpdateRegisterList()
        {
            //Select the first item and setup datasource
            comboRegisterView.SelectedIndex = 0;
        }
        /// <summary>
        /// Shutdown order: save options, stop the updater's background work, clean up the views,
        /// shut down the UDP side, destroy the UART clients, then exit the message loop. It returns
        /// true on every path.
        /// </summary>
        private bool  ExitApplication()
        {
            Cursor.Current = Cursors.WaitCursor;
            // AutoUpdate and the other option values changed from the menu are written to disk
            // only by this Save call.
            Options.Default.Save();
            autoUpdater.AbortBW();

            //Inform other ViewHandle Classes to CleanUp.
            m_views.CleanUp();
            
            //Inform UDP listener, UdpSendZeroPacket
            m_udp.Shutdown();

            uarttransferclass.DestroyClients();

            Application.Exit();
            Cursor.Current = Cursors.Default;
            return true;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu path does not set is_MainFormClosed. Application.Exit raises FormClosing,
            // which sets the flag and runs ExitApplication a second time.
            ExitApplication();
        }

        private void MainWindows_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is set before cleanup so the keep-alive thread does not call Disconnect on
            // a closing form. Application.Exit raises FormClosing again, and under Mono it has no
            // guard against that re-entry: the second pass returns here.
            if (is_MainFormClosed) return;
            is_MainFormClosed = true;
            ExitApplication();
        }

        /// <summary>
        /// Accepts only files whose extension is ".dcfg", compared case-insensitively. The file
        /// then goes through IsValidFile, LoadDevCfg and ApplyDevCfg in that order. On success the
        /// label shows the file name and the tooltip shows the full path.
        /// </summary>
        private void loadCfgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Kept so that a file failing IsValidFile leaves the label as it was before the dialog
            // opened.
            String OldFileName = lblConfigFile.Text;
            OpenFileDialog fileDialog = new OpenFileDialog();  //invoke standard open file dialog box
            fileDialog.Filter = "Device Cfg files (*.dcfg)|*.dcfg|" +"All files (*.*)|*.*";
            fileDialog.FilterIndex = 1;
            fileDialog.RestoreDirectory = true;
            fileDialog.DefaultExt = "dcfg";
            fileDialog.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + ".\\SampleCfgs";

           
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                string PathToFile = fileDialog.FileName;
                string PathToFileExtension = Path.GetExtension(PathToFile);
                // Example: "setup.DCFG" lowers to ".dcfg" and is loaded, while "setup.txt" gets
                // the invalid-file message with ".txt" in its text.
                if (PathToFileExtension.ToLower() == ".dcfg")
                {
                    Cursor.Current = Cursors.WaitCursor;
                    if (m_cfgsupport.IsValidFile(fileDialog.FileName) == false)
                    {
                        MessageBox.Show("Invalid Configuration File");
                        lblConfigFile.Text = OldFileName;
                        return;
                    }
                    //populate register file with file contents.
                    if (m_cfgsupport.LoadDevCfg(fileDialog.FileName) == true)
                    {
                        //Execute the configuration with default values
                        m_cfgsupport.ApplyDevCfg();
                        // The Apply menu is enabled only after a successful load, since
                        // applyConfigToolStripMenuItem_Click applies the configuration held by
                        // m_cfgsupport.
                        applyConfigToolStripMenuItem.Enabled = true;
                        lblConfigFile.Text = Path.GetFileName(PathToFile);
                        m_configPathToolTip.SetToolTip(lblConfigFile, PathToFile);
                        RefreshViewControl();
                    }
                    else
                    {
                        // When loading fails, the label and tooltip both read "None", so the
                        // previously loaded file name is no longer shown.
                        lblConfigFile.Text = "None";
                        m_configPathToolTip.SetToolTip(lblConfigFile, lblConfigFile.Text);
                        ExceptionPrint.PrintError(this.GetType().Name,
                                                  MethodInfo.GetCurrentMethod().Name,
                                                  "Unable to Load Device Configuration File",
                                                  true);
                    }

                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    MessageBox.Show("Unable to load " + PathToFileExtension + " file." + "\nPlease select .dcfg file", "Invalid File");
                }

            }
        }

        /// <summary>
        /// A new dialog is assigned to the saveFileDialog1 field on each click; OverwritePrompt
        /// asks before replacing an existing file.
        /// </summary>
        private void saveCfgToolStripMenuItem_Click(object sender, EventArgs e)
        {

            this.saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Device Cfg files (*.dcfg)|*.dcfg|" + "All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.DefaultExt = "dcfg";
            saveFileDialog1.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath) + ".\\SampleCfgs";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                // On a false result from SaveDevCfg the error is logged, and the cursor is reset
                // either way.
                if (m_cfgsupport.SaveDevCfg(saveFileDialog1.FileName) == false)
                {
                    ExceptionPrint.PrintError(this.GetType().Name,
                                              MethodInfo.GetCurrentMethod().Name,
                                              "Unable to Save Device Configuration File",
                                              true);
                }

                Cursor.Current = Cursors.Default;

            }
        }

        /// <summary>
        /// Applies the configuration m_cfgsupport already holds. The views are refreshed only when
        /// the apply succeeds.
        /// </summary>
        private void applyConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_cfgsupport.ApplyDevCfg() == false)
            {
                ExceptionPrint.PrintError(this.GetType().Name,
                                          MethodInfo.GetCurrentMethod().Name,
                                          "Unable to apply configuration",
                                          true);
                return;
            }
            //Refresh the views
            RefreshViewControl();
        }

        /// <summary>
        /// The menu check state is the single source for tracing: it is pushed to the bridge here
        /// and read again by both connect paths.
        /// </summary>
        private void traceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            traceToolStripMenuItem.Checked = !traceToolStripMenuItem.Checked;
            m_rc.TraceBridge = traceToolStripMenuItem.Checked;
        }

        private void dumpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DumpAllRegisters();
        }

        /// <summary>
        /// The local dialog hides the saveFileDialog1 field. A successful dump is reported only on
        /// the console, and a failure goes through ExceptionPrint.
        /// </summary>
        private void DumpAllRegisters()
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.InitialDirectory = Path.GetDirectoryName(Application.ExecutablePath);

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (m_cfgsupport.ExecuteDump(saveFileDialog1.FileName))
                {
                    Console.WriteLine("Registers Dumped Successfully");
                }
                else
                {
                    ExceptionPrint.PrintError(this.GetType().Name,
                                              MethodInfo.GetCurrentMethod().Name,
                                              "Unable to Dump Registers",
                                              true);
                }
            }
        }

        /// <summary>
        /// Builds the version text from the updater's parts. Preview is added only when Beta is not
        /// "0". Example: major 2, beta "3", preview "1" gives " 2 Beta 3" and then "  2 Beta 3
        /// preview 1", with two leading spaces.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string verStr = autoUpdater.AppVerMajor.ToString();

            if (!autoUpdater.AppVerBeta.Equals("0"))
            {
                verStr = String.Format(" {0} Beta {1}", verStr, autoUpdater.AppVerBeta);

                if (!autoUpdater.AppVerPreview.Equals("0"))
                {
                    verStr = String.Format(" {0} preview {1}", verStr, autoUpdater.AppVerPreview);
                }
            }

            m_abt.labelVersion.Text = verStr;
            m_abt.ShowDialog();
        }

        /// <summary>
        /// Refreshes the field view for the entered row, then calls the field grid's row-enter
        /// handler with cell (0,0) so the first field is treated as selected.
        /// </summary>
        private void dgRegisters_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            //Update register view
            UpdateFieldView(e.RowIndex);
            dgvRegEdit_RowEnter(sender, new DataGridViewCellEventArgs(0, 0));
        }

        /// <summary>
        /// Clears editValue first, so dgRegisters_CellEndEdit acts only when this pass accepts the
        /// text. Only the column headed "Value" is checked. A "0x" prefix means hex, anything else
        /// is parsed as decimal, and the value must fit in 16 bits. Example: "0x1F" is 31 and
        /// accepted; "70000" is 0x11170, has upper bits set and is refused; "-1" also has upper
        /// bits set and is refused.
        /// </summary>
        private void dgRegisters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //Reset global editvalue first
            editValue = null;

            //Check the Column Name to read only Value column for validation.
            string colName = dgRegisters.Columns[e.ColumnIndex].HeaderText;
            if (!colName.Equals("Value"))
            {
                return;
            }
            if (string.IsNullOrEmpty(e.FormattedValue.ToString()))
            {

                //1)if empty reject the editing
                e.Cancel = true;

                return;
            }
            else
            {
                var enteredText = e.FormattedValue.ToString();

                //2) if not empty, then validate the number and reject if it does not fit in 16 bits
                int parsedValue;
                
                // The old value is read from column 1 before parsing, so that every rejection can
                // write it back into the cell.
                string oldvalue = dgRegisters.Rows[e.RowIndex].Cells[1].Value.ToString();
                
                // The prefix match is case-sensitive: "0X10" goes to the decimal parse, fails and
                // is refused.
                if (enteredText.StartsWith("0x"))
                {


                    if (!Int32.TryParse(enteredText.Substring(2), NumberStyles.HexNumber, null, out parsedValue))
                    {
                        e.Cancel = true;
                        MessageBox.Show("Invalid Register Value");
                        dgRegisters.Rows[e.RowIndex].Cells[1].Value = oldvalue;
                    }
                    else if ((parsedValue & 0xFFFF0000) != 0)
                    {
                        e.Cancel = true;
                        MessageBox.Show("Invalid Register Value");
                        dgRegisters.Rows[e.RowIndex].Cells[1].Value = oldvalue;
                    }
                    else
                        editValue = enteredText;
                }


                else if (!Int32.TryParse(enteredText, NumberStyles.Integer, null, out parsedValue))
                {
                    e.Cancel = true;
                    MessageBox.Show("Invalid Register Value");
                    dgRegisters.Rows[e.RowIndex].Cells[1].Value = oldvalue;
                   
                }
                else if ((parsedValue & 0xFFFF0000) != 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Invalid Register Value");
                    dgRegisters.Rows[e.RowIndex].Cells[1].Value = oldvalue;
                   
                }
                else
                    editValue = enteredText;
            }
        }

        /// <summary>
        /// Runs after dgRegisters_CellValidating and relies on the editValue that handler left
        /// behind. The text is parsed again in the same way, written to m_currentRegName, and read
        /// back. The formatted read-back goes into the binding list entry at the first grid row
        /// whose name cell contains the register name, so grid row order must match
        /// m_regBindingList.
        /// </summary>
        private void dgRegisters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //If validation sequence set editvalue to null, then dont execte this function
            if (editValue == null)
            {
                return;
            }

            //Check the Column Name to read only Value column
            string colName = dgRegisters.Columns[e.ColumnIndex].HeaderText;
            if (!colName.Equals("Value"))
            {
                return;
            }

            //Parse the edit value as hex (0x prefix) or decimal.
            string enteredText = editValue;
            int val;
            if (enteredText.StartsWith("0x"))
            {
                if (!Int32.TryParse(enteredText.Substring(2), NumberStyles.HexNumber, null, out val))
                {
                    return;
                }

            }
            else if (!Int32.TryParse(enteredText, NumberStyles.Integer, null, out val))
            {
                return;
            }
                


            //Execute the I2C command if a connection is present.
            if ( m_rc != null && m_currentRegName != null)
            {
                //Try if I2 Set register works. 
                if (m_rc.I2CSetRegisterValue(m_currentRegName, val) == true)
                {
                    //Read the update value
                    int regVal = m_rc.I2CGetRegisterValue(m_currentRegName,false);

                    //Get the current selected row and update the value
                    for (int i = 0; i < dgRegisters.RowCount; i++)
                    {

                        // Matching is by substring of column 0, so the first row containing the
                        // name wins and the loop stops there.
                        if (dgRegisters.Rows[i].Cells[0].Value.ToString().Contains(m_currentRegName))
                        {
                            //if HEX button is checked then display value in HEX or else as Decimal value   
                            if (m_rc.isFormatHex(i))
                            {
                                // Example: a read-back of 31 shows as "0x001F" on a hex-format row
                                // and as "31" otherwise.
                                m_rc.m_regBindingList[i].Value = "0x" + regVal.ToString("X4");
                            }
                            else
                            {
                                m_rc.m_regBindingList[i].Value = regVal.ToString();
                            }
                            //Found the proper idx, exit loop execution
                            break;
                        }
                    }
                    // The high-level view is updated only after a successful set. When
                    // I2CSetRegisterValue returns false the method ends without a message.
                    UpdateHighLevelView(m_currentRegName);
                    return;
                }
            }
            else
            {
                // Reached only when m_rc or m_currentRegName is null; both values are written into
                // the log text.
                ExceptionPrint.PrintError(this.GetType().Name,
                                          MethodInfo.GetCurrentMethod().Name,
                                          String.Format("Err (1): {0} {1}", m_rc, m_currentRegName),
                                          false);
            }
        }




        /// <summary>
        /// On a right click, the Show Hex menu check follows the format of the selected rows. With
        /// several rows selected the last one decides, and with none the check is left unchanged.
        /// </summary>
        private void dgRegisters_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                foreach (DataGridViewRow r in dgRegisters.SelectedRows)
                {
                    if (m_rc.isFormatHex(r.Index))
                    {
                        mnuShowHex.Checked = true;
                    }
                    else
                    {
                        mnuShowHex.Checked = false;
                    }
                } 
            }
        }

        /// <summary>
        /// Off the UI thread this re-invokes itself through Invoke and waits; the calling thread
        /// then resets the cursor and returns. On the UI thread it stops the keep-alive thread,
        /// clears both grids, resets the high-level controls and disables the connected-only menus.
        /// The result is true on every path.
        /// </summary>
        public bool Disconnect()
        {
            if (statusStrip1.InvokeRequired)
            {
                DisconnectCallback d = new DisconnectCallback(Disconnect);
                this.Invoke(d);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                UART_IsAlive_ThreadStop();
                toolStripStatusLabelConnection.Text = "No Connection";
                statusStrip1.Refresh();
                dgRegisters.Enabled = false;
                dgvRegEdit.Enabled = false;
                connectToolStripMenuItem.Enabled = true;
                disconnectToolStripMenuItem.Enabled = false;
                Reset_HighLevelControls();
                gb_highlevelview.Enabled = false;
                
                dgRegisters.Rows.Clear();
                dgRegisters.Refresh();
                dgvRegEdit.Rows.Clear();
                dgvRegEdit.Refresh();
               
                tb_RegAddress.Text = "";
                tb_RegValue.Text = "";
                lblFirmwareVersion.Text = "0";
                loadCfgToolStripMenuItem.Enabled = false;
                saveCfgToolStripMenuItem.Enabled = false;
                m_views.CleanUp();
                // SendWait sends an Escape keystroke to the active window and blocks until it has
                // been processed.
                System.Windows.Forms.SendKeys.SendWait("{ESC}");
                applyConfigToolStripMenuItem.Enabled = false;
                dumpToolStripMenuItem.Enabled = false;

                foreach (ToolStripItem dropdownitem in viewToolStripMenuItem.DropDownItems)
                {
                    dropdownitem.Enabled = false;
                }
                

                comboRegisterView.Enabled = false;
                
                btnApply.Enabled = false;

                // The width shrinks only while the register-edit panel is marked open, and the
                // flag is cleared so a second Disconnect does not shrink the window again.
                if (m_regEditViewOpen)
                {
                    this.Size = new Size(this.Width - deltaRegEditWidth, this.Height);
                    m_regEditViewOpen = false;
                }

                lblConfigFile.Text = "None";
                m_configPathToolTip.ToolTipTitle = "Full Path";
                // Resets the UDP side's view of the connection together with m_connected.
                m_udp.isconnected = false;
                m_udp.CurrentViewName = "No View";
                m_connected = false;
                gb_SingleRegisterControl.Enabled = false;
                
            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Acts only while connected, which is when the Connect menu is disabled. For the two named
        /// SDP bridges and the third bridge name, it queries Windows PnP devices whose description
        /// matches a LIKE pattern and disconnects when none remain. Any other bridge name, such as
        /// "UART Bridge", matches no branch. Exceptions are swallowed so the WMI event thread keeps
        /// running.
        /// </summary>
        private void watcher_EventRemoved(object sender, EventArrivedEventArgs e)
        {
            if (!connectToolStripMenuItem.Enabled)
            {
                try
                {
                    ManagementObjectCollection queryCollection = null;
                    if (m_connectedBridgeName != null)
                    {
                        if (m_connectedBridgeName == "SDP ASIC Bridge" || m_connectedBridgeName == "SDP ASIC Bridge (Debug)")
                        {
                            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnpEntity WHERE Description LIKE 'Analog%'");
                            queryCollection = searcher.Get();
                            if (queryCollection.Count == 0)
                            {
                                if (Disconnect())
                                {
                                    MessageBox.Show("Device Communication failed.\nPlease Check the USB Connectivity and try again");
                                }
                            }
                        }
                        else if (m_connectedBridgeName == "Aardvark ASIC Bridge")
                        {
                            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnpEntity WHERE Description LIKE 'Total%'");
                            queryCollection = searcher.Get();
                            if (queryCollection.Count == 0)
                            {
                                if (Disconnect())
                                {
                                    MessageBox.Show("Device Communication failed.\nPlease Check the USB Connectivity and try again");
                                }
                            }
                        }
                        // The query result is disposed whichever branch filled it; it is null when
                        // no branch ran.
                        if (queryCollection != null) queryCollection.Dispose();
                    }
                    else { return; }
                }
                catch { }
            }
        }

        /// <summary>
        /// Flips both the check mark and the stored option; ExitApplication later persists it
        /// through Options.Default.Save.
        /// </summary>
        private void autoUpdateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (autoUpdateToolStripMenuItem.Checked)
            {
                autoUpdateToolStripMenuItem.Checked = false;
                Options.Default.AutoUpdate = false;
            }
            else
            {
                autoUpdateToolStripMenuItem.Checked = true;
                Options.Default.AutoUpdate = true;
            }
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The connection state is copied in just before the options form opens, so that form
            // sees the state at open time only.
            m_optionForm.isBoardConnected = m_connected;
            m_optionForm.Open(this);
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is set before the call so the updater can tell a manual check from an
            // automatic one. The wait cursor is not reset here.
            autoUpdater.checkforupdateclicked = true;
            Cursor.Current = Cursors.WaitCursor;
            autoUpdater.checkForUpdate(false);
        }

        private void MainWindows_Load(object sender, EventArgs e)
        {
            this.Activate();
            // Clearing the flag on load lets the keep-alive thread call Disconnect until the form
            // starts closing.
            is_MainFormClosed = false;
        }

        //Method for reading device information
        private void ApplyToolConfig()
        {
            // When Play_clicked is set, the device information is not read again and the labels
            // keep their current text.
            if(uarttransferclass.Play_clicked)
            {
                return;
            }
            // Device, Platform and FirmwareVersion are filled by reference and kept in fields.
            // Platform "M3" shows as "M360" and Device "103" as "ADPD103" in the options form;
            // other values leave those boxes unchanged, while the labels below show the raw
            // strings.
            uarttransferclass.M3_FirmwareStatus(ref Device, ref Platform, ref FirmwareVersion);
            if (Platform == "M3")
            {
                m_optionForm.tb_MCUPlatform.Text = "M360";
            }
            m_optionForm.tb_FWversion.Text = FirmwareVersion;
            if (Device == "103")
            {
                m_optionForm.tb_DeviceName.Text = "ADPD103";
            
            }

            lblPlatform.Text = Platform;
            lblFirmwareVersion.Text = FirmwareVersion;
            lblDevice.Text = Device;

        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void dgvRegEdit_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvRegEdit_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The typed address is upper-cased and wrapped in brackets to match register names: "a"
        /// becomes "(0A)", "1f" becomes "(1F)", "123" becomes "(123)". Every entry in
        /// m_regBindingListAll whose name contains the text is read by the part before the first
        /// space. The loop does not break, so the last match sets the box.
        /// </summary>
        private void btn_ReadRegister_Click(object sender, EventArgs e)
        {
            bool found = false;
            int regCount = m_rc.m_regBindingListAll.Count;

            if (tb_RegAddress.Text == "")
            {
                MessageBox.Show("Register Address is empty");
                return;
            }

            //Register names carry the address in brackets, e.g. "(0A)"
            if (tb_RegAddress.Text.Length < 2)
            {
                UserRegAddress = "(0" + tb_RegAddress.Text.ToUpper() + ")";
            }
            else
            {
                UserRegAddress = "(" + tb_RegAddress.Text.ToUpper() + ")";
            }

            for (int i = 0; i < regCount; i++)
            {
                RegName = m_rc.m_regBindingListAll[i].Name;
                if (RegName.Contains(UserRegAddress))
                {
                    RegNameParts = RegName.Split(new char[] { ' ' });
                    Console.WriteLine("Address = " + RegNameParts[1] + " RegName = " + RegNameParts[0]);
                    value = (ushort)m_rc.I2CGetRegisterValue(RegNameParts[0], false);
                    // Example: a value of 31 shows as "001F", that is, upper-case hex padded to
                    // four digits with no prefix.
                    tb_RegValue.Text = Convert.ToString(value, 16).ToUpper().PadLeft(4, '0');
                    found = true;
                }
            }

            if (!found)
            {
                MessageBox.Show("Invalid Register address");
                tb_RegValue.Text = "";
            }
        }

        /// <summary>
        /// Checks the address, then the value, then writes to the first register whose name
        /// contains the bracketed address. It reads the value back, updates the high-level and
        /// field views, and stores the read-back as "0x" plus four hex digits in the all-registers
        /// list.
        /// </summary>
        private void btn_WriteRegister_Click(object sender, EventArgs e)
        {
            value = 0;
            bool found = false;

            if (tb_RegAddress.Text == "")
            {
                MessageBox.Show("Register Address is empty");
                return;
            }

            if (tb_RegAddress.Text.Length < 2)
            {
                UserRegAddress = "(0" + tb_RegAddress.Text.ToUpper() + ")";
            }
            else
            {
                UserRegAddress = "(" + tb_RegAddress.Text.ToUpper() + ")";
            }

            if (tb_RegValue.Text == "")
            {
                MessageBox.Show("Register Value is empty");
                return;
            }

            for (int i = 0; i < m_rc.m_regBindingListAll.Count; i++)
            {
                RegName = m_rc.m_regBindingListAll[i].Name;
                if (RegName.Contains(UserRegAddress))
                {
                    RegNameParts = RegName.Split(new char[] { ' ' });
                    Console.WriteLine("Address = " + RegNameParts[1] + " RegName = " + RegNameParts[0]);
                    // The value is parsed as hex without a prefix, so "1F" is 31. Text that is not
                    // hex is refused with a message.
                    try
                    {
                        value = Convert.ToInt32(tb_RegValue.Text, 16);
                    }
                    catch (FormatException)
                    {
                        MessageBox.Show("Invalid Register Value");
                        return;
                    }
                    m_rc.I2CSetRegisterValue(RegNameParts[0], value);
                    found = true;

                    //Read back the written value and refresh the views
                    value = (ushort)m_rc.I2CGetRegisterValue(RegNameParts[0], true);
                    // The views are refreshed using the read-back value, after the write has
                    // reached the device.
                    UpdateHighLevelView(RegNameParts[0]);
                    SelectedFieldViewUpdate(RegNameParts[0]);
                    try
                    {
                        // If storing the value throws, the search goes on to the next matching
                        // register; otherwise the loop stops after the first match.
                        m_rc.m_regBindingListAll[i].Value = "0x" + value.ToString("X4");
                    }
                    catch (Exception)
                    {
                        Console.WriteLine("Invalid Register Address");
                        continue;
                    }
                    break;
                }
            }

            if (!found)
            {
                MessageBox.Show("Invalid Register Address");
            }
        }

        /// <summary>
        /// The button text holds the state. Only the two exact strings switch the panel, and any
        /// other text leaves both the text and the panel unchanged.
        /// </summary>
        private void btn_toggleRegView_Click(object sender, EventArgs e)
        {
            if (btn_toggleRegView.Text == "Go to HighLevel")
            {
                btn_toggleRegView.Text = "Go to RegisterLevel";
                pan_HighLevel.Visible = true;
            }
            else if (btn_toggleRegView.Text == "Go to RegisterLevel")
            {
                btn_toggleRegView.Text = "Go to HighLevel";
                pan_HighLevel.Visible = false;
            }
        }

        /// <summary>
        /// Sets is_ChangingIndex to true for the whole reset and back to false at the end, so any
        /// handler reading it sees true during these assignments. Each numeric and trackbar control
        /// must allow 0 within its range, or the assignment throws. SelectedIndex -1 clears each
        /// combo's selection.
        /// </summary>
        private void Reset_HighLevelControls()
        {
            is_ChangingIndex = true;

            num_AFEfineOffsetA.Value = 0;
            num_AFEfineOffsetB.Value = 0;
            num_AFEoffsetA.Value = 0;
            num_AFEoffsetB.Value = 0;
            numAFEwidth_A.Value = 0;
            num_AFEwidthB.Value = 0;
            num_pulseA.Value = 0;
            num_pulseB.Value = 0;
            numpulsewidth_A.Value = 0;
            num_PulsewidthB.Value = 0;
            num_pulseOffsetA.Value = 0;
            num_pulseOffsetB.Value = 0;
            num_sampfrequency.Value = 0;

            cmb_decrate.SelectedIndex = -1;
            cmb_slotmode.SelectedIndex = -1;
            cmb_ledcoarse1.SelectedIndex = -1;
            cmb_ledcoarse2.SelectedIndex = -1;
            cmb_ledcoarse3.SelectedIndex = -1;
            cmb_ledscalefactor1.SelectedIndex = -1;
            cmb_ledscalefactor2.SelectedIndex = -1;
            cmb_ledscalefactor3.SelectedIndex = -1;
            cmb_LedSelect_A.SelectedIndex = -1;
            cmb_LedSelect_B.SelectedIndex = -1;
            cmb_ledstatus_A.SelectedIndex = -1;
            cmb_ledstatus_B.SelectedIndex = -1;
            cmb_TIAgain_A.SelectedIndex = -1;
            cmb_TIAgain_B.SelectedIndex = -1;

            trb_led1.Value = 0;
            trb_led2.Value = 0;
            trb_led3.Value = 0;
            tb_final_led1.Text = "";
            tb_final_led2.Text = "";
            tb_final_led3.Text = "";

            is_ChangingIndex = false;
        }
    }
}
