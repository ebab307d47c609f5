/*
 * Applies the form's register settings to the device by comparing controls with cached values from
 * the last apply, and calling a write routine only where they differ. UpdateDeviceRegisters is the
 * full apply, including slot mode, LED trim and sampling-rate changes that also refresh the graph
 * view. UpdateDeviceRegistersOnUiThread is a narrower apply that marshals itself onto the UI
 * thread, and Start runs the full apply from a worker thread through Invoke. The write_* routines
 * read a register through m_rc, place control values into bit ranges with m_bvc.setBitValues, and
 * write back only when the result is below MAX_VAL. SlotMode_Selected maps the slot-mode text to
 * transfer, driver and UDP settings, then re-writes four mode registers, and the remaining methods
 * are small menu, grid, key and checkbox handlers.
 */
using Analog.Generic;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ADUX1020_Tool
{
    public partial class MainWindows : Form
    {
        private delegate bool DisconnectCallback();
        /// <summary>
        /// Full apply, run on the UI thread because it reads control values and sets
        /// Cursor.Current. Slot mode is handled first, before any register write, and sampling
        /// frequency and decimation come last, each followed by the graph refresh that depends on
        /// them.
        /// </summary>
        public void UpdateDeviceRegisters()
        {
            Cursor.Current = Cursors.WaitCursor;
            // A slot switch is detected by text, not index: slotmode_selected holds the text last
            // applied, so choosing the same entry again does nothing.
            bool slotSwitchDetected = (slotmode_selected != cmb_slotmode.Text);
            if (slotSwitchDetected)
            {
                slotmode_selected = cmb_slotmode.Text;
                // SlotMode_Selected reads cmb_slotmode.Text itself; slotmode_selected is set first
                // only to record what has now been applied.
                SlotMode_Selected();
                //graphupdate Auto-Scale for graphs
                m_graphview.SlotgbUpdated = false;
                m_graphview.SlotA_SD_Mean_Updated = false;
                m_graphview.SlotB_SD_Mean_Updated = false;
            }

            if (Led_selectA != cmb_LedSelect_A.SelectedIndex)
                LEDselectA();

            if (Led_selectB != cmb_LedSelect_B.SelectedIndex)
                LEDselectB();

            // Each trackbar sets one fine-current field of the single LED_TRIM register. The
            // cached Track_Led value is updated before the write, so an unchanged trackbar is
            // skipped next time; if two trackbars changed, LED_TRIM is written and its view
            // refreshed once per field.
            if (Track_Led1 != trb_led1.Value)
            {
                Track_Led1 = trb_led1.Value;                
                m_rc.I2CSetRegisterFieldValue("LED_TRIM", "ILED1_FINE", Track_Led1);
                SelectedFieldViewUpdate("LED_TRIM");
            }
            if (Track_Led2 != trb_led2.Value)
            {
                Track_Led2 = trb_led2.Value;
                m_rc.I2CSetRegisterFieldValue("LED_TRIM", "ILED2_FINE", Track_Led2);
                SelectedFieldViewUpdate("LED_TRIM");
            }
            if (Track_Led3 != trb_led3.Value)
            {
                Track_Led3 = trb_led3.Value;
                m_rc.I2CSetRegisterFieldValue("LED_TRIM", "ILED3_FINE", Track_Led3);
                SelectedFieldViewUpdate("LED_TRIM");
            }
            if (Led_statusA != cmb_ledstatus_A.SelectedIndex)
                LEDStatusA();

            if (Led_statusB != cmb_ledstatus_B.SelectedIndex)
                LEDStatusB();

            if (Pulse_PeriodA != num_pulseA.Value)
                Write_PulsePeriod_A();

            if (Pulse_PeriodB != num_pulseB.Value)
                Write_PulsePeriod_B();

            // Width and offset share PULSE_OFFSET_A, so a change in either one leads to a single
            // combined read-modify-write of that register.
            if (Pulse_WidthA != numpulsewidth_A.Value || Pulse_OffsetA != num_pulseOffsetA.Value)
                write_pulsewidth_offset_A();

            if (Pulse_WidthB != num_PulsewidthB.Value || Pulse_OffsetB != num_pulseOffsetB.Value)
                write_pulsewidth_offset_B();

            // Fine offset, offset and width all live in AFE_CTRL_A and are written together by
            // write_AFEcontrols_A.
            if (AFE_FineOffsetA != (int)num_AFEfineOffsetA.Value || AFE_OffsetA != num_AFEoffsetA.Value || AFE_WidthA != numAFEwidth_A.Value)
                write_AFEcontrols_A();

            if (AFE_FineOffsetB != num_AFEfineOffsetB.Value || AFE_OffsetB != num_AFEoffsetB.Value || AFE_WidthB != num_AFEwidthB.Value)
                write_AFEcontrols_B();

            // Coarse current and scale factor of one LED are applied together by LEDCurrent1, so a
            // change in either control triggers it.
            if (Ledcurrent1_index != cmb_ledcoarse1.SelectedIndex || LedPercent1_index != cmb_ledscalefactor1.SelectedIndex)
                LEDCurrent1();

            if (Ledcurrent2_index != cmb_ledcoarse2.SelectedIndex || LedPercent2_index != cmb_ledscalefactor2.SelectedIndex)
                LEDCurrent2();

            if (Ledcurrent3_index != cmb_ledcoarse3.SelectedIndex || LedPercent3_index != cmb_ledscalefactor3.SelectedIndex)
                LEDCurrent3();

            if (TIA_selectedGain_A != cmb_TIAgain_A.SelectedIndex)
                TIAgainA();

            if (TIA_selectedGain_B != cmb_TIAgain_B.SelectedIndex)
                TIAgainB();

            // After a new sampling frequency is written, UpdateSamplingFrequency and
            // fftGraphAxisChange run so the FFT axis follows the new rate. The decimation block
            // below repeats both calls, so changing both values runs them twice.
            if (Samp_Frequency != num_sampfrequency.Value)
            {
                Write_Sampling_Frequency();

                UpdateSamplingFrequency();


                m_graphview.fftGraphAxisChange();
            }

            if (dec_rate != cmb_decrate.SelectedIndex)
            {
                Write_DecRate();

                UpdateSamplingFrequency();

                m_graphview.fftGraphAxisChange();
            }
            Cursor.Current = Cursors.Default;
            // is_applyclicked is cleared only after every write above has returned.
            uarttransferclass.is_applyclicked = false;

        }

        private delegate void UpdateDeviceRegistersOnUiThreadCallback();

        /// <summary>
        /// If called off the UI thread, this method calls itself again through Invoke, which blocks
        /// until the UI-thread run finishes. Unlike UpdateDeviceRegisters, it does not handle slot
        /// mode, the LED_TRIM trackbars or the graph refresh. It writes sampling frequency and
        /// decimation first, and after an LED current change it also calls the matching
        /// ledN_final_current_change routine.
        /// </summary>
        private void UpdateDeviceRegistersOnUiThread()
        {
            // InvokeRequired is checked on cmb_decrate; any control created on the form's thread
            // gives the same answer.
            if (cmb_decrate.InvokeRequired)
            {
                UpdateDeviceRegistersOnUiThreadCallback d = new UpdateDeviceRegistersOnUiThreadCallback(UpdateDeviceRegistersOnUiThread);
                this.Invoke(d);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                if (Samp_Frequency != num_sampfrequency.Value)
                    Write_Sampling_Frequency();

                if (dec_rate != cmb_decrate.SelectedIndex)
                    Write_DecRate();


                if (Led_selectA != cmb_LedSelect_A.SelectedIndex)
                    LEDselectA();


                    if (Led_selectB != cmb_LedSelect_B.SelectedIndex)
                    LEDselectB();

                if (Led_statusA != cmb_ledstatus_A.SelectedIndex)
                    LEDStatusA();

                if (Led_statusB != cmb_ledstatus_B.SelectedIndex)
                    LEDStatusB();

                if (Pulse_PeriodA != num_pulseA.Value)
                    Write_PulsePeriod_A();

                if (Pulse_PeriodB != num_pulseB.Value)
                    Write_PulsePeriod_B();

                if (Pulse_WidthA != numpulsewidth_A.Value || Pulse_OffsetA != num_pulseOffsetA.Value)
                    write_pulsewidth_offset_A();

                if (Pulse_WidthB != num_PulsewidthB.Value || Pulse_OffsetB != num_pulseOffsetB.Value)
                    write_pulsewidth_offset_B();

                if (AFE_FineOffsetA != num_AFEfineOffsetA.Value || AFE_OffsetA != num_AFEoffsetA.Value || AFE_WidthA != numAFEwidth_A.Value)
                    write_AFEcontrols_A();

                if (AFE_FineOffsetB != num_AFEfineOffsetB.Value || AFE_OffsetB != num_AFEoffsetB.Value || AFE_WidthB != num_AFEwidthB.Value)
                    write_AFEcontrols_B();

                if (Ledcurrent1_index != cmb_ledcoarse1.SelectedIndex || LedPercent1_index != cmb_ledscalefactor1.SelectedIndex)
                {
                    LEDCurrent1();
                    led1_final_current_change();
                }

                if (Ledcurrent2_index != cmb_ledcoarse2.SelectedIndex || LedPercent2_index != cmb_ledscalefactor2.SelectedIndex)
                {
                    LEDCurrent2();
                    led2_final_current_change();
                }

                if (Ledcurrent3_index != cmb_ledcoarse3.SelectedIndex || LedPercent3_index != cmb_ledscalefactor3.SelectedIndex)
                {
                    LEDCurrent3();
                    led3_final_current_change();
                }

                if (TIA_selectedGain_A != cmb_TIAgain_A.SelectedIndex)
                    TIAgainA();

                if (TIA_selectedGain_B != cmb_TIAgain_B.SelectedIndex)
                    TIAgainB();

                Cursor.Current = Cursors.Default;
                uarttransferclass.is_applyclicked = false;
            }
        }

        /// <summary>
        /// Read-modify-write of PULSE_OFFSET_A. The current value is fetched, the cached
        /// Pulse_OffsetA and Pulse_WidthA are taken from the controls, and the offset goes to bits
        /// 0 to 7 and the width to bits 8 to 12 through setBitValues. The result is written, and
        /// the field view refreshed, only if it is below MAX_VAL.
        /// </summary>
        public void write_pulsewidth_offset_A()
        {
            // value is a form field shared by all the write routines here, not a local. The caches
            // below are updated before the MAX_VAL check, so a skipped write is not retried by the
            // next apply unless the controls change again.
            value = (UInt16)m_rc.I2CGetRegisterValue("PULSE_OFFSET_A");
            Pulse_OffsetA = (int)num_pulseOffsetA.Value;
            Pulse_WidthA = (int)numpulsewidth_A.Value;

            value = (UInt16)m_bvc.setBitValues(value, Pulse_OffsetA, 0, 7);
            value = (UInt16)m_bvc.setBitValues(value, Pulse_WidthA, 8, 12);

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("PULSE_OFFSET_A", value);
                SelectedFieldViewUpdate("PULSE_OFFSET_A");
            }

        }

        /// <summary>
        /// Same packing as write_pulsewidth_offset_A, applied to PULSE_OFFSET_B with the B-slot
        /// controls.
        /// </summary>
        public void write_pulsewidth_offset_B()
        {
            value = (UInt16)m_rc.I2CGetRegisterValue("PULSE_OFFSET_B");
            Pulse_OffsetB = (int)num_pulseOffsetB.Value;
            Pulse_WidthB = (int)num_PulsewidthB.Value;

            value = (UInt16)m_bvc.setBitValues(value, Pulse_OffsetB, 0, 7);
            value = (UInt16)m_bvc.setBitValues(value, Pulse_WidthB, 8, 12);

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("PULSE_OFFSET_B", value);
                SelectedFieldViewUpdate("PULSE_OFFSET_B");
            }
        }

        /// <summary>
        /// Read-modify-write of AFE_CTRL_A: fine offset into bits 0 to 4, offset into bits 5 to 10
        /// and width into bits 11 to 15, with the same MAX_VAL gate before writing.
        /// </summary>
        public void write_AFEcontrols_A()
        {
            value = (UInt16)m_rc.I2CGetRegisterValue("AFE_CTRL_A");
            // The fine-offset control is divided by 31.25 and truncated to a whole step count; for
            // example, 100 / 31.25 = 3.2 gives 3, and 93.75 gives exactly 3.
            AFE_FineOffsetA = (int)(num_AFEfineOffsetA.Value / 31.25M);
            AFE_OffsetA = (int)num_AFEoffsetA.Value;
            AFE_WidthA = (int)numAFEwidth_A.Value;

            value = (UInt16)m_bvc.setBitValues(value, (int)AFE_FineOffsetA, 0, 4);
            value = (UInt16)m_bvc.setBitValues(value, AFE_OffsetA, 5, 10);
            value = (UInt16)m_bvc.setBitValues(value, AFE_WidthA, 11, 15);

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_CTRL_A", value);
                SelectedFieldViewUpdate("AFE_CTRL_A");
            }
        }

        /// <summary>
        /// Same as write_AFEcontrols_A for AFE_CTRL_B. Here the quotient is kept as a decimal in
        /// AFE_FineOffsetB and truncated only when cast to int for setBitValues.
        /// </summary>
        public void write_AFEcontrols_B()
        {
            value = (UInt16)m_rc.I2CGetRegisterValue("AFE_CTRL_B");
            AFE_FineOffsetB = (num_AFEfineOffsetB.Value / 31.25M);
            AFE_OffsetB = (int)num_AFEoffsetB.Value;
            AFE_WidthB = (int)num_AFEwidthB.Value;

            value = (UInt16)m_bvc.setBitValues(value, (int)AFE_FineOffsetB, 0, 4);
            value = (UInt16)m_bvc.setBitValues(value, AFE_OffsetB, 5, 10);
            value = (UInt16)m_bvc.setBitValues(value, AFE_WidthB, 11, 15);

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_CTRL_B", value);
                SelectedFieldViewUpdate("AFE_CTRL_B");
            }
        }
        /// <summary>
        /// Starts a worker thread whose one job is to Invoke UpdateDeviceRegisters on the UI
        /// thread; the worker blocks until that apply finishes and then ends. The method returns
        /// true once the thread has started. If creating or starting it throws, m_workerThread is
        /// cleared, the error is printed and the method returns false.
        /// </summary>
        private bool Start()
        {
            Trace.TraceInformation(this.GetType().Name);
            try
            {
                // Runs the full apply from a worker thread. UpdateDeviceRegisters reads controls and
                // sets the cursor, so it is marshalled onto the UI thread.
                m_threadDelegate = new ThreadStart(() =>
                {
                    this.Invoke(new MethodInvoker(UpdateDeviceRegisters));
                });

                m_workerThread = new Thread(m_threadDelegate);
                m_workerThread.Start();
                m_workerThread.Priority = ThreadPriority.Lowest;
                return true;
            }
            catch (Exception exception)
            {
                m_workerThread = null;
                ExceptionPrint.PrintException(this.GetType().Name, MethodBase.GetCurrentMethod().Name, exception.Message);
            }
            return false;
        }
        /// <summary>
        /// When the File menu opens while connected, loading or applying a configuration is
        /// disabled during play and re-enabled otherwise. When not connected, the items keep
        /// whatever state they had.
        /// </summary>
        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_connected)
            {
                if (m_graphview.DriverClass_22.is_playclicked == true)
                {
                    loadCfgToolStripMenuItem.Enabled = false;
                    applyConfigToolStripMenuItem.Enabled = false;
                }
                else
                {
                    loadCfgToolStripMenuItem.Enabled = true;
                    applyConfigToolStripMenuItem.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Repaints the register grid on every scroll.
        /// </summary>
        private void dgRegisters_Scroll(object sender, ScrollEventArgs e)
        {
            dgRegisters.Invalidate();
        }
        /// <summary>
        /// Key filter for the hex address box. The pattern accepts one hex digit (0-9, a-f, A-F)
        /// and backspace is also let through; any other key is marked handled so the TextBox drops
        /// it. For example, 'B' passes, while 'G' or a space is dropped.
        /// </summary>
        private void tb_RegAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;

            if (!System.Text.RegularExpressions.Regex.IsMatch(ch.ToString(), @"\A\b[0-9a-fA-F]+\b\Z")
                && !e.KeyChar.ToString().Contains((char)Keys.Back))
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }
        /// <summary>
        /// Same single-hex-digit filter as the address box, applied to the value box.
        /// </summary>
        private void tb_RegValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;

            if (!System.Text.RegularExpressions.Regex.IsMatch(ch.ToString(), @"\A\b[0-9a-fA-F]+\b\Z")
                && !e.KeyChar.ToString().Contains((char)Keys.Back))
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }
        /// <summary>
        /// Left empty: a new slot selection takes effect when UpdateDeviceRegisters finds
        /// cmb_slotmode.Text different from slotmode_selected.
        /// </summary>
        private void cmb_slotmode_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the slot-mode text to a code for uarttransferclass.SlotModeSelect, a samplesize and
        /// a driver index from 0 to 23 that follows the branch order. Text that matches no branch
        /// changes none of these, but the steps after the chain still run.
        /// </summary>
        private void SlotMode_Selected()
        {
            if (cmb_slotmode.Text == "Slot A 16-Bits")
            {
                uarttransferclass.current_mode = "Slot A 16-Bits";
                uarttransferclass.SlotModeSelect("t1");
                uarttransferclass.samplesize = 4;
                Refresh();
                m_adux1022drv.slotmode_selectedindex = 0;
                m_udp.current_mode = "Slot A 16-Bits";
            }
            else if (cmb_slotmode.Text == "Slot B 16-Bits")
            {
                uarttransferclass.current_mode = "Slot B 16-Bits";
                uarttransferclass.SlotModeSelect("t2");
                uarttransferclass.samplesize = 4;
                Refresh();
                m_adux1022drv.slotmode_selectedindex = 1;
                m_udp.current_mode = "Slot B 16-Bits";
            }
            else if (cmb_slotmode.Text == "Slot AB 16-Bits")
            {
                // Example: "Slot AB 16-Bits" gives code "t3", samplesize 8 and driver index 2.
                uarttransferclass.current_mode = "Slot AB 16-Bits";
                uarttransferclass.SlotModeSelect("t3");
                uarttransferclass.samplesize = 8;
                Refresh();
                m_adux1022drv.slotmode_selectedindex = 2;
                m_udp.current_mode = "Slot AB 16-Bits";
            }
            else if (cmb_slotmode.Text == "Slot A 32-Bits")
            {
                uarttransferclass.current_mode = "Slot A 32-Bits";
                uarttransferclass.SlotModeSelect("t5");
                uarttransferclass.samplesize = 4;
                Refresh();
                m_adux1022drv.slotmode_selectedindex = 3;
                m_udp.current_mode = "Slot A 32-Bits";
            }
            else if (cmb_slotmode.Text == "Slot B 32-Bits")
            {
                uarttransferclass.current_mode = "Slot B 32-Bits";
                uarttransferclass.SlotModeSelect("t6");
                uarttransferclass.samplesize = 4;
                Refresh();
                m_adux1022drv.slotmode_selectedindex = 4;
                m_udp.current_mode = "Slot B 32-Bits";
            }
            else if (cmb_slotmode.Text == "Slot AB 32-Bits")
            {
                uarttransferclass.current_mode = "Slot AB 32-Bits";
                uarttransferclass.SlotModeSelect("t7");
                uarttransferclass.samplesize = 8;
                Refresh();
                m_adux1022drv.slotmode_selectedindex = 5;
                m_udp.current_mode = "Slot AB 32-Bits";
            }
            else if (cmb_slotmode.Text == "Slot A Sum 16-Bits")
            {
                // From this branch on, Refresh is not called and m_udp.current_mode is not set, so
                // the UDP side keeps the mode it had before.
                uarttransferclass.current_mode = "Slot A Sum 16-Bits";
                uarttransferclass.SlotModeSelect("t11");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 6;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot B Sum 16-Bits")
            {
                uarttransferclass.current_mode = "Slot B Sum 16-Bits";
                uarttransferclass.SlotModeSelect("t12");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 7;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot AB Sum 16-Bits")
            {
                uarttransferclass.current_mode = "Slot AB Sum 16-Bits";
                uarttransferclass.SlotModeSelect("t13");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 8;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot A Sum 32-Bits")
            {
                uarttransferclass.current_mode = "Slot A Sum 32-Bits";
                uarttransferclass.SlotModeSelect("t15");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 9;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot B Sum 32-Bits")
            {
                uarttransferclass.current_mode = "Slot B Sum 32-Bits";
                uarttransferclass.SlotModeSelect("t16");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 10;

            }
            else if (cmb_slotmode.Text == "Slot AB Sum 32-Bits")
            {
                uarttransferclass.current_mode = "Slot AB Sum 32-Bits";
                uarttransferclass.SlotModeSelect("t17");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 11;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot A Dig-Int_1 16-Bits")
            {
                uarttransferclass.current_mode = "Slot A Dig-Int_1 16-Bits";
                uarttransferclass.SlotModeSelect("t41");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 12;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot B Dig-Int_1 16-Bits")
            {
                uarttransferclass.current_mode = "Slot B Dig-Int_1 16-Bits";
                uarttransferclass.SlotModeSelect("t42");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 13;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot AB Dig-Int_1 16-Bits")
            {
                uarttransferclass.current_mode = "Slot AB Dig-Int_1 16-Bits";
                uarttransferclass.SlotModeSelect("t43");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 14;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot A Dig-Int_1 32-Bits")
            {
                uarttransferclass.current_mode = "Slot A Dig-Int_1 32-Bits";
                uarttransferclass.SlotModeSelect("t45");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 15;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot B Dig-Int_1 32-Bits")
            {
                uarttransferclass.current_mode = "Slot B Dig-Int_1 32-Bits";
                uarttransferclass.SlotModeSelect("t46");
                uarttransferclass.samplesize = 1;
                m_adux1022drv.slotmode_selectedindex = 16;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot AB Dig-Int_1 32-Bits")
            {
                uarttransferclass.current_mode = "Slot AB Dig-Int_1 32-Bits";
                uarttransferclass.SlotModeSelect("t47");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 17;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot A Dig-Int_2 16-Bits")
            {
                uarttransferclass.current_mode = "Slot A Dig-Int_2 16-Bits";
                uarttransferclass.SlotModeSelect("t81");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 18;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot B Dig-Int_2 16-Bits")
            {
                uarttransferclass.current_mode = "Slot B Dig-Int_2 16-Bits";
                uarttransferclass.SlotModeSelect("t82");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 19;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot AB Dig-Int_2 16-Bits")
            {
                uarttransferclass.current_mode = "Slot AB Dig-Int_2 16-Bits";
                uarttransferclass.SlotModeSelect("t83");
                uarttransferclass.samplesize = 4;
                m_adux1022drv.slotmode_selectedindex = 20;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot A Dig-Int_2 32-Bits")
            {
                uarttransferclass.current_mode = "Slot A Dig-Int_2 32-Bits";
                uarttransferclass.SlotModeSelect("t85");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 21;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot B Dig-Int_2 32-Bits")
            {
                uarttransferclass.current_mode = "Slot B Dig-Int_2 32-Bits";
                uarttransferclass.SlotModeSelect("t86");
                uarttransferclass.samplesize = 2;
                m_adux1022drv.slotmode_selectedindex = 22;
                //udp stream is not supported
            }
            else if (cmb_slotmode.Text == "Slot AB Dig-Int_2 32-Bits")
            {
                uarttransferclass.current_mode = "Slot AB Dig-Int_2 32-Bits";
                uarttransferclass.SlotModeSelect("t87");
                uarttransferclass.samplesize = 4;
                m_adux1022drv.slotmode_selectedindex = 23;
                //udp stream is not supported
            }


            // For any text, the UDP raw transfer is stopped and the mode registers re-written.
            // Then, if the driver is playing, DriverDataQueueA is replaced with a new empty queue,
            // discarding samples queued before the switch.
            m_udp.StopRawDataTransfer();
            refresh_Opmode();
            if (m_adux1022drv.is_playclicked)
            {
                try
                {
                    m_adux1022drv.DriverDataQueueA = null;
                    m_adux1022drv.DriverDataQueueA = new ConcurrentQueue<UInt32>();
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Reads OP_MODE_CFG, CALIBRATE, AFE_TRIM_A and AFE_TRIM_B in that order and writes each
        /// value back unchanged, skipping any whose read value is not below MAX_VAL.
        /// </summary>
        private void refresh_Opmode()
        {
            value = (UInt16)m_rc.I2CGetRegisterValue("OP_MODE_CFG");

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("OP_MODE_CFG", value);
            }

            value = (UInt16)m_rc.I2CGetRegisterValue("CALIBRATE");

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("CALIBRATE", value);
            }

            value = (UInt16)m_rc.I2CGetRegisterValue("AFE_TRIM_A");

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_TRIM_A", value);
            }

            value = (UInt16)m_rc.I2CGetRegisterValue("AFE_TRIM_B");

            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_TRIM_B", value);
            }
        }

        /// <summary>
        /// When the Tools menu opens, firmware update is disabled while uarttransferclass reports
        /// play and enabled otherwise.
        /// </summary>
        private void toolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (uarttransferclass.Play_clicked == true)
            {
                firmwareUpdateToolStripMenuItem.Enabled = false;
            }
            else
            {
                firmwareUpdateToolStripMenuItem.Enabled = true;
            }
        }
        /// <summary>
        /// Scans every row; with several rows selected, the highest selected index ends up in
        /// SelecReg, and with none selected SelecReg keeps its old value.
        /// </summary>
        private void dgRegisters_SelectionChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < dgRegisters.RowCount; i++)
            {
                if (dgRegisters.Rows[i].Selected)
                {
                    m_rc.SelecReg = i;
                }
            }
        }

        /// <summary>
        /// The checkbox drives the UDP stream: checking starts it, unchecking shuts it down, and
        /// the label text shows the current state.
        /// </summary>
        private void cb_enableUDP_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_enableUDP.Checked)
            {
                cb_enableUDP.Text = "UDP (Enabled)";
                m_udp.Start();
            }
            else
            {
                cb_enableUDP.Text = "UDP (Disabled)";
                m_udp.Shutdown();
            }
        }
    }
}
