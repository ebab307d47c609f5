/*
 * Keeps the form's high-level controls in step with the device registers, in both directions.
 * UpdateHighLevelView takes a register name, finds the dgRegisters grid row whose name cell
 * contains it, and parses the value cell. The value is read as hex when it contains "0x" and as
 * decimal otherwise. It then cuts bit fields out with m_bvc.getBitValues and pushes them into
 * combo boxes, numeric controls and mirror fields such as Pulse_WidthA or AFE_OffsetB. The Write_*
 * methods go the other way: each reads the live register through m_rc, replaces one field with
 * m_bvc.setBitValues, writes the result back only when it is below MAX_VAL, then calls
 * SelectedFieldViewUpdate. The KeyPress handlers send focus to pan_HighLevel when Enter is
 * pressed, and the Enter handlers re-attach an empty MouseLeave handler.
 */
using System;
using System.Windows.Forms;

namespace ADUX1020_Tool
{
    public partial class MainWindows : Form
    {
// High Level Views
// Update corresponding High level Views for the selected register field name
        private void UpdateHighLevelView(String regName)
        {
            // These locals are scratch values shared by every case of the switch. j is the grid
            // row cursor, and each case starts it at zero because only one case runs per call.
            int regValue = 0, ledCoarse = 0, freq = 0, j = 0, opmode = 0, calibrate = 0;
            bool opmode_avail = false, calibrate_avail = false;
            int opmodeVal = 0, digint_enable_S0 = 0, digint_enable_S1 = 0, decimation = 0;
            int ledSelect = 0, tiaGain = 0, ledScale = 0, ledStatusA = 0, ledStatusB = 0;
            int coarse = 0, fine = 0, scale = 0;
            // LED, fineEdit_LED and scal hold the coarse, fine and scale factors whose product is
            // shown as the final LED current at the end of the method.
            float LED = 0, fineEdit_LED = 0, scal = 0;
            switch (regName)
            {
                // Both register names fall into one case because the slot mode depends on both of
                // them. OP_MODE_CFG supplies the mode code and CALIBRATE supplies the two
                // digital-integration bits, so a change to either one re-derives the same combo
                // box.
                case "OP_MODE_CFG":
                case "CALIBRATE":
                    // This scan only proves that both registers are listed in the grid. The values
                    // it parses are thrown away further down, where both registers are read again
                    // through m_rc.
                    while (j < dgRegisters.RowCount)
                    {
                        // Matching uses Contains rather than equality, so any row whose name
                        // merely includes OP_MODE_CFG also counts as found.
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains("OP_MODE_CFG"))
                        {

                            // Convert.ToInt32 with base 16 accepts the 0x prefix. Any other text
                            // is parsed as decimal, and text that is neither throws a
                            // FormatException that nothing here catches.
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                opmode = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                opmode = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            opmode_avail=true; // OPMode Availabe in the list
                        }
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains("CALIBRATE"))
                        {

                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                calibrate = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                calibrate = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            calibrate_avail = true; // CALIBRATE Available in the list
                            // The early exit is tested only inside the CALIBRATE branch. If the
                            // OP_MODE_CFG row comes after the CALIBRATE row, the loop simply runs
                            // to the end of the grid, with the same result.
                            if (opmode_avail == true && calibrate_avail == true)
                                break;
                        }
                        j++;
                    }

                    // When either register is missing from the grid, the slot mode combo and the
                    // current mode stay as they were. The graph-view flags below are still
                    // cleared.
                    if (opmode_avail == true && calibrate_avail == true)
                    {
                        // The values come from m_rc, cast to 16 bits, rather than from the grid
                        // text parsed above.
                        opmode = (UInt16)m_rc.I2CGetRegisterValue("OP_MODE_CFG", false);
                        calibrate = (UInt16)m_rc.I2CGetRegisterValue("CALIBRATE", false);

                        // Only bits 0 to 11 of OP_MODE_CFG form the mode code. For example, 0x1131
                        // gives 0x131 and so selects the same entry as 0x0131.
                        opmodeVal = m_bvc.getBitValues(opmode, 0, 11);
                        digint_enable_S0 = m_bvc.getBitValues(calibrate, 12, 12);
                        digint_enable_S1 = m_bvc.getBitValues(calibrate, 13, 13);
                        // Each mode code maps to one fixed index in cmb_slotmode. The single-slot
                        // codes pick a second index when their slot's integration bit is set. A
                        // code not listed here leaves the current selection unchanged.
                        switch (opmodeVal)
                        {
                            // Slot A modes check bit 12 (slot A digital integration). Slot B modes
                            // check bit 13.
                            case 0x0011:
                                switch (digint_enable_S0)
                                {
                                    case 0:
                                        cmb_slotmode.SelectedIndex = 0;
                                        break;
                                    case 1:
                                        cmb_slotmode.SelectedIndex = 21;
                                        break;
                                }
                                break;
                            case 0x0120:
                                switch (digint_enable_S1)
                                {
                                    case 0:
                                        cmb_slotmode.SelectedIndex = 1;
                                        break;
                                    case 1:
                                        cmb_slotmode.SelectedIndex = 22;
                                        break;
                                }
                                break;
                            case 0x0131:
                                // Both slots are active in this mode, so both integration bits
                                // must agree. Mixed bits fall through to the error message and
                                // leave the combo box unchanged.
                                if (digint_enable_S0 == 0 & digint_enable_S1 == 0)
                                {
                                    cmb_slotmode.SelectedIndex = 2;
                                }
                                else if (digint_enable_S0 == 1 & digint_enable_S1 == 1)
                                {
                                    cmb_slotmode.SelectedIndex = 23;
                                }
                                else
                                {
                                    MessageBox.Show("Slot Mode configuration error\nCheck Opmode, Calibrate registers configuration");
                                }
                                break;
                            // This code, like the others with a single fixed index, does not look
                            // at the integration bits at all.
                            case 0x0019:
                                cmb_slotmode.SelectedIndex = 3;
                                break;
                            case 0x01A0:
                                cmb_slotmode.SelectedIndex = 4;
                                break;
                            case 0x01B9:
                                cmb_slotmode.SelectedIndex = 5;
                                break;
                            case 0x0005:
                                switch (digint_enable_S0)
                                {
                                    case 0:
                                        cmb_slotmode.SelectedIndex = 6;
                                        break;
                                    case 1:
                                        cmb_slotmode.SelectedIndex = 12;
                                        break;
                                }
                                break;
                            case 0x0060:
                                switch (digint_enable_S1)
                                {
                                    case 0:
                                        cmb_slotmode.SelectedIndex = 7;
                                        break;
                                    case 1:
                                        cmb_slotmode.SelectedIndex = 13;
                                        break;
                                }
                                break;
                            case 0x0065:
                                if (digint_enable_S0 == 0 & digint_enable_S1 == 0)
                                {
                                    cmb_slotmode.SelectedIndex = 8;
                                }
                                else if (digint_enable_S0 == 1 & digint_enable_S1 == 1)
                                {
                                    cmb_slotmode.SelectedIndex = 14;
                                }
                                else
                                {
                                    MessageBox.Show("Slot Mode configuration error\nCheck Opmode, Calibrate registers configuration");
                                }
                                break;
                            case 0x0009:
                                switch (digint_enable_S0)
                                {
                                    case 0:
                                        cmb_slotmode.SelectedIndex = 9;
                                        break;
                                    case 1:
                                        cmb_slotmode.SelectedIndex = 15;
                                        break;
                                }
                                break;
                            case 0x00A0:
                                switch (digint_enable_S1)
                                {
                                    case 0:
                                        cmb_slotmode.SelectedIndex = 10;
                                        break;
                                    case 1:
                                        cmb_slotmode.SelectedIndex = 16;
                                        break;
                                }
                                break;
                            case 0x00A9:
                                if (digint_enable_S0 == 0 & digint_enable_S1 == 0)
                                {
                                    cmb_slotmode.SelectedIndex = 11;
                                }
                                else if (digint_enable_S0 == 1 & digint_enable_S1 == 1)
                                {
                                    cmb_slotmode.SelectedIndex = 17;
                                }
                                else
                                {
                                    MessageBox.Show("Slot Mode configuration error\nCheck Opmode, Calibrate registers configuration");
                                }
                                break;
                            case 0x000D:
                                cmb_slotmode.SelectedIndex = 18;
                                break;
                            case 0x00E0:
                                cmb_slotmode.SelectedIndex = 19;
                                break;
                            case 0x00ED:
                                cmb_slotmode.SelectedIndex = 20;
                                break;
                        }
                        // The mode text is taken from the combo box after the switch. If nothing
                        // matched, or the bits were inconsistent, the previous mode's text is
                        // stored again.
                        uarttransferclass.current_mode = cmb_slotmode.Text;
                        // UpdateDeviceRegisters runs only after a slot mode has been derived. It
                        // does not run when either register is absent from the grid.
                        UpdateDeviceRegisters();
                    }
                    // These three graph-view flags are cleared on every OP_MODE_CFG or CALIBRATE
                    // update, whether or not the slot mode actually changed.
                    m_graphview.SlotgbUpdated = false;
                    m_graphview.SlotA_SD_Mean_Updated = false;
                    m_graphview.SlotB_SD_Mean_Updated = false;
                    break;
                case "SAMPLING_FREQ":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                freq = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                freq = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            try
                            {
                                // The register value is converted to a rate by integer division of
                                // 32000 by four times the value. For example, 80 gives 32000 / 320
                                // = 100, and 7 gives 32000 / 28, truncated to 1142.
                                freq = 32000 / (freq * 4);
                                num_sampfrequency.Value = freq;
                                Samp_Frequency = freq;
                            }
                            catch (Exception)
                            {
                                // A register value of zero divides by zero and lands here. So does
                                // a rate the numeric control rejects as out of range. Either way
                                // the control and Samp_Frequency are zeroed.
                                num_sampfrequency.Value = 0;
                                Samp_Frequency = 0;
                            }
                            // Returning here, as most cases below also do, skips the LED current
                            // recalculation at the end of the method.
                            return;
                        }
                        j++;
                    }
                    break;
                case "INT_AVG_MODE":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // Bits 4 to 6 give a decimation code from 0 to 7. Codes beyond the
                            // decimationRate table are clamped to its last entry for display.
                            decimation = m_bvc.getBitValues(regValue, 4, 6);
                            if (decimation >= decimationRate.Length)
                            {
                                cmb_decrate.SelectedItem = decimationRate[decimationRate.Length - 1];
                                cmb_decrate.SelectedIndex = decimationRate.Length - 1;
                            }
                            else
                            {
                                cmb_decrate.SelectedItem = decimationRate[decimation];
                                cmb_decrate.SelectedIndex = decimation;
                            }
                            // dec_rate keeps the raw field value, even when the combo box was
                            // clamped to the last table entry.
                            dec_rate = decimation;
                            return;
                        }
                        j++;
                    }
                    break;
                case "PULSE_OFFSET_A":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {

                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // Offset sits in bits 0 to 7 and width in bits 8 to 12 of the same
                            // register. The mirror fields are stored before the controls, so the
                            // change checks in Write_PulseOffsetA and Write_PulseWidthA then see
                            // matching values.
                            Pulse_OffsetA = m_bvc.getBitValues(regValue, 0, 7);
                            Pulse_WidthA = m_bvc.getBitValues(regValue, 8, 12);
                            num_pulseOffsetA.Value = Pulse_OffsetA;
                            numpulsewidth_A.Value = Pulse_WidthA;
                            return;
                        }
                        j++;
                    }
                    break;
                case "PULSE_OFFSET_B":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // This uses the same bit layout as slot A, feeding the slot B mirror
                            // fields and controls.
                            Pulse_OffsetB = m_bvc.getBitValues(regValue, 0, 7);
                            Pulse_WidthB = m_bvc.getBitValues(regValue, 8, 12);
                            num_pulseOffsetB.Value = Pulse_OffsetB;
                            num_PulsewidthB.Value = Pulse_WidthB;
                            return;
                        }
                        j++;
                    }
                    break;
                case "AFE_CTRL_A":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // The five-bit fine offset is scaled by 31.25 as a decimal, so a field
                            // of 4 shows 125. Bits 5 to 10 give the coarse offset and bits 11 to
                            // 15 give the width.
                            AFE_FineOffsetA = m_bvc.getBitValues(regValue, 0, 4) * (decimal)31.25;
                            AFE_OffsetA = m_bvc.getBitValues(regValue, 5, 10);
                            AFE_WidthA = m_bvc.getBitValues(regValue, 11, 15);
                            num_AFEfineOffsetA.Value = AFE_FineOffsetA;
                            num_AFEoffsetA.Value = AFE_OffsetA;
                            numAFEwidth_A.Value = AFE_WidthA;
                            return;
                        }
                        j++;
                    }
                    break;
                case "AFE_CTRL_B":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // This uses the same layout and scaling as slot A, applied to the slot
                            // B register and controls.
                            AFE_FineOffsetB = m_bvc.getBitValues(regValue, 0, 4) * (decimal)31.25;
                            AFE_OffsetB = m_bvc.getBitValues(regValue, 5, 10);
                            AFE_WidthB = m_bvc.getBitValues(regValue, 11, 15);
                            num_AFEfineOffsetB.Value = AFE_FineOffsetB;
                            num_AFEoffsetB.Value = AFE_OffsetB;
                            num_AFEwidthB.Value = AFE_WidthB;
                            return;
                        }
                        j++;
                    }
                    break;
                case "PD_SELECT":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // Bits 0 to 1 select the slot A entry and bits 2 to 3 the slot B
                            // entry. Each two-bit value maps directly to the same combo index.
                            ledSelect = m_bvc.getBitValues(regValue, 0, 1);
                            if (ledSelect == 0)
                                cmb_LedSelect_A.SelectedIndex = 0;
                            else if (ledSelect == 1)
                                cmb_LedSelect_A.SelectedIndex = 1;
                            else if (ledSelect == 2)
                                cmb_LedSelect_A.SelectedIndex = 2;
                            else if (ledSelect == 3)
                                cmb_LedSelect_A.SelectedIndex = 3;

                            ledSelect = m_bvc.getBitValues(regValue, 2, 3);
                            if (ledSelect == 0)
                                cmb_LedSelect_B.SelectedIndex = 0;
                            else if (ledSelect == 1)
                                cmb_LedSelect_B.SelectedIndex = 1;
                            else if (ledSelect == 2)
                                cmb_LedSelect_B.SelectedIndex = 2;
                            else if (ledSelect == 3)
                                cmb_LedSelect_B.SelectedIndex = 3;
                            // Only the slot B selection is copied into a field here. The slot A
                            // choice lives only in its combo box.
                            Led_selectB = cmb_LedSelect_B.SelectedIndex;
                            return;
                        }
                        j++;
                    }
                    break;
                case "PULSE_PERIOD_A":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // Only the upper byte, bits 8 to 15, is shown. Bits 0 to 7 of the
                            // register are ignored by this view and kept by Write_PulsePeriod_A.
                            Pulse_PeriodA = m_bvc.getBitValues(regValue, 8, 15);
                            num_pulseA.Value = Pulse_PeriodA;
                            return;
                        }
                        j++;
                    }
                    break;
                case "PULSE_PERIOD_B":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // The slot B period uses the same upper-byte field as slot A.
                            Pulse_PeriodB = m_bvc.getBitValues(regValue, 8, 15);
                            num_pulseB.Value = Pulse_PeriodB;
                            return;
                        }
                        j++;
                    }
                    break;
                case "AFE_TRIM_A":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // The two-bit gain code maps one to one onto the four entries of the
                            // slot A gain combo box.
                            tiaGain = m_bvc.getBitValues(regValue, 0, 1);
                            if (tiaGain == 0)
                                cmb_TIAgain_A.SelectedIndex = 0;
                            else if (tiaGain == 1)
                                cmb_TIAgain_A.SelectedIndex = 1;
                            else if (tiaGain == 2)
                                cmb_TIAgain_A.SelectedIndex = 2;
                            else if (tiaGain == 3)
                                cmb_TIAgain_A.SelectedIndex = 3;
                            TIA_selectedGain_A = cmb_TIAgain_A.SelectedIndex;
                            return;
                        }
                        j++;
                    }
                    break;
                case "AFE_TRIM_B":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // The slot B gain decodes the same way, from bits 0 to 1 of its own
                            // register.
                            tiaGain = m_bvc.getBitValues(regValue, 0, 1);
                            if (tiaGain == 0)
                                cmb_TIAgain_B.SelectedIndex = 0;
                            else if (tiaGain == 1)
                                cmb_TIAgain_B.SelectedIndex = 1;
                            else if (tiaGain == 2)
                                cmb_TIAgain_B.SelectedIndex = 2;
                            else if (tiaGain == 3)
                                cmb_TIAgain_B.SelectedIndex = 3;
                            TIA_selectedGain_B = cmb_TIAgain_B.SelectedIndex;
                            return;
                        }
                        j++;
                    }
                    break;
                case "LED1_DRV":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {

                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // Bit 13 is the scale flag and bits 0 to 3 the coarse current index.
                            // The index addresses LEDCurrentValues_1, so it must stay within that
                            // table's length.
                            ledScale = m_bvc.getBitValues(regValue, 13, 13);
                            ledCoarse = m_bvc.getBitValues(regValue, 0, 3);
                            if (ledScale == 1)
                                cmb_ledscalefactor1.SelectedIndex = 1;
                            else if (ledScale == 0)
                                cmb_ledscalefactor1.SelectedIndex = 0;
                            cmb_ledcoarse1.SelectedItem = LEDCurrentValues_1[ledCoarse];
                            cmb_ledcoarse1.SelectedIndex = ledCoarse;
                            LedPercent1_index = cmb_ledscalefactor1.SelectedIndex;
                            Ledcurrent1_index = ledCoarse;
                        }
                        // This case has no return, so the scan continues past a match and a later
                        // matching row overwrites the controls. The LED current recalculation
                        // below then runs.
                        j++;
                    }
                    break;
                case "LED2_DRV":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // LED2 decodes the same fields as LED1, into its own controls and the
                            // LEDCurrentValues_2 table.
                            ledScale = m_bvc.getBitValues(regValue, 13, 13);
                            ledCoarse = m_bvc.getBitValues(regValue, 0, 3);
                            if (ledScale == 1)
                                cmb_ledscalefactor2.SelectedIndex = 1;
                            else if (ledScale == 0)
                                cmb_ledscalefactor2.SelectedIndex = 0;
                            cmb_ledcoarse2.SelectedItem = LEDCurrentValues_2[ledCoarse];
                            cmb_ledcoarse2.SelectedIndex = ledCoarse;
                            LedPercent2_index = cmb_ledscalefactor2.SelectedIndex;
                            Ledcurrent2_index = ledCoarse;
                        }
                        j++;
                    }
                    break;
                case "LED3_DRV":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // LED3 follows the same pattern with LEDCurrentValues_3. Like the
                            // other LED cases, it falls through to the recalculation below.
                            ledScale = m_bvc.getBitValues(regValue, 13, 13);
                            ledCoarse = m_bvc.getBitValues(regValue, 0, 3);
                            if (ledScale == 1)
                                cmb_ledscalefactor3.SelectedIndex = 1;
                            else if (ledScale == 0)
                                cmb_ledscalefactor3.SelectedIndex = 0;
                            cmb_ledcoarse3.SelectedItem = LEDCurrentValues_3[ledCoarse];
                            cmb_ledcoarse3.SelectedIndex = ledCoarse;
                            LedPercent3_index = cmb_ledscalefactor3.SelectedIndex;
                            Ledcurrent3_index = ledCoarse;
                        }
                        j++;
                    }
                    break;
                case "LED_DISABLE":
                    while (j < dgRegisters.RowCount)
                    {
                        if (dgRegisters.Rows[j].Cells[0].Value.ToString().Contains(regName))
                        {
                            if (dgRegisters.Rows[j].Cells[1].Value.ToString().Contains("0x"))
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString(), 16);
                            else
                                regValue = Convert.ToInt32(dgRegisters.Rows[j].Cells[1].Value.ToString());
                            // Bit 8 drives the slot A status combo and bit 9 the slot B one. Both
                            // selected indexes are then copied into fields once the row is
                            // handled.
                            ledStatusA = m_bvc.getBitValues(regValue, 8, 8);
                            if (ledStatusA == 0)
                                cmb_ledstatus_A.SelectedIndex = 0;
                            else if (ledStatusA == 1)
                                cmb_ledstatus_A.SelectedIndex = 1;
                            ledStatusB = m_bvc.getBitValues(regValue, 9, 9);
                            if (ledStatusB == 0)
                                cmb_ledstatus_B.SelectedIndex = 0;
                            else if (ledStatusB == 1)
                                cmb_ledstatus_B.SelectedIndex = 1;
                            Led_statusA = cmb_ledstatus_A.SelectedIndex;
                            Led_statusB = cmb_ledstatus_B.SelectedIndex;
                        }
                        j++;
                    }
                    break;
            }

            // This block runs only when the switch ends without returning. That happens for the
            // slot-mode case, the three LED drive cases, LED_DISABLE, an unknown name, or a case
            // whose row was not found. Values are read through m_rc, not from the grid.
            coarse = m_rc.I2CGetRegisterFieldValue("LED1_DRV", "ILED1_COARSE", false);
            fine = m_rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED1_FINE", false);
            scale = m_rc.I2CGetRegisterFieldValue("LED1_DRV", "ILED1_SCALE", false);
            // The current is coarse times fine times scale. For example, coarse 5 gives 28 + 77.3
            // = 105.3, fine 10 gives 0.95, and scale 1 gives 1.0, so about 100.0 is shown. Scale 0
            // would cut it to 40 percent.
            LED = 28f + 15.46f * coarse;// coarse values
            fineEdit_LED = 0.71f + 0.024f * fine;// fine values
            scal = 0.4f + 0.6f * scale; //scale values
            // The trackbar and Track_Led1 hold the raw fine code, not the computed factor.
            trb_led1.Value = fine;
            tb_final_led1.Text = (LED * fineEdit_LED * scal).ToString();
            Track_Led1 = fine;

            // LED2 uses its own coarse and scale fields but shares the LED_TRIM register for its
            // fine field.
            coarse = m_rc.I2CGetRegisterFieldValue("LED2_DRV", "ILED2_COARSE", false);
            fine = m_rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED2_FINE", false);
            scale = m_rc.I2CGetRegisterFieldValue("LED2_DRV", "ILED2_SCALE", false);
            LED = 28f + 15.46f * coarse;
            fineEdit_LED = 0.71f + 0.024f * fine;
            scal = 0.4f + 0.6f * scale;
            trb_led2.Value = fine;
            tb_final_led2.Text = (LED * fineEdit_LED * scal).ToString();
            Track_Led2 = fine;

            // LED3 repeats the same formula, with ILED3_FINE also taken from LED_TRIM.
            coarse = m_rc.I2CGetRegisterFieldValue("LED3_DRV", "ILED3_COARSE", false);
            fine = m_rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED3_FINE", false);
            scale = m_rc.I2CGetRegisterFieldValue("LED3_DRV", "ILED3_SCALE", false);
            LED = 28f + 15.46f * coarse;
            fineEdit_LED = 0.71f + 0.024f * fine;
            scal = 0.4f + 0.6f * scale;
            trb_led3.Value = fine;
            tb_final_led3.Text = (LED * fineEdit_LED * scal).ToString();
            Track_Led3 = fine;
        }

        private void num_pulseA_Enter(object sender, EventArgs e)
        {
            // The handler is removed before it is added, so focusing again does not subscribe it twice.
            num_pulseA.MouseLeave -= new EventHandler(num_pulseA_MouseLeave);
            num_pulseA.MouseLeave += new EventHandler(num_pulseA_MouseLeave);
        }

        private void num_pulseA_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as a carriage return. Moving focus to the panel takes it off the
            // numeric control, which is how the typed value gets committed by leaving the field.
            if (e.KeyChar == '\r')
            {
                pan_HighLevel.Focus();
            }
        }

        private void num_pulseA_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Write_PulsePeriod_A()
        {
            int regValue = 0;
            // The live register is read first so that every bit outside the period field is
            // written back unchanged.
            regValue = (UInt16)m_rc.I2CGetRegisterValue("PULSE_PERIOD_A", false);

            // Unlike the width and offset writers, this one does not compare against the mirror
            // field, so it writes even when the value is unchanged.
            int val = (int)num_pulseA.Value;
            Pulse_PeriodA = val;
            // The result is truncated to 16 bits before the MAX_VAL check. The mirror field is
            // updated even if that check then blocks the write.
            regValue = (ushort)m_bvc.setBitValues(regValue, val, 8, 15);
            if (regValue < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("PULSE_PERIOD_A", regValue);
                // After a successful write, the register view is refreshed for the register just
                // changed.
                SelectedFieldViewUpdate("PULSE_PERIOD_A");
            }
        }

        private void num_pulseB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                pan_HighLevel.Focus();
            }
        }

        private void num_pulseB_Enter(object sender, EventArgs e)
        {
            // Removing before adding keeps a single subscription however often the control gains
            // focus.
            num_pulseB.MouseLeave -= new EventHandler(num_pulseB_MouseLeave);
            num_pulseB.MouseLeave += new EventHandler(num_pulseB_MouseLeave);
        }

        private void num_pulseB_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Write_PulsePeriod_B()
        {
            int regValue = 0;
            // This mirrors Write_PulsePeriod_A for the slot B register, replacing only bits 8 to
            // 15.
            regValue = (UInt16)m_rc.I2CGetRegisterValue("PULSE_PERIOD_B", false);

            int val = (int)num_pulseB.Value;
            Pulse_PeriodB = val;
            regValue = (ushort)m_bvc.setBitValues(regValue, val, 8, 15);
            if (regValue < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("PULSE_PERIOD_B", regValue);
                SelectedFieldViewUpdate("PULSE_PERIOD_B");
            }
        }


        private void numAFEwidth_A_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                pan_HighLevel.Focus();
            }
        }

        private void numAFEwidth_A_Enter(object sender, EventArgs e)
        {
            numAFEwidth_A.MouseLeave -= new EventHandler(numAFEwidth_A_MouseLeave);
            numAFEwidth_A.MouseLeave += new EventHandler(numAFEwidth_A_MouseLeave);
        }

        private void numAFEwidth_A_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Write_AFE_WidthA()
        {
            int regValue = 0;
            // The register is touched only when the control differs from the mirror field.
            // UpdateHighLevelView sets that field first, so refreshing the view does not trigger a
            // write.
            if (AFE_WidthA != (int)numAFEwidth_A.Value)
            {
                regValue = (UInt16)m_rc.I2CGetRegisterValue("AFE_CTRL_A", false);

                int val = (int)numAFEwidth_A.Value;
                AFE_WidthA = val;
                // Only bits 11 to 15 change. The fine and coarse offset fields in bits 0 to 10
                // come back exactly as read.
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 11, 15);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("AFE_CTRL_A", regValue);
                    SelectedFieldViewUpdate("AFE_CTRL_A");
                }
            }
        }

        private void num_AFEwidthB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                pan_HighLevel.Focus();
            }
        }

        private void num_AFEwidthB_Enter(object sender, EventArgs e)
        {
            num_AFEwidthB.MouseLeave -= new EventHandler(num_AFEwidthB_MouseLeave);
            num_AFEwidthB.MouseLeave += new EventHandler(num_AFEwidthB_MouseLeave);
        }

        private void num_AFEwidthB_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Write_AFE_WidthB()
        {
            int regValue = 0;
            // This is the slot B twin of Write_AFE_WidthA and uses the same change check and bit
            // range.
            if (AFE_WidthB != (int)num_AFEwidthB.Value)
            {
                regValue = (UInt16)m_rc.I2CGetRegisterValue("AFE_CTRL_B", false);

                int val = (int)num_AFEwidthB.Value;
                AFE_WidthB = val;
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 11, 15);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("AFE_CTRL_B", regValue);
                    SelectedFieldViewUpdate("AFE_CTRL_B");
                }
            }
        }

        private void numpulsewidth_A_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                pan_HighLevel.Focus();
            }
        }

        private void numpulsewidth_A_Enter(object sender, EventArgs e)
        {
            numpulsewidth_A.MouseLeave -= new EventHandler(numpulsewidth_A_MouseLeave);
            numpulsewidth_A.MouseLeave += new EventHandler(numpulsewidth_A_MouseLeave);
        }

        private void numpulsewidth_A_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Write_PulseWidthA()
        {
            int regValue = 0;
            // Width shares PULSE_OFFSET_A with the offset. Reading the register first preserves
            // the offset in bits 0 to 7 while bits 8 to 12 are replaced.
            if (Pulse_WidthA != (int)numpulsewidth_A.Value)
            {
                regValue = (UInt16)m_rc.I2CGetRegisterValue("PULSE_OFFSET_A", false);

                int val = (int)numpulsewidth_A.Value;
                Pulse_WidthA = val;
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 8, 12);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("PULSE_OFFSET_A", regValue);
                    SelectedFieldViewUpdate("PULSE_OFFSET_A");
                }
            }
        }

        private void num_PulsewidthB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                pan_HighLevel.Focus();
            }
        }

        private void num_PulsewidthB_Enter(object sender, EventArgs e)
        {
            num_PulsewidthB.MouseLeave -= new EventHandler(num_PulsewidthB_MouseLeave);
            num_PulsewidthB.MouseLeave += new EventHandler(num_PulsewidthB_MouseLeave);
        }

        private void num_PulsewidthB_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Write_PulseWidthB()
        {
            int regValue = 0;
            // The slot B pulse width follows the same read, modify and write steps, on
            // PULSE_OFFSET_B.
            if (Pulse_WidthB != (int)num_PulsewidthB.Value)
            {
                regValue = (UInt16)m_rc.I2CGetRegisterValue("PULSE_OFFSET_B", false);

                int val = (int)num_PulsewidthB.Value;
                Pulse_WidthB = val;
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 8, 12);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("PULSE_OFFSET_B", regValue);
                    SelectedFieldViewUpdate("PULSE_OFFSET_B");
                }
            }
        }

        private void num_pulseOffsetA_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                pan_HighLevel.Focus();
            }
        }

        private void num_pulseOffsetA_Enter(object sender, EventArgs e)
        {
            num_pulseOffsetA.MouseLeave -= new EventHandler(num_pulseOffsetA_MouseLeave);
            num_pulseOffsetA.MouseLeave += new EventHandler(num_pulseOffsetA_MouseLeave);
        }

        private void num_pulseOffsetA_MouseLeave(object sender, EventArgs e)
        {
        }

        private void Write_PulseOffsetA()
        {
            int regValue = 0;
            // The offset fills bits 0 to 7 of the register that also holds the width. Going
            // through the live register value keeps a width written earlier by Write_PulseWidthA.
            if (Pulse_OffsetA != (int)num_pulseOffsetA.Value)
            {
                regValue = (UInt16)m_rc.I2CGetRegisterValue("PULSE_OFFSET_A", false);

                int val = (int)num_pulseOffsetA.Value;
                Pulse_OffsetA = val;
                // Setting the mirror field before the write means a blocked write still counts as
                // done for the next change check.
                regValue = (ushort)m_bvc.setBitValues(regValue, val, 0, 7);
                if (regValue < MAX_VAL)
                {
                    m_rc.I2CSetRegisterValue("PULSE_OFFSET_A", regValue);
                    SelectedFieldViewUpdate("PULSE_OFFSET_A");
                }
            }
        }

        private void num_pulseOffsetB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Like the other numeric fields, Enter here only moves focus to the panel. It does
                // not write a register itself.
                pan_HighLevel.Focus();
            }
        }

        private void num_pulseOffsetB_Enter(object sender, EventArgs e)
        {
            // The slot B offset control re-attaches its empty MouseLeave handler in the same
            // remove-then-add way, so it never holds two copies.
            num_pulseOffsetB.MouseLeave -= new EventHandler(num_pulseOffsetB_MouseLeave);
            num_pulseOffsetB.MouseLeave += new EventHandler(num_pulseOffsetB_MouseLeave);
        }

        private void num_pulseOffsetB_MouseLeave(object sender, EventArgs e)
        {
        }
    }
}
