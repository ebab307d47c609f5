/*
 * Runs the live data path of a gesture view: starting a capture sizes the FFT and time buffers,
 * builds ten scrolling ZedGraph traces, locks the controls that shaped them and chooses the driver
 * operating modes, and stopping unlocks those controls and resets the per-run counters. Between
 * the two, DataHandlerA takes each packet and decodes it by bridge type and, over the UART bridge,
 * by packet length. It may then forward the packed bytes over UDP, plot the values and append a
 * tab-separated row to the raw data file. The slot mode string in uarttransferclass.current_mode,
 * together with samplesize, steers group-box enabling, packet layout, header and row format.
 * Recording state is shared: savedata_initial makes the first saved packet write a header,
 * SAVE_SAMPLECOUNT numbers the rows, and a write failure clears collectRawData through
 * EndRawDataSave so later packets stop saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Composition;
using System.IO;
using Analog.ADUX1020Driver;
using Analog.Register;
using Analog.Generic;
using Analog.ASICBridge;
using ZedGraph;


namespace Analog.Views
{
    public partial class GestureXYIViewClass : TemplateViewClass, IViewsInterface
    {
        /// <summary>
        /// Runs when streaming starts: it locks the controls that size the buffers, rebuilds the
        /// time-graph curves, chooses the operating modes and hands them by ref to the base class,
        /// so the caller sees the modes picked here. The result is whatever the base implementation
        /// returns.
        /// </summary>
        protected override bool OnClickStart(ref int modeA, ref int modeB)
        {
            // Group-box enabling follows the slot mode current at start; DataHandlerA calls this
            // again if the mode changes mid-stream.
            Manage_Groupbox();

            SAMPLING_FREQUENCY = DriverClass_22.SAMP_FREQUENCY;
            // SAMPLECOUNT sets both the frequency array length and the window length, so the two
            // always match within one run.
            SAMPLECOUNT = (int)num_FFTSamples.Value;
            positiveFreq = new double[SAMPLECOUNT];

            wnd_data = new double[SAMPLECOUNT];
            // WndType chooses the window shape and SAMPLECOUNT its length.
            wnd_data = DotNETRoutines.Signal.GetWindowArray(SAMPLECOUNT, WndType);

            // Each of the ten rolling curve lists below is created with this capacity, so it is
            // the number of points a trace shows before the oldest are dropped.
            X1X2Y1Y2RollingBufferSize = (int)num_timegraphCount.Value; // The length of the buffer

            // Values under 50 are clamped to 50 and written back to the control, so a start with
            // 20 runs with 50 and the box then shows 50.
            if (X1X2Y1Y2RollingBufferSize < 50)
            {
                MessageBox.Show("Invalid Sample Counts\nMinimum allowable count is 50");
                X1X2Y1Y2RollingBufferSize = 50;
                num_timegraphCount.Value = X1X2Y1Y2RollingBufferSize;
            }

            // These controls size or scale what is built here; they stay locked until OnClickStop
            // enables them again.
            cmb_modeselect.Enabled = false;
            num_timegraphCount.Enabled = false;
            cmb_ScaleType.Enabled = false;

            int sf_reg, int_avg_reg;
            sf_reg = m_rc.I2CGetRegisterValue("SAMPLING_FREQ", false);
            int_avg_reg = m_rc.I2CGetRegisterFieldValue("INT_AVG_MODE", "SLOTB_NUM_AVG", false);

            try
            {
                sf_reg = 32000 / (4 * sf_reg);
            }
            catch (Exception)
            {
                sf_reg = 0;
            }

            int_avg_reg = 1 << int_avg_reg;

            List<String> bindingRegNames = m_rc.m_regBindingList.GetRegNames();

            // Index i is used for both the name list and the binding list, so GetRegNames must
            // return names in binding-list order. Only the first name containing OP_MODE_CFG is
            // refreshed, and nothing is refreshed when no name matches.
            for (int i = 0; i < m_rc.m_regBindingList.Count; i++)
            {
                if (bindingRegNames[i].Contains("OP_MODE_CFG"))
                {
                    m_rc.DoBindingListRegisterRefresh(i);
                    break;
                }
            }

            string listboxSelect = "white";

            // Setup the graphPane
            zedgraphDataXY_timeGraph.GraphPane.CurveList.Clear();

            // The X grid steps follow the driver sampling frequency: above 100 both steps are 20,
            // otherwise 10, so a frequency of exactly 100 takes the 10 branch.
            if (SAMPLING_FREQUENCY > 100)
            {
                DataXYPane.XAxis.Scale.MinorStep = 20;
                DataXYPane.XAxis.Scale.MajorStep = 20;
            }
            else
            {
                DataXYPane.XAxis.Scale.MinorStep = 10;
                DataXYPane.XAxis.Scale.MajorStep = 10;
            }

            // A RollingPointPairList holds at most its capacity, and adding to a full list
            // overwrites the oldest point, which gives the scrolling trace.
            RollingPointPairList x1list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList x2list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList y1list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList y2list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList x3list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList x4list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList y3list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList y4list = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList SumAlist = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);
            RollingPointPairList SumBlist = new RollingPointPairList(X1X2Y1Y2RollingBufferSize);

            // Each trace is kept in its own field: eight channel traces and two sum traces. Their
            // labels are empty, so they differ only by colour.
            x1Line = DataXYPane.AddCurve("", x1list, Color.Blue, SymbolType.None);
            x2Line = DataXYPane.AddCurve("", x2list, Color.Green, SymbolType.None);
            y1Line = DataXYPane.AddCurve("", y1list, Color.Red, SymbolType.None);
            y2Line = DataXYPane.AddCurve("", y2list, Color.Black, SymbolType.None);
            x3Line = DataXYPane.AddCurve("", x3list, Color.DeepSkyBlue, SymbolType.None);
            x4Line = DataXYPane.AddCurve("", x4list, Color.Magenta, SymbolType.None);
            y3Line = DataXYPane.AddCurve("", y3list, Color.DarkOrange, SymbolType.None);
            y4Line = DataXYPane.AddCurve("", y4list, Color.Maroon, SymbolType.None);
            SumLine_A = DataXYPane.AddCurve("", SumAlist, Color.DarkViolet, SymbolType.None);
            SumLine_B = DataXYPane.AddCurve("", SumBlist, Color.Brown, SymbolType.None);

            // With IsOpposite off, tics are drawn only along the left and bottom axes and are not
            // repeated on the top and right edges.
            DataXYPane.YAxisList[0].MajorTic.IsOpposite = false;
            DataXYPane.YAxisList[0].MinorTic.IsOpposite = false;
            
            DataXYPane.XAxis.MajorTic.IsOpposite = false;
            DataXYPane.XAxis.MinorTic.IsOpposite = false;
            
            DataXYPane.XAxis.MinorTic.IsAllTics = false;
            DataXYPane.XAxis.MajorTic.IsAllTics = false;

            DataXYPane.YAxisList[0].MajorTic.IsAllTics = true;
            DataXYPane.YAxisList[0].MinorTic.IsAllTics = true;

            DataXYPane.XAxis.MajorGrid.IsVisible = true;
            DataXYPane.YAxis.MajorGrid.IsVisible = true;
            DataXYPane.XAxis.MinorGrid.IsVisible = true;

            x1Line.Symbol.Fill = new Fill(Color.Bisque) { IsVisible = false };

            // listboxSelect is the colour name white, and both ends of the gradient use it, so the
            // chart area is plain white.
            DataXYPane.Chart.Fill = new Fill(Color.FromName(listboxSelect), Color.FromName(listboxSelect), 50.0F);
            DataXYPane.Fill = new Fill(Color.White, Color.White, 45.0F);

            // AxisChange recalculates the scale ranges after the curves are added. Y autoscaling
            // is then switched on, and the manual limits further down may override it.
            zedgraphDataXY_timeGraph.AxisChange();

            zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.MaxAuto = true;
            zedgraphDataXY_timeGraph.GraphPane.YAxis.Scale.MinAuto = true;

            // The FFT graph axes are rebuilt from the scale type in the combo box that was just
            // locked.
            SelectedFFTScaleType = cmb_ScaleType.Text;
            fftGraphAxisChange();

            // With X1X2Y1Y2 checked over the UART bridge, the slot mode string decides which of
            // modeA, modeB and modeAB gets 7. Over other bridges modeA is 7 and modeB 0. With the
            // box unchecked, modeA is 6.
            if (cbX1X2Y1Y2.Checked == true)
            {
                if (object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.Type), "UART Bridge"))
                {
                    // Only these three exact strings match. Any other mode, such as a 32-bit or
                    // sum mode, leaves modeA, modeB and modeAB as they were on entry.
                    if (uarttransferclass.current_mode == "Slot A 16-Bits")
                    {
                        modeA = 7; modeB = 0; modeAB = 0;
                    }
                    else if (uarttransferclass.current_mode == "Slot B 16-Bits")
                    {
                        modeA = 0; modeB = 7; modeAB = 0;
                    }
                    else if (uarttransferclass.current_mode == "Slot AB 16-Bits")
                    {
                        modeA = 0; modeB = 0; modeAB = 7;
                    }
                }
                else
                {
                    modeA = 7;
                    modeB = 0;
                }

                // The three-argument selection that carries modeAB is used only over the UART
                // bridge; other bridges get the two-argument form.
                if (object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.Type), "UART Bridge"))
                {
                    DriverClass_22.Driver_ModeSelection((ADUX1022DriverClass.AppOpModes)modeA,(ADUX1022DriverClass.AppOpModes)modeB, (ADUX1022DriverClass.AppOpModes)modeAB);
                }
                else
                {
                    DriverClass_22.Driver_ModeSelection((ADUX1022DriverClass.AppOpModes)modeA, (ADUX1022DriverClass.AppOpModes)modeB);
                }

               
            }
            else
            {
                modeA = 6;
                modeB = 0;
                DriverClass_22.Driver_ModeSelection((ADUX1022DriverClass.AppOpModes)modeA, (ADUX1022DriverClass.AppOpModes)modeB);
            }

            if (X1X2Y1Y2AutoScaleEnable.Checked == false)
            {
                // With autoscale off, the Y range comes from the two numeric boxes.
                DataXYPane.YAxis.Scale.Min = Convert.ToDouble(NUDMinVal.Value);
                DataXYPane.YAxis.Scale.Max = Convert.ToDouble(NUDMaxVal.Value);
            }
            else
            {
                DataXYPane.YAxis.Scale.MaxAuto = true;
                DataXYPane.YAxis.Scale.MinAuto = true;
            }
            
            cbX1X2Y1Y2.Enabled = false;
            // The software decimation value is recomputed only for live capture; during file
            // playback the existing value is kept.
            if (m_uartclass.Play_clicked != true)
            {
               SWDecimationVal= CalculateSWDecimationValue();
            }
                 
            // The stopwatch is started, dIBuffer emptied and m_Pause cleared before the base class
            // starts. This way the m_Pause checks in DataHandlerA do not discard the first
            // packets.
            StopWatch_Start();
            dIBuffer.Clear();

            cbPlayFile.Enabled = false;
            m_Pause = false;

            return base.OnClickStart(ref modeA, ref modeB);
        }

        /// <summary>
        /// Undoes OnClickStart: it pauses through the pause button handler, resets per-run counters
        /// and recording state, re-enables the locked controls and always returns true.
        /// </summary>
        protected override bool OnClickStop()
        {
            // The click handler is called directly with a null sender and null arguments, so it
            // must not rely on them.
            toolStripButtonPause_Click(null, null);

			// Statistics are reset only when the low byte of the chip id is 22, for example 0x0416
			// masked to 0x16, and only if the graph view exists.
			if ((DriverClass.chipid & 0xff) == 22)
			{
                if (m_GraphViewCreated)
				{
					Reset_SD_Mean_A();
					Reset_SD_Mean_B();
				}
			}
            cbSaveRawData.Checked = false;
            // With savedata_initial set, the next recording starts with a fresh header.
            // SAVE_SAMPLECOUNT restarts so the next first row is numbered 1.
            savedata_initial = true;
            SAVE_SAMPLECOUNT = 0;
            // positiveFreq is dropped here and allocated again with the new SAMPLECOUNT at the
            // next start.
            positiveFreq = null;
            cmb_modeselect.Enabled = true;
            num_timegraphCount.Enabled = true;
            cmb_ScaleType.Enabled = true;
            m_XYRefreshCnt= 0;
            m_X1X2Y1Y2RefreshCnt=0;
            timeX1X2Y1Y2 = 0;
            
            cbX1X2Y1Y2.Enabled = true;
            X1X2Y1Y2AutoScaleEnable.Enabled = true;
            toolStripProgressBar1.Value = 0;
            // The manual Y-limit boxes return only when autoscale is off, the mode they apply to.
            if (X1X2Y1Y2AutoScaleEnable.Checked == false)
            {
                NUDMaxVal.Enabled = true;
                NUDMinVal.Enabled = true;
            }

            // A failure while stopping the stopwatch is logged instead of thrown, so the remaining
            // steps below still run.
            try { StopWatch_Stop(); }
            catch { ExceptionPrint.PrintError(GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Zed graph clearing failed", false); }

            if (m_CurrentTabName == "Frequency View")
            {
                toolStripProgressBar1.Visible = false;
                toolStripStatusLabel1.Visible = false;
            }

            // FFT_List is emptied and playback is switched off, so the next run starts from live
            // capture with no held spectrum samples.
            FFT_List.Clear();
            cbPlayFile.Enabled = true;
            filePlayCheck = false;

            if (cbPlayFile.Checked == true)
            {
                cbPlayFile.Checked = false;
            }

            return true;
        }

        /// <summary>
        /// Reports whether val lies outside the band sd plus or minus percentage percent of sd,
        /// computed in double. Example: sd 1000 and percentage 10 give 900 to 1100, so 1150 returns
        /// true and 1100 returns false because the limits count as inside. A percentage of 0 flags
        /// any val that differs from sd.
        /// </summary>
        private bool CheckDeviation(UInt16 sd, UInt16 val, int percentage)
        {
            double lDeviation = sd;
            lDeviation = lDeviation * percentage / 100;

            if (val > (sd + lDeviation) || val < (sd - lDeviation))
                return true;

            return false;
        }

       /// <summary>
       /// Sets whether checkOffset is enabled. From a non-UI thread it re-enters itself through a
       /// synchronous Invoke, so the caller waits until the UI thread has applied the change.
       /// </summary>
       void checkOffsetEnable(bool enable)
        {
            if (checkOffset.InvokeRequired)
            {
                checkOffsetEnableUpdate el_checkOffsetEnable = new checkOffsetEnableUpdate(checkOffsetEnable);
                this.Invoke(el_checkOffsetEnable, new object[] { enable });
                return;
            }

            checkOffset.Enabled = enable;
        }

        /// <summary>
        /// Enables the slot A and slot B group boxes to match the current slot mode, then clears
        /// three update flags on every call, even when no mode matched.
        /// </summary>
        public void Manage_Groupbox()
        {
            // If any of the four boxes needs the UI thread, the whole method re-runs there through
            // Invoke, and this call returns after that finishes.
            if (groupBox1.InvokeRequired || groupBox2.InvokeRequired || gb_SlotA.InvokeRequired || gb_SlotB.InvokeRequired)
            {
                Manage_GroupboxCallback d = new Manage_GroupboxCallback(Manage_Groupbox);
                this.Invoke(d, new object[] { });
                return;
            }

            // The three checks run in order and are not exclusive. "Slot AB 16-Bits" contains
            // "Slot A" but not "Slot B", so the first block enables only A and the last block then
            // enables both; the AB check must therefore stay last. A mode string that matches none
            // of them leaves the enabled states unchanged.
            if (uarttransferclass.current_mode.Contains("Slot A"))
            {
                groupBox1.Enabled = true;
                groupBox2.Enabled = false;
                gb_SlotA.Enabled = true;
                gb_SlotB.Enabled = false;
            }
            if (uarttransferclass.current_mode.Contains("Slot B"))
            {
                groupBox1.Enabled = false;
                groupBox2.Enabled = true;
                gb_SlotA.Enabled = false;
                gb_SlotB.Enabled = true;
            }
            if (uarttransferclass.current_mode.Contains("Slot AB"))
            {
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                gb_SlotA.Enabled = true;
                gb_SlotB.Enabled = true;
            }
            SlotgbUpdated = false;
            SlotA_SD_Mean_Updated = false;
            SlotB_SD_Mean_Updated = false;

        }

        /// <summary>
        /// Handles one packet of channel values. Over the UART bridge, the packet length selects
        /// the layout: 8 values for all channels, 4 for one slot, and 1 or 2 for sums. Other
        /// bridges pair eight values into four 16-bit samples. It returns false only from its two
        /// catch blocks and true on every other return.
        /// </summary>
        protected override bool DataHandlerA(uint[] data)
        {
           
            byte[] buffer = null;
            // Each value becomes four bytes in BitConverter's machine byte order, so value k fills
            // bytes 4k to 4k+3 and a 4-value packet gives 16 bytes. This copy of the raw packet is
            // what UDP forwarding sends.
            int packetlength = data.Length * 4;
            buffer = new byte[packetlength];

            for (int cnt = 0; cnt < data.Length; cnt++)
            {
                Array.Copy(BitConverter.GetBytes(data[cnt]), 0, buffer, cnt * 4, 4);
            }
            if (object.Equals(BridgeMEFHandler.Instance.ActiveBridge.Query(QueryEnum.Type), "UART Bridge"))
            {
                              
                // All decoding below needs the X1X2Y1Y2 option, which OnClickStart locks for the
                // whole run.
                if (cbX1X2Y1Y2.Checked && data != null)
                {
                    // lastSlotMode is updated before the UI resets, so each mode change runs this
                    // block once. The 500 ms sleep blocks the thread delivering packets. The group
                    // boxes, channel checkboxes and channel selection are then reset for the new
                    // layout.
                    if (lastSlotMode != uarttransferclass.current_mode)
                    {
                        System.Threading.Thread.Sleep(500);//sometimes received packets from previous mode after change, added the minwait
                        lastSlotMode = uarttransferclass.current_mode;
                        Manage_Groupbox();
                        channel_checkBox();
                        // Invoke blocks until the UI thread has selected the first channel.
                        this.Invoke((MethodInvoker)delegate { cmb_ChannelSelect.SelectedIndex = 0; });
                    }
                    double b_x1val = 0, b_x2val = 0;
                    double b_y1val = 0, b_y2val = 0;
                    double refresh_val;

                    uint gestval_9=0, gestval_8 = 0;
                    uint gestval_7 = 0, gestval_6 = 0;
                    uint gestval_5 = 0, gestval_4 = 0;
                    uint gestval_3 = 0, gestval_2 = 0;
                    uint gestval_17 = 0, gestval_16 = 0;
                    uint gestval_15 = 0, gestval_14 = 0;
                    bool averaged = false;

                    refresh_val = Convert.ToDouble(mtbCalibrationTarget.Text);
                    refresh_val = Convert.ToDouble(mtbCalibrationTarget_B.Text);

                    // For 8 values, data[0] to data[7] map to gestval_9 down to gestval_2. For 1,
                    // 2 or 4 values in Time View, they fill gestval_9 downward and the rest stay
                    // 0. Any other length leaves every value 0.
                    if (data.Length == 8)//x3,x4,y3,y4
                    {
                        gestval_9 = data[0];
                        gestval_8 = data[1];
                        gestval_7 = data[2];
                        gestval_6 = data[3];
                        gestval_5 = data[4];
                        gestval_4 = data[5];
                        gestval_3 = data[6];
                        gestval_2 = data[7];
                    }
                    else if(data.Length==4)//x1,x2,y1,y2
                    {
                        if (string.Equals(m_CurrentTabName, "Time View"))
                        {
                            gestval_9 = data[0];
                            gestval_8 = data[1];
                            gestval_7 = data[2];
                            gestval_6 = data[3];
                           
                        }
                        else //fft
                        {
                            // Outside Time View, the four values feed a moving average over
                            // SAMPLE_AVERAGE packets. With SAMPLE_AVERAGE 4, packets 1 to 3 are
                            // only stored and nothing is shown. Packet 4 yields the mean of
                            // packets 1 to 4 and drops packet 1, and packet 5 yields the mean of
                            // packets 2 to 5. The uint cast truncates, so a mean of 10.75 becomes
                            // 10.
                            gestval_17 = data[0];
                            gestval_16 = data[1];
                            gestval_15 = data[2];
                            gestval_14 = data[3];
                            // Only listX1's count is checked, which works because the four lists
                            // are always added to and trimmed together and so stay the same
                            // length.
                            if (listX1.Count < SAMPLE_AVERAGE)
                            {
                                listX1.Add(gestval_17);
                                listX2.Add(gestval_16);
                                listY1.Add(gestval_15);
                                listY2.Add(gestval_14);

                            }
                            if (listX1.Count == SAMPLE_AVERAGE)
                            {
                                gestval_9 = (uint)listX1.Average();
                                gestval_8 = (uint)listX2.Average();
                                gestval_7 = (uint)listY1.Average();
                                gestval_6 = (uint)listY2.Average();
                                listX1.RemoveAt(0);
                                listX2.RemoveAt(0);
                                listY1.RemoveAt(0);
                                listY2.RemoveAt(0);
                                averaged = true;
                            }
                        }
                    }
                    else if(data.Length==1)//sum a only
                    {
                         gestval_9 = data[0];
                    }
                    else if (data.Length == 2)//sum a,b
                    {
                        gestval_9 = data[0];
                        gestval_8 = data[1];
                    }


                    //Specify the number of samples to average
                    if(averaged||data.Length==8||data.Length==1||data.Length==2|| string.Equals(m_CurrentTabName, "Time View"))
                    {
                        // A packet reaches this point if it has 8, 1 or 2 values, if it arrives in
                        // Time View, or if it is a 4-value packet that completed an average. A
                        // 4-value packet still filling the average in another tab skips
                        // forwarding, plotting and saving.
                        try
                        {
                            if (data.Length == 8)
                            {
                                b_x1val = (double)(gestval_8 - gestval_9) / (double)(gestval_9 + gestval_8);
                                b_x2val = (double)(gestval_4 - gestval_5) / (double)(gestval_5 + gestval_4);
                                b_y1val = (double)(gestval_7 - gestval_6) / (double)(gestval_7 + gestval_6);
                                b_y2val = (double)(gestval_3 - gestval_2) / (double)(gestval_3 + gestval_2);

                            }
                            else
                            {
                                b_x1val = (double)(gestval_8 - gestval_9) / (double)(gestval_9 + gestval_8);

                                b_y1val = (double)(gestval_7 - gestval_6) / (double)(gestval_7 + gestval_6);
                            }

                        }
                        catch (Exception e)
                        {
                            ExceptionPrint.PrintException(GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message, false);
                            return false;
                        }
                        // Indeterminate counts as enabled, since only Unchecked is excluded. Only
                        // packets whose length equals the configured sample size are sent, and the
                        // raw packed bytes go out, not the averaged values.
                        if (UDPTransferEnabled.CheckState != CheckState.Unchecked)
                        {
                            if (uarttransferclass.samplesize == data.Length)
                            {
                                m_udp.SendPacketThroughUDP(buffer);
                            }
                        }

                        //////// Graph update //////////
                        if (m_Pause != true)
                        {
                            // A length that differs from samplesize ends the packet here with
                            // success, so it is neither plotted nor saved; for example, a 4-value
                            // packet while samplesize is 8.
                            if (data.Length != uarttransferclass.samplesize)
                            {
                                return true;
                            }
                            // Packets of 1, 2 or 4 values all use the four-channel update, with
                            // unused positions passed as 0.
                            if(data.Length<=4)
                            {
                                UpdateGraphViewX1X2Y1Y2(gestval_9, gestval_8, gestval_7, gestval_6);
                            }
                            else if(data.Length == 8)
                            {
                                UpdateGraphViewX1X2Y1Y2_X3X4Y3Y4(gestval_9, gestval_8, gestval_7, gestval_6, gestval_5, gestval_4, gestval_3, gestval_2);
                            }
                            //**************//
                            // Save Raw Data
                            //**************//
                            if (cbSaveRawData.Checked && collectRawData == true)
                            {
                                try
                                {
                                    string rawdata = "";
                                    // The header block goes out once per recording, followed by a
                                    // blank line. savedata_initial then stays false until
                                    // OnClickStop sets it back.
                                    if (savedata_initial == true)
                                    {
                                        saverawdata_slotnames(ref rawdata);
                                        rawdata = rawdata + Environment.NewLine + Environment.NewLine;
                                        File.AppendAllText(currentRawfilePath, rawdata);
                                        rawdata = "";
                                        savedata_initial = false;
                                    }

                                    // B and AB modes are tested first because every AB mode string
                                    // also contains "Slot A"; testing Slot A first would send AB
                                    // data to the A layout. A mode matching neither leaves rawdata
                                    // empty, so only the timestamp is written and the sample count
                                    // does not advance.
                                    if (data.Length <= 4)
                                    {
                                        if (uarttransferclass.current_mode.Contains("Slot B") || uarttransferclass.current_mode.Contains("Slot AB"))
                                        {
                                            // The count increments before formatting, so the first
                                            // row is numbered 1, and it is always the last column
                                            // before the timestamp.
                                            SAVE_SAMPLECOUNT++;
                                            if (uarttransferclass.samplesize == 1)
                                            {
                                                rawdata = string.Format("{0}\t\t{1}", gestval_9.ToString(), SAVE_SAMPLECOUNT);
                                            }
                                            else if (uarttransferclass.samplesize == 2)
                                            {
                                                rawdata = string.Format("{0}\t\t{1}\t\t{2}", gestval_9.ToString(), gestval_8.ToString(), SAVE_SAMPLECOUNT);
                                            }
                                            else if (uarttransferclass.samplesize == 4)
                                            {
                                                // With four values in a B or AB mode, AB Dig-Int_2
                                                // writes the four values as they are. Every other
                                                // mode writes four zero columns first and the values
                                                // in columns five to eight.
                                                if (uarttransferclass.current_mode == "Slot AB Dig-Int_2 16-Bits" || uarttransferclass.current_mode == "Slot AB Dig-Int_2 32-Bits")
                                                {
                                                    rawdata = string.Format("{0}\t\t{1}\t\t{2}\t\t{3}\t\t{4}", gestval_9.ToString(), gestval_8.ToString(), gestval_7.ToString(), gestval_6.ToString(), SAVE_SAMPLECOUNT);
                                                }
                                                else
                                                {
                                                    // The separators depend on the data: if any value is
                                                    // nonzero, the value columns are split by single
                                                    // tabs, and if all four are zero, every column uses
                                                    // two tabs.
                                                    if (gestval_9 != 0 || gestval_8 != 0 || gestval_7 != 0 || gestval_6 != 0)
                                                    {
                                                        rawdata = string.Format("{0}\t\t{1}\t\t{2}\t\t{3}\t\t{4}\t{5}\t{6}\t{7}\t{8}", 0, 0, 0, 0, gestval_9.ToString(), gestval_8.ToString(), gestval_7.ToString(), gestval_6.ToString(), SAVE_SAMPLECOUNT);
                                                    }
                                                    else
                                                    {
                                                        rawdata = string.Format("{0}\t\t{1}\t\t{2}\t\t{3}\t\t{4}\t\t{5}\t\t{6}\t\t{7}\t\t{8}", 0, 0, 0, 0, gestval_9.ToString(), gestval_8.ToString(), gestval_7.ToString(), gestval_6.ToString(), SAVE_SAMPLECOUNT);
                                                    }

                                                }
                                            }

                                        }
                                        else if (uarttransferclass.current_mode.Contains("Slot A"))
                                        {
                                            SAVE_SAMPLECOUNT++;
                                            if (uarttransferclass.samplesize == 1)
                                            {
                                                rawdata = string.Format("{0}\t\t{1}", gestval_9.ToString(), SAVE_SAMPLECOUNT);
                                            }
                                            else if (uarttransferclass.samplesize == 2)
                                            {
                                                rawdata = string.Format("{0}\t\t\t{1}\t\t{2}", gestval_9.ToString(), gestval_8.ToString(), SAVE_SAMPLECOUNT);
                                            }
                                            else if (uarttransferclass.samplesize == 4)
                                            {
                                                // The mirror of the slot B layout: values in the
                                                // first four columns and zeros in columns five to
                                                // eight, with the same single- or double-tab rule.
                                                if (gestval_9 != 0 || gestval_8 != 0 || gestval_7 != 0 || gestval_6 != 0)
                                                {
                                                    rawdata = string.Format("{0}\t{1}\t{2}\t{3}\t\t{4}\t\t{5}\t\t{6}\t\t{7}\t\t{8}", gestval_9.ToString(), gestval_8.ToString(), gestval_7.ToString(), gestval_6.ToString(), 0, 0, 0, 0, SAVE_SAMPLECOUNT);
                                                }
                                                else
                                                {
                                                    rawdata = string.Format("{0}\t\t{1}\t\t{2}\t\t{3}\t\t{4}\t\t{5}\t\t{6}\t\t{7}\t\t{8}", gestval_9.ToString(), gestval_8.ToString(), gestval_7.ToString(), gestval_6.ToString(), 0, 0, 0, 0, SAVE_SAMPLECOUNT);
                                                }
                                            }

                                        }
                                       
                                    }
                                    else if (data.Length == 8)
                                    {
                                        SAVE_SAMPLECOUNT++;
                                        // Eight-value rows hold all channels, but only the first
                                        // four values decide between single and double tabs.
                                        if (gestval_9 != 0 || gestval_8 != 0 || gestval_7 != 0 || gestval_6 != 0)
                                        {
                                            rawdata = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}", gestval_9.ToString(), gestval_8.ToString(), gestval_7.ToString(), gestval_6.ToString(), gestval_5.ToString(), gestval_4.ToString(), gestval_3.ToString(), gestval_2.ToString(), SAVE_SAMPLECOUNT);
                                        }
                                        else
                                        {
                                            rawdata = string.Format("{0}\t\t{1}\t\t{2}\t\t{3}\t\t{4}\t\t{5}\t\t{6}\t\t{7}\t\t{8}", gestval_9.ToString(), gestval_8.ToString(), gestval_7.ToString(), gestval_6.ToString(), gestval_5.ToString(), gestval_4.ToString(), gestval_3.ToString(), gestval_2.ToString(), SAVE_SAMPLECOUNT);
                                        }
                                    }
                                   
                                    // Each row ends with two tabs, a 24-hour time followed by the
                                    // AM/PM designator (for example 14:05:09 PM), and a newline.
                                    // AppendAllText opens, appends and closes the file for every
                                    // packet.
                                    rawdata = rawdata + System.DateTime.Now.ToString("\t\tHH:mm:ss tt");
                                    rawdata = rawdata + Environment.NewLine;
                                    File.AppendAllText(currentRawfilePath, rawdata);
                                }
                                catch (Exception e)
                                {
                                    EndRawDataSave(e); // Maintain band Rate
                                }
                            }
                            
                        }
                    }
                }
                else//raw 
                {
                    uint b_val0 = data[0];
                    uint b_val1 = data[1];
                    uint b_val2 = data[2];
                    uint b_val3 = data[3];
                    uint b_val4 = data[4];
                    uint b_val5 = data[5];
                }
                return true;
            }
            else
            {
                ushort nAFEDataSample0 = 0, nAFEDataSample1 = 0;
                ushort nAFEDataSample2 = 0, nAFEDataSample3 = 0;

                if (cbX1X2Y1Y2.Checked && data != null)
                {
                    nAFEDataSample0 = 0; nAFEDataSample1 = 0;
                    nAFEDataSample2 = 0; nAFEDataSample3 = 0;

                    // Each pair forms one sample, high byte first: data[0] 0x12 and data[1] 0x34
                    // give 0x1234, which is 4660. The ushort cast keeps only the low 16 bits, and
                    // at least eight values are needed or indexing throws.
                    nAFEDataSample0 = (ushort)((data[0] << 8) + data[1]);
                    nAFEDataSample1 = (ushort)((data[2] << 8) + data[3]);
                    nAFEDataSample2 = (ushort)((data[4] << 8) + data[5]);
                    nAFEDataSample3 = (ushort)((data[6] << 8) + data[7]);

                    try
                    {
                        double val1 = (double)(nAFEDataSample1 - nAFEDataSample0) / (double)(nAFEDataSample0 + nAFEDataSample1);
                        double val2 = (double)(nAFEDataSample2 - nAFEDataSample3) / (double)(nAFEDataSample2 + nAFEDataSample3);
                    }
                    catch (Exception e)
                    {
                        ExceptionPrint.PrintException(GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message, false);
                        return false;
                    }

                    if (m_Pause != true)
                    {
                        // Samples are plotted and saved only in Time View while not paused; other
                        // tabs ignore them here.
                        if (string.Equals(m_CurrentTabName, "Time View"))
                        {
                            UpdateGraphViewX1X2Y1Y2(nAFEDataSample0, nAFEDataSample1, nAFEDataSample2, nAFEDataSample3);

                            //**************//
                            // Save Raw Data
                            //**************//
                            if (cbSaveRawData.Checked && collectRawData == true)
                            {
                                try
                                {
                                    string rawdata = "";

                                    // A row is built only for an 8-value packet; any other length
                                    // leaves rawdata empty, so a bare newline is appended. These
                                    // rows carry no header and no sample count, and the time has
                                    // no leading tabs.
                                    if (data.Length == 8)
                                    {
                                        rawdata = string.Format("{0}\t{1}\t{2}\t{3}\t{4}",
                                            nAFEDataSample0.ToString(), nAFEDataSample1.ToString(), nAFEDataSample2.ToString(),
                                            nAFEDataSample3.ToString(), DateTime.Now.ToString("HH:mm:ss tt"));
                                    }

                                    rawdata = rawdata + Environment.NewLine;
                                    File.AppendAllText(currentRawfilePath, rawdata);

                                }
                                catch (Exception e)
                                {
                                    EndRawDataSave(e); // Maintain band Rate
                                }
                            }
                        }
                    }
                }
                else
                {
                    uint b_val0 = data[0];
                    uint b_val1 = data[1];
                    uint b_val2 = data[2];
                    uint b_val3 = data[3];
                    uint b_val4 = data[4];
                    uint b_val5 = data[5];
                }
                return true;
            }
            
        }
        /// <summary>
        /// A failed raw-data write ends the recording, and the user is told once. The data thread
        /// does not wait for the message.
        /// </summary>
        private void EndRawDataSave(Exception e)
        {
            // The flag is cleared at once on the calling thread, so the packets that follow skip
            // saving even before the UI thread has unchecked the box.
            collectRawData = false;
            BeginInvoke((MethodInvoker)delegate { cbSaveRawData.Checked = false; ExceptionPrint.PrintError(GetType().Name, "Save Raw Data", e.Message, true); });
        }
        /// <summary>
        /// Picks the raw-file header by exact match on the slot mode, and the 16- and 32-bit forms
        /// of each mode share one header. A mode not listed leaves rawdata unchanged, so from the
        /// caller's empty string the file starts with just two line breaks.
        /// </summary>
        public void saverawdata_slotnames(ref string rawdata)
        {
            if (uarttransferclass.current_mode == "Slot A Sum 16-Bits" || uarttransferclass.current_mode == "Slot A Sum 32-Bits")
            {
                rawdata = string.Format("{0}\t{1}", "SUM_SLOTA", "Sample", "Timestamp");

            }
            else if (uarttransferclass.current_mode == "Slot B Sum 16-Bits" || uarttransferclass.current_mode == "Slot B Sum 32-Bits")
            {
                rawdata = string.Format("{0}\t{1}", "SUM_SLOTB", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot A Dig-Int_1 16-Bits" || uarttransferclass.current_mode == "Slot A Dig-Int_1 32-Bits")
            {
                rawdata = string.Format("{0}\t{1}", "DI_A", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot B Dig-Int_1 16-Bits" || uarttransferclass.current_mode == "Slot B Dig-Int_1 32-Bits")
            {
                rawdata = string.Format("{0}\t{1}", "DI_B", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot AB Dig-Int_1 16-Bits" || uarttransferclass.current_mode == "Slot AB Dig-Int_1 32-Bits")
            {
                rawdata = string.Format("{0}\t{1}\t{2}", "DI_A", "DI_B", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot A Dig-Int_2 16-Bits" || uarttransferclass.current_mode == "Slot A Dig-Int_2 32-Bits")
            {
                rawdata = string.Format("{0}\t\t{1}\t\t{2}", "DI_SAMP_A", "DI_BG_A", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot B Dig-Int_2 16-Bits" || uarttransferclass.current_mode == "Slot B Dig-Int_2 32-Bits")
            {
                rawdata = string.Format("{0}\t\t{1}\t\t{2}", "DI_SAMP_B", "DI_BG_B", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot AB Dig-Int_2 16-Bits" || uarttransferclass.current_mode == "Slot AB Dig-Int_2 32-Bits")
            {
                rawdata = string.Format("{0}\t\t{1}\t\t{2}\t\t{3}\t\t{4}", "DI_SAMP_A", "DI_BG_A", "DI_SAMP_B", "DI_BG_B", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot AB Sum 16-Bits" || uarttransferclass.current_mode == "Slot AB Sum 32-Bits")
            {
                rawdata = string.Format("{0}\t\t{1}\t\t{2}", "SUM_SLOTA", "SUM_SLOTB", "Sample", "Timestamp");
            }
            else if (uarttransferclass.current_mode == "Slot A 16-Bits" || uarttransferclass.current_mode == "Slot B 16-Bits" || uarttransferclass.current_mode == "Slot AB 16-Bits" || uarttransferclass.current_mode == "Slot A 32-Bits" || uarttransferclass.current_mode == "Slot B 32-Bits" || uarttransferclass.current_mode == "Slot AB 32-Bits")
            {
                rawdata = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}", "CH1_A", "CH2_A", "CH3_A", "CH4_A", "CH1_B", "CH2_B", "CH3_B", "CH4_B", "Sample", "Timestamp");
            }
        }

        /// <summary>
        /// Reads the first eight bytes when DriverModeB is 7 and the first sixteen otherwise, so a
        /// shorter array throws on indexing. It returns true whenever the reads succeed.
        /// </summary>
        protected override bool DataHandlerB(byte[] data)
        {
            if (DriverModeB == 7)
            {
                uint nLpVal0 = data[0];
                uint nLpVal1 = data[1];
                uint nLpVal2 = data[2];
                uint nLpVal3 = data[3];
                uint nLpVal4 = data[4];
                uint nLpVal5 = data[5];
                uint nLpVal6 = data[6];
                uint nLpVal7 = data[7];
            }
            else
            {
                uint nLpVal0 = data[0];
                uint nLpVal1 = data[1];
                uint nLpVal2 = data[2];
                uint nLpVal3 = data[3];
                uint nLpVal4 = data[4];
                uint nLpVal5 = data[5];
                uint nLpVal6 = data[6];
                uint nLpVal7 = data[7];
                uint nLpVal8 = data[8];
                uint nLpVal9 = data[9];
                uint nLpVal10 = data[10];
                uint nLpVal11 = data[11];
                uint nLpVal12 = data[12];
                uint nLpVal13 = data[13];
                uint nLpVal14 = data[14];
                uint nLpVal15 = data[15];
            }

            return true;
        }
        /// <summary>
        /// Resets the channel display after a slot mode change. It ticks all eight channel boxes
        /// and their eight average and eight SD boxes, and clears the six sum-related boxes. It
        /// re-runs itself on the UI thread through Invoke when gb_SlotA reports a cross-thread
        /// call.
        /// </summary>
        public void channel_checkBox()
        {
            if (gb_SlotA.InvokeRequired)
            {
                channel_checkBox_Callback d = new channel_checkBox_Callback(channel_checkBox);
                this.Invoke(d, new object[] { });

                return;
            }
            checkBox1.Checked = true;
            checkBox2.Checked = true;
            checkBox3.Checked = true;
            checkBox4.Checked = true;
            checkBox5.Checked = true;
            checkBox6.Checked = true;
            checkBox7.Checked = true;
            checkBox8.Checked = true;
            cb_AvgA1.Checked = true;
            cb_AvgA2.Checked = true;
            cb_AvgA3.Checked = true;
            cb_AvgA4.Checked = true;
            cb_AvgB1.Checked = true;
            cb_AvgB2.Checked = true;
            cb_AvgB3.Checked = true;
            cb_AvgB4.Checked = true;
            cb_SDA1.Checked = true;
            cb_SDA2.Checked = true;
            cb_SDA3.Checked = true;
            cb_SDA4.Checked = true;
            cb_SDB1.Checked = true;
            cb_SDB2.Checked = true;
            cb_SDB3.Checked = true;
            cb_SDB4.Checked = true;
            cb_SlotASum.Checked = false;
            cb_SlotBSum.Checked = false;
            cb_AvgSumA.Checked = false;
            cb_AvgSumB.Checked = false;
            cb_SDsum_A.Checked = false;
            cb_SDsum_B.Checked = false;
        }

    } //class GestureXYIViewClass
}//namespace Analog.Views
