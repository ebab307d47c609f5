/*
 * Turns the high-level settings panel of the form into device register writes. The controls cover
 * per-slot (A/B) offsets, LED selection, LED disable, TIA gain, LED drive current, decimation and
 * sampling frequency. Most writer methods read a named register through I2CGetRegisterValue, place
 * the control's value into a bit range with setBitValues, and write it back through
 * I2CSetRegisterValue when the result is below MAX_VAL. They then call SelectedFieldViewUpdate so
 * the register grid refreshes its field view if that register's row is selected. Keyboard and
 * mouse handlers share the is_KeyPressed flag, together with is_ChangingIndex, to decide when a
 * combo box change moves focus to pan_HighLevel. The LED current handlers also recompute a
 * displayed current from the coarse, fine and scale controls, and a menu handler leads into the
 * firmware flashing tool.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Management;
using Analog.Register;
using Analog.CfgSupport;
using Analog.ADUX1020Driver;
using System.Linq;


namespace ADUX1020_Tool
{
	public partial class MainWindows : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes the pulse offset only when the numeric box differs from the cached Pulse_OffsetB,
		/// so repeated calls with an unchanged box cause no register traffic. The cache is updated
		/// before the MAX_VAL check, so if that check ever skipped the write, the same box value
		/// would not be tried again.
		/// </summary>
		private void Write_PulseOffsetB()
        {
            int regValue = 0;
            if (Pulse_OffsetB!= (int)num_pulseOffsetB.Value)
            {               
                // Reading first means the write below starts from the current PULSE_OFFSET_B
                // contents; only bits 0 to 7 are handed the new value.
                regValue = (ushort)m_rc.I2CGetRegisterValue("PULSE_OFFSET_B", false);

                int val = (int)num_pulseOffsetB.Value;
                Pulse_OffsetB = val;

                // The result is cast to ushort before the MAX_VAL comparison, so any bits above 15
                // returned by setBitValues are dropped.
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 0, 7);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("PULSE_OFFSET_B", regValue);

                    // Refreshes the field view only when this register's row is the selected one
                    // in the grid; see SelectedFieldViewUpdate.
                    SelectedFieldViewUpdate("PULSE_OFFSET_B");
                }
            }

        }

        /// <summary>
        /// Pressing Enter (character 13) moves focus off the numeric box onto pan_HighLevel.
        /// </summary>
        private void num_AFEoffsetA_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                pan_HighLevel.Focus();
            }
        }
        private void num_AFEoffsetA_Enter(System.Object sender, System.EventArgs e)
        {
            // Removing before adding keeps this method from stacking subscriptions: without the
            // removal, every entry into the box would attach one more copy of the MouseLeave
            // handler.
            num_AFEoffsetA.MouseLeave -= new System.EventHandler(num_AFEoffsetA_MouseLeave);
            num_AFEoffsetA.MouseLeave += new System.EventHandler(num_AFEoffsetA_MouseLeave);
        }
        private void num_AFEoffsetA_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Same change-check pattern as Write_PulseOffsetB, but the offset goes into bits 5 to 10
        /// of AFE_CTRL_A. Bits 0 to 4 of the same register are written by Write_AFE_FineOffsetA.
        /// Because both methods read AFE_CTRL_A before writing, each starts from whatever the other
        /// last wrote.
        /// </summary>
        private void Write_AFE_OffsetA()
        {
            int regValue = 0;
            if (AFE_OffsetA != (int)num_AFEoffsetA.Value)
            {
                regValue = (ushort)m_rc.I2CGetRegisterValue("AFE_CTRL_A", false);
                int val = (int)num_AFEoffsetA.Value;
                AFE_OffsetA = val;
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 5, 10);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("AFE_CTRL_A", regValue);

                    SelectedFieldViewUpdate("AFE_CTRL_A");
                }
            }
        }

       
        private void num_AFEoffsetB_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                pan_HighLevel.Focus();
            }
        }
        /// <summary>
        /// Same single-subscription pattern as num_AFEoffsetA_Enter, for the slot B box.
        /// </summary>
        private void num_AFEoffsetB_Enter(System.Object sender, System.EventArgs e)
        {
            num_AFEoffsetB.MouseLeave -= new System.EventHandler(num_AFEoffsetB_MouseLeave);
            num_AFEoffsetB.MouseLeave += new System.EventHandler(num_AFEoffsetB_MouseLeave);
        }
        private void num_AFEoffsetB_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Slot B counterpart of Write_AFE_OffsetA, using bits 5 to 10 of AFE_CTRL_B and the
        /// AFE_OffsetB cache.
        /// </summary>
        private void Write_AFE_OffsetB()
        {
            int regValue = 0;
            if (AFE_OffsetB != (int)num_AFEoffsetB.Value)
            {
                regValue = (ushort)m_rc.I2CGetRegisterValue("AFE_CTRL_B", false);
                int val = (int)num_AFEoffsetB.Value;
                AFE_OffsetB = val;
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 5, 10);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("AFE_CTRL_B", regValue);

                    SelectedFieldViewUpdate("AFE_CTRL_B");
                }
            }
        }


        private void num_AFEfineOffsetA_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                pan_HighLevel.Focus();
            }
        }
        private void num_AFEfineOffsetA_Enter(System.Object sender, System.EventArgs e)
        {
            num_AFEfineOffsetA.MouseLeave -= new System.EventHandler(num_AFEfineOffsetA_MouseLeave);
            num_AFEfineOffsetA.MouseLeave += new System.EventHandler(num_AFEfineOffsetA_MouseLeave);
        }
        private void num_AFEfineOffsetA_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The box holds the fine offset in units of 0.03125, and the register field stores the
        /// whole number of steps. For example, 0.25 gives 0.25 / 0.03125 = 8. A value between steps
        /// such as 0.1 gives 3.2, which the int cast truncates to 3. The step count goes into bits
        /// 0 to 4 of AFE_CTRL_A, next to the coarse offset in bits 5 to 10.
        /// </summary>
        private void Write_AFE_FineOffsetA()
        {
            int regValue = 0;

            // The comparison uses the truncated step count, so two box values inside the same step
            // count as unchanged and cause no write. For example, 0.1 and 0.12 both give 3.
            if (AFE_FineOffsetA != (int)(num_AFEfineOffsetA.Value / (decimal)(0.03125)))
            {
                regValue = (ushort)m_rc.I2CGetRegisterValue("AFE_CTRL_A", false);

                int val = (int)(num_AFEfineOffsetA.Value / (decimal)(0.03125));
                AFE_FineOffsetA = val;

                regValue = (ushort)m_bvc.setBitValues(regValue, val, 0, 4);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("AFE_CTRL_A", regValue);

                    SelectedFieldViewUpdate("AFE_CTRL_A");
                }
            }
        }


        private void num_AFEfineOffsetB_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                pan_HighLevel.Focus();
            }
        }
        private void num_AFEfineOffsetB_Enter(System.Object sender, System.EventArgs e)
        {
            num_AFEfineOffsetB.MouseLeave -= new System.EventHandler(num_AFEfineOffsetB_MouseLeave);
            num_AFEfineOffsetB.MouseLeave += new System.EventHandler(num_AFEfineOffsetB_MouseLeave);
        }
        private void num_AFEfineOffsetB_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Slot B counterpart of Write_AFE_FineOffsetA, writing the step count into bits 0 to 4 of
        /// AFE_CTRL_B.
        /// </summary>
        private void Write_AFE_FineOffsetB()
        {
            int regValue = 0;
            // The cached step count is compared with the control value divided into steps.
            if (AFE_FineOffsetB != (int)(num_AFEfineOffsetB.Value / (decimal)(0.03125)))
            {
                regValue = (ushort)m_rc.I2CGetRegisterValue("AFE_CTRL_B", false);


                int val = (int)(num_AFEfineOffsetB.Value / (decimal)(0.03125));
                AFE_FineOffsetB = val;

                regValue = (ushort)m_bvc.setBitValues(regValue, val, 0, 4);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("AFE_CTRL_B", regValue);

                    SelectedFieldViewUpdate("AFE_CTRL_B");
                }
            }
        }

        /// <summary>
        /// Same Enter-key focus move as the offset boxes, for the sampling frequency box.
        /// </summary>
        private void num_sampfrequency_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                pan_HighLevel.Focus();
            }
        }
        private void num_sampfrequency_Enter(System.Object sender, System.EventArgs e)
        {
            num_sampfrequency.MouseLeave -= new System.EventHandler(num_sampfrequency_MouseLeave);
            num_sampfrequency.MouseLeave += new System.EventHandler(num_sampfrequency_MouseLeave);
        }
        private void num_sampfrequency_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Unlike the other writers, this one neither checks for a change nor reads the register
        /// first. It always writes the whole SAMPLING_FREQ value, computed as 32000 / (frequency *
        /// 4) with integer division. For 100 that is 32000 / 400 = 80; for 10000 it is 32000 /
        /// 40000 = 0.
        /// </summary>
        private void Write_Sampling_Frequency()
        {
            int regValue = 0;
            // A box value of 0 makes the division throw DivideByZeroException, and a decimal too
            // large for int makes the cast throw OverflowException. Either one is caught and 0 is
            // written instead. Samp_Frequency is assigned before the division, so a box value of 0
            // still sets the cache to 0.
            try
            {
                Samp_Frequency = (int)num_sampfrequency.Value;
                regValue = 32000 / (Samp_Frequency * 4);
            }
            catch (Exception)
            {
                regValue = 0;
            }

            m_rc.I2CSetRegisterValue("SAMPLING_FREQ", regValue);

            SelectedFieldViewUpdate("SAMPLING_FREQ");
            // RdWrDelayTime is set to 20 after every sampling-frequency write, the same value
            // Write_DecRate sets.
            uarttransferclass.RdWrDelayTime = 20;
        }

        /// <summary>
        /// KeyUp and KeyDown mark the selection change as keyboard-driven and a mouse click clears
        /// the mark, so SelectedIndexChanged can tell arrow-key browsing from a mouse pick.
        /// </summary>
        private void cmb_LedSelect_A_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_LedSelect_A_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_LedSelect_A_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }

        /// <summary>
        /// Moves focus only for changes that are not keyboard-driven and happen while
        /// is_ChangingIndex is false. Arrow keys raise no KeyPress, so stepping through items with
        /// them leaves focus in the box until a character key or Enter raises KeyPress.
        /// </summary>
        private void cmb_LedSelect_A_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                pan_HighLevel.Focus();
            }
        }
        /// <summary>
        /// Any character key, Enter included, moves focus off the combo box regardless of the
        /// flags.
        /// </summary>
        private void cmb_LedSelect_A_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            pan_HighLevel.Focus();
        }

        /// <summary>
        /// Maps combo index 0 to 3 onto the same number in bits 0 and 1 of PD_SELECT and caches it
        /// in Led_selectA. Any other index, such as -1 when nothing is selected, skips every
        /// branch. The register is then written back as it was read, and Led_selectA keeps its old
        /// value.
        /// </summary>
        private void LEDselectA()
        {
            int regValue = 0;
            regValue = (ushort)m_rc.I2CGetRegisterValue("PD_SELECT", false);
            if (cmb_LedSelect_A.SelectedIndex == 1)
            {
                Led_selectA = 1;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectA, 0, 1);

            }

            else if (cmb_LedSelect_A.SelectedIndex == 2)
            {
                Led_selectA = 2;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectA, 0, 1);

            }

            else if(cmb_LedSelect_A.SelectedIndex == 3)
            {
                Led_selectA = 3;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectA, 0, 1);
            }
            else if (cmb_LedSelect_A.SelectedIndex == 0)
            {
                Led_selectA = 0;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectA, 0, 1);
            }
            if (regValue < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("PD_SELECT", regValue);

                SelectedFieldViewUpdate("PD_SELECT");
            }   
        }
       
        private void cmb_LedSelect_B_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_LedSelect_B_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_LedSelect_B_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }

        private void cmb_LedSelect_B_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

            if (!is_ChangingIndex && !is_KeyPressed)
            {
                pan_HighLevel.Focus();
            }
        }
        private void cmb_LedSelect_B_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            pan_HighLevel.Focus();
        }
        /// <summary>
        /// Slot B counterpart of LEDselectA, using bits 2 and 3 of the same PD_SELECT register.
        /// Each method reads PD_SELECT first, so the write starts from whatever the other slot's
        /// method last wrote.
        /// </summary>
        private void LEDselectB()
        {
            int regValue = 0;
            regValue = (ushort)m_rc.I2CGetRegisterValue("PD_SELECT", false);
            if (cmb_LedSelect_B.SelectedIndex == 1)
            {
                Led_selectB = 1;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectB, 2, 3);

            }
            else if (cmb_LedSelect_B.SelectedIndex == 2)
            {
                Led_selectB = 2;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectB, 2, 3);

            }
            else if (cmb_LedSelect_B.SelectedIndex == 3)
            {
                Led_selectB = 3;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectB, 2, 3);

            }
            else if (cmb_LedSelect_B.SelectedIndex == 0)
            {
                Led_selectB = 0;

                regValue = (ushort)m_bvc.setBitValues(regValue, Led_selectB, 2, 3);

            }
            if (regValue < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("PD_SELECT", regValue);
                SelectedFieldViewUpdate("PD_SELECT");
            }
        }

        /// <summary>
        /// Same keyboard and mouse flag handling as the LED select combo boxes, applied to the slot
        /// A LED status box.
        /// </summary>
        private void cmb_ledstatus_A_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledstatus_A_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }
        private void cmb_ledstatus_A_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledstatus_A_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            pan_HighLevel.Focus();
        }

        private void cmb_ledstatus_A_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

            if (!is_ChangingIndex && !is_KeyPressed)
            {
                pan_HighLevel.Focus();
            }
        }

        /// <summary>
        /// Sets the SLOTA_LED_DIS field of LED_DISABLE by field name instead of by bit range, with
        /// no MAX_VAL check. Index 1 writes 1 and index 0 writes 0. Any other index writes nothing
        /// and leaves Led_statusA unchanged, but the field view is still refreshed.
        /// </summary>
        private void LEDStatusA()
        {
            if (cmb_ledstatus_A.SelectedIndex == 1)
            {
                m_rc.I2CSetRegisterFieldValue("LED_DISABLE", "SLOTA_LED_DIS", 1, false);
                Led_statusA = 1;
            }
            else if (cmb_ledstatus_A.SelectedIndex == 0)
            {
                m_rc.I2CSetRegisterFieldValue("LED_DISABLE", "SLOTA_LED_DIS", 0, false);
                Led_statusA = 0;
            }
            SelectedFieldViewUpdate("LED_DISABLE");
        }

        private void cmb_ledstatus_B_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledstatus_B_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledstatus_B_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }

        private void cmb_ledstatus_B_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                pan_HighLevel.Focus();
            }
        }
        private void cmb_ledstatus_B_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            pan_HighLevel.Focus();
        }
        /// <summary>
        /// Slot B counterpart of LEDStatusA, acting on the SLOTB_LED_DIS field of the same
        /// register.
        /// </summary>
        private void LEDStatusB()
        {
            if (cmb_ledstatus_B.SelectedIndex == 1)
            {
                m_rc.I2CSetRegisterFieldValue("LED_DISABLE", "SLOTB_LED_DIS", 1, false);
                Led_statusB = 1;
            }
            else if (cmb_ledstatus_B.SelectedIndex == 0)
            {
                m_rc.I2CSetRegisterFieldValue("LED_DISABLE", "SLOTB_LED_DIS", 0, false);
                Led_statusB = 0;
            }
            SelectedFieldViewUpdate("LED_DISABLE");
        }

        private void cmb_TIAgain_A_KeyDown(System.Object sender,
        System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_TIAgain_A_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_TIAgain_A_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }
        private void cmb_TIAgain_A_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            pan_HighLevel.Focus();
        }

        private void cmb_TIAgain_A_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                pan_HighLevel.Focus();
            }
        }

        /// <summary>
        /// Puts combo index 0 to 3 into bits 0 and 1 of AFE_TRIM_A and caches it in
        /// TIA_selectedGain_A. An index outside 0 to 3 writes the register back unchanged and
        /// leaves the cache as it was.
        /// </summary>
        private void TIAgainA()
        {
            int regValue = 0;
            regValue = (ushort)m_rc.I2CGetRegisterValue("AFE_TRIM_A", false);
            if (cmb_TIAgain_A.SelectedIndex == 0)
            {
                TIA_selectedGain_A = 0;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_A, 0, 1);
            }
            else if (cmb_TIAgain_A.SelectedIndex == 1)
            {
                TIA_selectedGain_A = 1;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_A, 0, 1);
            }
            else if (cmb_TIAgain_A.SelectedIndex == 2)
            {
                TIA_selectedGain_A = 2;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_A, 0, 1);
            }
            else if (cmb_TIAgain_A.SelectedIndex == 3)
            {
                TIA_selectedGain_A = 3;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_A, 0, 1);
            }
            if (regValue < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_TRIM_A", regValue);

                SelectedFieldViewUpdate("AFE_TRIM_A");
            }
        }

        private void cmb_TIAgain_B_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_TIAgain_B_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_TIAgain_B_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }

        private void cmb_TIAgain_B_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                pan_HighLevel.Focus();
            }
        }
        private void cmb_TIAgain_B_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            pan_HighLevel.Focus();
        }

        /// <summary>
        /// Slot B counterpart of TIAgainA, writing bits 0 and 1 of AFE_TRIM_B.
        /// </summary>
        private void TIAgainB()
        {
            int regValue = 0;
            regValue = (ushort)m_rc.I2CGetRegisterValue("AFE_TRIM_B", false);
            if (cmb_TIAgain_B.SelectedIndex == 0)
            {
                TIA_selectedGain_B = 0;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_B, 0, 1);
            }
            else if (cmb_TIAgain_B.SelectedIndex == 1)
            {
                TIA_selectedGain_B = 1;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_B, 0, 1);
            }
            else if (cmb_TIAgain_B.SelectedIndex == 2)
            {
                TIA_selectedGain_B = 2;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_B, 0, 1);
            }
            else if (cmb_TIAgain_B.SelectedIndex == 3)
            {
                TIA_selectedGain_B = 3;
                regValue = (ushort)m_bvc.setBitValues(regValue, TIA_selectedGain_B, 0, 1);
            }
            if (regValue < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_TRIM_B", regValue);

                SelectedFieldViewUpdate("AFE_TRIM_B");
            }
        }

        private void cmb_ledcoarse1_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledcoarse1_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledcoarse1_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }
        /// <summary>
        /// Unlike the other combo boxes, the coarse current boxes also recompute the displayed LED
        /// current before moving focus. This happens here and on a mouse-driven index change.
        /// </summary>
        private void cmb_ledcoarse1_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            led1_final_current_change();
            pan_HighLevel.Focus();
        }

        private void cmb_ledcoarse1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                led1_final_current_change();
                pan_HighLevel.Focus();
            }

        }

        /// <summary>
        /// Caches the coarse index for LED1 and passes it, with the register name LED1_DRV, to
        /// LED_Current, which does the register write.
        /// </summary>
        private void LEDCurrent1()
        {
            string mode = "", LED = "";
            int currentindex = 0;
            mode = "SLOTA_LED_DIS";
            LED = "LED1_DRV";
            currentindex = cmb_ledcoarse1.SelectedIndex;
            Ledcurrent1_index = currentindex;
            LED_Current(mode, LED, currentindex);
        }

        /// <summary>
        /// Read-modify-write of one LED drive register, named by LED. The coarse index goes into
        /// bits 0 to 3, LEDpercent then sets bit 13 from that LED's scale-factor box, and the
        /// combined value is written once. Because both steps happen before the single write, a
        /// coarse change also pushes the current scale choice to the device.
        /// </summary>
        public void LED_Current(string mode, string LED, int currentindex)
        {
            int regValue = 0;
            String reg = "";
            int LED_CRT = 0;

            LED_CRT = currentindex;
            reg = LED;
            regValue = (ushort)m_rc.I2CGetRegisterValue(reg, false);
            regValue = (ushort)m_bvc.setBitValues(regValue, LED_CRT, 0, 3);
             
                regValue = LEDpercent(regValue , LED);           

            // regValue has already passed through a ushort cast, so it is always below 65536 and this
            // write always happens.
            if (regValue < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue(reg, regValue);

                SelectedFieldViewUpdate(reg);
            }
        }

        /// <summary>
        /// Picks the scale-factor box that matches the register name, sets bit 13 to its index (1
        /// or 0), and records that index in the matching LedPercent index field. A name other than
        /// LED1_DRV, LED2_DRV or LED3_DRV, or a box index other than 0 or 1, returns value
        /// unchanged and leaves the cached index alone.
        /// </summary>
        public int LEDpercent(int value , string LED)
        {
            if (LED == "LED1_DRV") 
            {
                if (cmb_ledscalefactor1.SelectedIndex == 1) 
                {
                    value = (ushort)m_bvc.setBitValues(value, 1, 13, 13);
                    LedPercent1_index = 1;
                }
                else if (cmb_ledscalefactor1.SelectedIndex == 0) 
                {
                    value = (ushort)m_bvc.setBitValues(value, 0, 13, 13);
                    LedPercent1_index = 0;
                }
            }
                else if (LED == "LED2_DRV")
                {

                    if (cmb_ledscalefactor2.SelectedIndex == 1)
                    {
                        value = (ushort)m_bvc.setBitValues(value, 1, 13, 13);
                        LedPercent2_index = 1;
                    }
                    else if (cmb_ledscalefactor2.SelectedIndex == 0)
                    {
                        value = (ushort)m_bvc.setBitValues(value, 0, 13, 13);
                        LedPercent2_index = 0;
                    }
                }
                else if (LED == "LED3_DRV")
                {
                    if (cmb_ledscalefactor3.SelectedIndex == 1)
                    {
                        value = (ushort)m_bvc.setBitValues(value, 1, 13, 13);
                        LedPercent3_index = 1;
                    }
                    else if (cmb_ledscalefactor3.SelectedIndex == 0)
                    {
                        value = (ushort)m_bvc.setBitValues(value, 0, 13, 13);
                        LedPercent3_index = 0;
                    }
                }
                return value;
            
        }

        private void cmb_ledcoarse2_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledcoarse2_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;

        }
        private void cmb_ledcoarse2_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }

        /// <summary>
        /// Mouse-driven changes recompute the LED2 displayed current; keyboard browsing waits for
        /// KeyPress.
        /// </summary>
        private void cmb_ledcoarse2_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                led2_final_current_change();
                pan_HighLevel.Focus();
            }
        }
        private void cmb_ledcoarse2_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            led2_final_current_change();
            pan_HighLevel.Focus();
        }
        /// <summary>
        /// LED2 counterpart of LEDCurrent1, targeting LED2_DRV.
        /// </summary>
        private void LEDCurrent2()
        {
            string mode = "", LED = "";
            int currentindex = 0;
            mode = "SLOTA_LED_DIS";
            LED = "LED2_DRV";
            currentindex = cmb_ledcoarse2.SelectedIndex;
            Ledcurrent2_index = currentindex;
            LED_Current(mode, LED, currentindex);
        }

        private void cmb_ledcoarse3_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledcoarse3_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_ledcoarse3_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }

        private void cmb_ledcoarse3_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                led3_final_current_change();
                pan_HighLevel.Focus();
            }
        }
        private void cmb_ledcoarse3_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            led3_final_current_change();
            pan_HighLevel.Focus();
        }
        /// <summary>
        /// LED3 counterpart of LEDCurrent1, targeting LED3_DRV.
        /// </summary>
        private void LEDCurrent3()
        {
            string mode = "", LED = "";
            int currentindex = 0;
            mode = "SLOTA_LED_DIS";
            LED = "LED3_DRV";
            currentindex = cmb_ledcoarse3.SelectedIndex;
            Ledcurrent3_index = currentindex;
            LED_Current(mode, LED, currentindex);
        }

        private void cmb_decrate_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_decrate_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            pan_HighLevel.Focus();
        }
        private void cmb_decrate_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            is_KeyPressed = true;
        }
        private void cmb_decrate_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!is_ChangingIndex && !is_KeyPressed)
            {
                pan_HighLevel.Focus();
            }

        }
        private void cmb_decrate_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            is_KeyPressed = false;
        }

        /// <summary>
        /// One decimation index goes into two bit ranges of INT_AVG_MODE, bits 4 to 6 and bits 8 to
        /// 10, so both carry the same number after this write. The read goes into the class field
        /// value rather than a local. dec_rate is updated even when the MAX_VAL check skips the
        /// write, and RdWrDelayTime is then set to 20, as in Write_Sampling_Frequency.
        /// </summary>
        private void Write_DecRate()
        {
            int val = cmb_decrate.SelectedIndex;
            value = (ushort)m_rc.I2CGetRegisterValue("INT_AVG_MODE", false);
            value = (ushort)m_bvc.setBitValues(value, val, 4, 6);
            value = (ushort)m_bvc.setBitValues(value, val, 8, 10);
            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("INT_AVG_MODE", value);

                SelectedFieldViewUpdate("INT_AVG_MODE");
            }
            dec_rate = val;
            uarttransferclass.RdWrDelayTime = 20;

        }

        /// <summary>
        /// Moving the fine-current track bar only recomputes the displayed current and tooltip;
        /// this handler writes no register.
        /// </summary>
        private void trb_led1_ValueChanged(System.Object sender, System.EventArgs e)
        {
            led1_final_current_change();
        }

        /// <summary>
        /// Nothing in this handler writes LED1_DRV. LEDpercent applies the new scale bit only when
        /// LED_Current next runs for LED1, so the refreshed field view shows the register as it
        /// stands before that write.
        /// </summary>
        private void cmb_ledscalefactor1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

            SelectedFieldViewUpdate("LED1_DRV");
            led1_final_current_change();
        }

        private void cmb_ledscalefactor2_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

            SelectedFieldViewUpdate("LED2_DRV");
            led2_final_current_change();
        }

        private void trb_led2_ValueChanged(System.Object sender, System.EventArgs e)
        {
            led2_final_current_change();
        }

        private void cmb_ledscalefactor3_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

            SelectedFieldViewUpdate("LED3_DRV");
            led3_final_current_change();
        }

        private void trb_led3_ValueChanged(System.Object sender, System.EventArgs e)
        {
            led3_final_current_change();
        }


        /// <summary>
        /// Computes the displayed LED1 current as the product of three terms: coarse 28 + 15.46 ×
        /// coarse index, fine 0.71 + 0.024 × track-bar value, and scale 0.4 + 0.6 × scale index.
        /// The scale term is 0.4 for index 0 and 1.0 for index 1. For coarse 2, fine 10 and scale 1
        /// the result is 58.92 × 0.95 × 1.0 ≈ 55.97. It is shown as unrounded float text, and the
        /// track bar's tooltip shows the raw fine value.
        /// </summary>
        private void led1_final_current_change()
        {
            int coarse, fine, percentage_scal_1;
            coarse = cmb_ledcoarse1.SelectedIndex;
            fine = trb_led1.Value;
            toolTip1.SetToolTip(this.trb_led1, fine.ToString());
            percentage_scal_1 = cmb_ledscalefactor1.SelectedIndex;
            float coarse_ma = 28f + 15.46f * coarse;
            float fine_ma = 0.71f + 0.024f * fine;
            float per_scalA_ma = 0.4f + 0.6f * percentage_scal_1;
            tb_final_led1.Text  = (coarse_ma * fine_ma * per_scalA_ma).ToString();
       }

        /// <summary>
        /// Same formula as led1_final_current_change, applied to the LED2 controls and text box.
        /// </summary>
        private void led2_final_current_change()
        {
            int coarse, fine, percentage_scal_2;
            coarse = cmb_ledcoarse2.SelectedIndex;
            fine = trb_led2.Value;
            toolTip1.SetToolTip(this.trb_led2, fine.ToString());
            percentage_scal_2 = cmb_ledscalefactor2.SelectedIndex;
            float coarse_ma = 28f + 15.46f * coarse;
            float fine_ma = 0.71f + 0.024f * fine;
            float per_scalA_ma = 0.4f + 0.6f * percentage_scal_2;
            tb_final_led2.Text = (coarse_ma * fine_ma * per_scalA_ma).ToString();

        }

        /// <summary>
        /// Same formula as led1_final_current_change, applied to the LED3 controls and text box.
        /// </summary>
        private void led3_final_current_change()
        {
            int coarse, fine, percentage_scal_1;
            coarse = cmb_ledcoarse3.SelectedIndex;
            fine = trb_led3.Value;
            toolTip1.SetToolTip(this.trb_led3, fine.ToString());
            percentage_scal_1 = cmb_ledscalefactor3.SelectedIndex;
            float coarse_ma = 28f + 15.46f * coarse;
            float fine_ma = 0.71f + 0.024f * fine;
            float per_scalA_ma = 0.4f + 0.6f * percentage_scal_1;
            tb_final_led3.Text = (coarse_ma * fine_ma * per_scalA_ma).ToString();
        }
        private void trb_led1_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        private void trb_led2_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        private void trb_led3_MouseLeave(System.Object sender, System.EventArgs e)
        {
        }

        private void num_sampfrequency_ValueChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Sets SAMP_FREQUENCY to the sampling frequency / (decimation × 2), using integer
        /// division, with decimation parsed from the decimation box's text rather than its index.
        /// For example, 100 with text "4" gives 100 / 8 = 12. Empty text skips the update.
        /// Non-integer text makes Convert.ToInt32 throw FormatException, and "0" makes the division
        /// throw; neither exception is caught here.
        /// </summary>
        public void UpdateSamplingFrequency()
        {
            if (cmb_decrate.Text != "") 
            {
                int samplingfrequency = (int)num_sampfrequency.Value;
                int decimation = Convert.ToInt32(cmb_decrate.Text);
                m_adux1022drv.SAMP_FREQUENCY= (samplingfrequency/(decimation*2));
                
            }
        }

        private void firmwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // string.Compare against "" returns 0 only for an empty string, so an empty
            // FirmwareVersion takes the not-connected message while a null one passes this check.
            if (string.Compare(FirmwareVersion, "")!=0)
            {
                 // Only inequality is tested, so any difference from xml_firmware_ver, whether
                 // older or newer, counts as an update being available.
                 if (string.Compare(autoUpdater.xml_firmware_ver, FirmwareVersion) !=0)
                 {
                      // The hex file is looked up in the M360Firmware folder under the
                      // application's base directory.
                      string path = AppDomain.CurrentDomain.BaseDirectory + "M360Firmware\\ADPD103.hex";
                      if (File.Exists(path)==true && uarttransferclass.UART_IsAlive_Thread()==true)
                      {
                          // The soft reset is issued before DisconnectBridge and Disconnect. The
                          // window stays minimized while the flashing tool is launched and is
                          // restored afterwards.
                          this.WindowState = FormWindowState.Minimized;
                          uarttransferclass.DoSoftReset();
                          m_rc.DisconnectBridge();
                          Disconnect();
                          m_FUI.LaunchFlashingTool();
                          this.WindowState = FormWindowState.Normal;
                      }

                      else
                      {
                          // The file check is repeated only to choose the message: a missing file
                          // takes priority; otherwise the UART thread check is what failed.
                          if (File.Exists(path) == false)
                          {
                              MessageBox.Show("No firmware update in latest update package");
                          }
                          else
                          {
                              MessageBox.Show("Target(M360) is not connected with Wavetool\nPlease connect and proceed for firmware updation");
                          }
                       
                      }
                  }
                  else
                  {
                      MessageBox.Show("Firmware is up-to-date");
                  }
             }
                 else
             {
                 MessageBox.Show("Target(M360) is not connected with Wavetool\nPlease connect and proceed for firmware updation");
                    
             }
         }


        /// <summary>
        /// Finds the first grid row whose first cell text contains regName as a substring and stops
        /// there. Only if that row is selected does it ask for the field view of regName. Because
        /// the match is by substring, an earlier row with a longer name containing regName would be
        /// the one found. If no row matches, nothing happens.
        /// </summary>
        private void SelectedFieldViewUpdate(String regName)
        {
            for (int i = 0; i < dgRegisters.RowCount; i++)
            {
                if (dgRegisters.Rows[i].Cells[0].Value.ToString().Contains(regName))
                {
                    if (dgRegisters.Rows[i].Selected == true)
                    {
                        m_rc.UpdateFieldView(regName);
                    }
                    break;
                }
           } 
        }

        /// <summary>
        /// is_applyclicked is set on uarttransferclass before UpdateDeviceRegisters runs, so that
        /// call sees the flag already set.
        /// </summary>
        private void btn_apply_Click(object sender, EventArgs e)
        {
            uarttransferclass.is_applyclicked = true;

            UpdateDeviceRegisters();
        }

       }
}
