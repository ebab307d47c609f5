/*
 * Reads device registers by name with I2CGetRegisterValue and I2CGetRegisterFieldValue, and copies
 * the decoded values into the main window's controls and the matching form fields, so the form
 * shows what is currently programmed. RefreshViewControl is the entry point. It fills sampling
 * frequency and decimation, calls UpdateSamplingFrequency, hands the slot-mode combo's text and
 * index to uarttransferclass and m_adux1022drv, then calls Set_Opmode. After that it moves on to
 * pulse timing, AFE timing, LED select, TIA gain and LED current. Set_Opmode maps the OP_MODE_CFG
 * field plus two CALIBRATE flags to one of the cmb_slotmode indices 0 to 23, and ledcurrentUpdate
 * decodes one LEDn_DRV register into its scale and coarse combos.
 */
using System;
using System.Windows.Forms;
using Analog.NetworkTransferClass;
using Analog.Register;
using Analog.CfgSupport;
using Analog.ADUX1020Driver;

		
namespace ADUX1020_Tool
{
    public partial class MainWindows : System.Windows.Forms.Form
    {
        #region views control updation

        /// <summary>
        /// Set the Opmode buttoncontrols
        /// </summary>
        public void Set_Opmode()
        {
            // Both registers are read fresh on each call, and the cast to ushort keeps each value
            // within 0..65535 before it widens to int. The combo, slotmode_selected and
            // uarttransferclass.current_mode change only when a case below matches.
            int modectrl_RegisterVal = 0;
            int cali_RegisterValue = 0;

          
            modectrl_RegisterVal = (ushort)m_rc.I2CGetRegisterValue("OP_MODE_CFG", false);
            cali_RegisterValue = (ushort)m_rc.I2CGetRegisterValue("CALIBRATE", false);

                // The OP_MODE_CFG field is compared whole against the case constants, so any extra
                // set bit misses every case. The CALIBRATE fields read with bounds 12,12 (S0) and
                // 13,13 (S1) decide between plain or sum output and the Dig-Int variants for slot
                // A and slot B.
                int opmode_value = m_bvc.getBitValues(modectrl_RegisterVal, 0, 11);
                int digint_enable_S0 = m_bvc.getBitValues(cali_RegisterValue, 12, 12);
                int digint_enable_S1 = m_bvc.getBitValues(cali_RegisterValue, 13, 13);

                // Slot-A patterns use only bits 0 to 4 and slot-B patterns only bits 5 to 8. Every
                // AB case is the OR of its A and B cases: 0x11|0x120=0x131, 0x19|0x1A0=0x1B9,
                // 0x5|0x60=0x65, 0x9|0xA0=0xA9, 0xD|0xE0=0xED. There is no default, so an unlisted
                // value keeps the previous selection.
                switch (opmode_value)
                {
                    // 0x11 (17) is slot A alone. S0=0 gives index 0 and S0=1 gives the Dig-Int_2
                    // 32-bit entry at 21; S1 is not consulted.
                    case 0x11:
                         switch(digint_enable_S0)
                        {
                             case 0:
                                    cmb_slotmode.SelectedIndex = 0;
                                    slotmode_selected = "Slot A 16-Bits";
                                    uarttransferclass.current_mode = "Slot A 16-Bits";
                                    break;
                             case 1:
                                    cmb_slotmode.SelectedIndex = 21;
                                    slotmode_selected = "Slot A Dig-Int_2 32-Bits";
                                    uarttransferclass.current_mode = "Slot A Dig-Int_2 32-Bits";
                                    break;
                        }
                        break;
		            // 0x120 (288) is slot B alone and mirrors the 0x11 case, with S1 choosing
		            // between index 1 and 22.
		            case 0x1 << 8 | 0x1 << 5:
                        switch (digint_enable_S1)
                        {
                             case 0:
                                    cmb_slotmode.SelectedIndex = 1;
                                    slotmode_selected = "Slot B 16-Bits";
                                    uarttransferclass.current_mode = "Slot B 16-Bits";
                                    break;
                            case 1:
                                    cmb_slotmode.SelectedIndex = 22;
                                    slotmode_selected = "Slot B Dig-Int_2 32-Bits";
                                    uarttransferclass.current_mode = "Slot B Dig-Int_2 32-Bits";
                                    break;
                        }
	                    break;                  
		            // 0x131 (305) covers both slots, and the two flags must agree. S0=S1=0 gives
		            // index 2 and both 1 gives 23. A mixed pair only shows a message box and
		            // leaves the combo and mode strings as they were.
		            case 0x1<<8 |  0x1 <<5 | 0x1<<4  |0x1<<0:
                        if (digint_enable_S0 == 0 && digint_enable_S1 == 0)
                        {
                                    cmb_slotmode.SelectedIndex = 2;
                                    slotmode_selected = "Slot AB 16-Bits";
                                    uarttransferclass.current_mode = "Slot AB 16-Bits";
                        }
                        else if(digint_enable_S0 == 1 && digint_enable_S1 == 1)
                        {
                                    cmb_slotmode.SelectedIndex = 23;
                                    slotmode_selected = "Slot AB Dig-Int_2 32-Bits";
                                    uarttransferclass.current_mode = "Slot AB Dig-Int_2 32-Bits";
                        }
                        else
                            MessageBox.Show("Slot Mode configuration error\nCheck Opmode, Calibrate registers configuration");
                            break;
                    // 0x19 (25), 0x1A0 (416) and 0x1B9 (441) select the 32-bit entries 3, 4 and 5
                    // without looking at S0 or S1.
                    case 0x1<<4 |0x1<<3|0x1<<0:
                            cmb_slotmode.SelectedIndex = 3;
                            slotmode_selected = "Slot A 32-Bits";
                            uarttransferclass.current_mode = "Slot A 32-Bits";
                            break;
                    case 0x1<<8 | 0x01<<7 |0x1<<5 :
                            cmb_slotmode.SelectedIndex = 4;
                            slotmode_selected = "Slot B 32-Bits";
                            uarttransferclass.current_mode = "Slot B 32-Bits";
                            break;
                    case 0x1<<8|0x1<<7 |0x1<<5 |0x1<<4|0x1<<3|0x1<<0:
                            cmb_slotmode.SelectedIndex = 5;
                            slotmode_selected = "Slot AB 32-Bits";
                            uarttransferclass.current_mode = "Slot AB 32-Bits";
                            break;
                    // 0x5 (5) serves two modes, and only the CALIBRATE flag tells them apart. S0=0
                    // gives the Sum 16-bit entry at 6 and S0=1 the Dig-Int_1 16-bit entry at 12.
                    case 0x1<<2|0x1<<0:
                          switch (digint_enable_S0)
                          {
                              case 0:
                                    cmb_slotmode.SelectedIndex = 6;
                                    slotmode_selected = "Slot A Sum 16-Bits";
                                    uarttransferclass.current_mode = "Slot A Sum 16-Bits";
                                    break;
                              case 1:
                                    cmb_slotmode.SelectedIndex = 12;
                                    slotmode_selected = "Slot A Dig-Int_1 16-Bits";
                                    uarttransferclass.current_mode = "Slot A Dig-Int_1 16-Bits";
                                    break;
                         }
                         break;
                                             
                   // 0x60 (96) is the slot B counterpart of 0x5, giving index 7 or 13 depending on
                   // S1.
                   case 0x1 <<6|0x1<<5:
                          switch (digint_enable_S1)
                          {
                              case 0:
                                    cmb_slotmode.SelectedIndex = 7;
                                    slotmode_selected = "Slot B Sum 16-Bits";
                                    uarttransferclass.current_mode = "Slot B Sum 16-Bits";
                                    break;
                              case 1:
                                    cmb_slotmode.SelectedIndex = 13;
                                    slotmode_selected = "Slot B Dig-Int_1 16-Bits";
                                    uarttransferclass.current_mode = "Slot B Dig-Int_1 16-Bits";
                                    break;
                         }
                         break;
                  
                    // 0x65 (101) covers both slots. Agreeing flags give index 8 or 14; a mixed
                    // pair only shows the error message.
                    case 0x1<<6|0x1<<5 | 0x01<<2|0x1<<0:
                        if (digint_enable_S0 == 0 && digint_enable_S1 == 0)
                        {
                            cmb_slotmode.SelectedIndex = 8;
                            slotmode_selected = "Slot AB Sum 16-Bits";
                            uarttransferclass.current_mode = "Slot AB Sum 16-Bits";
                        }
                        else if (digint_enable_S0 == 1 && digint_enable_S1 == 1)
                        {
                            cmb_slotmode.SelectedIndex = 14;
                            slotmode_selected = "Slot AB Dig-Int_1 16-Bits";
                            uarttransferclass.current_mode = "Slot AB Dig-Int_1 16-Bits";
                        }
                        else
                            MessageBox.Show("Slot Mode configuration error\nCheck Opmode, Calibrate registers configuration");
                            break;

                   //Slot IN Sum 32 bits
                    case 0x1<<3|0x1<<0:
                        // 0x9 (9): S0 selects Sum 32-bit at index 9 or Dig-Int_1 32-bit at 15.
                        switch (digint_enable_S0)
                        {
                              case 0:
                                    cmb_slotmode.SelectedIndex = 9;
                                    slotmode_selected = "Slot A Sum 32-Bits";
                                    uarttransferclass.current_mode = "Slot A Sum 32-Bits";
                                    break;
                              case 1:
                                    cmb_slotmode.SelectedIndex = 15;
                                    slotmode_selected = "Slot A Dig-Int_1 32-Bits";
                                    uarttransferclass.current_mode = "Slot A Dig-Int_1 32-Bits";
                                    break;
                        }
                        break;
                                                                                        
                    // 0xA0 (160) is the slot B counterpart of 0x9, giving index 10 or 16 by S1.
                    case 0x1<<7|0x1<<5 :
                          switch (digint_enable_S1)
                          {
                    
                              case 0:
                                    cmb_slotmode.SelectedIndex = 10;
                                    slotmode_selected = "Slot B Sum 32-Bits";
                                    uarttransferclass.current_mode = "Slot B Sum 32-Bits";
                                    break;
                              case 1:
                                    cmb_slotmode.SelectedIndex = 16;
                                    slotmode_selected = "Slot B Dig-Int_1 32-Bits";
                                    uarttransferclass.current_mode = "Slot B Dig-Int_1 32-Bits";
                                    break;
                         }
                         break;

                    // 0xA9 (169) covers both slots. It gives index 11 or 17 when the flags agree,
                    // otherwise only the error message.
                    case 0x1<<7|0x1<<5 |0x1<<3|0x1<<0:
                        if (digint_enable_S0 == 0 && digint_enable_S1 == 0)
                        {
                                    cmb_slotmode.SelectedIndex = 11;
                                    slotmode_selected = "Slot AB Sum 32-Bits";
                                    uarttransferclass.current_mode = "Slot AB Sum 32-Bits";
                        }
                        else if (digint_enable_S0 == 1 && digint_enable_S1 == 1)
                        {
                                    cmb_slotmode.SelectedIndex = 17;
                                    slotmode_selected = "Slot AB Dig-Int_1 32-Bits";
                                    uarttransferclass.current_mode = "Slot AB Dig-Int_1 32-Bits";
                        }
                        else
                            MessageBox.Show("Slot Mode configuration error\nCheck Opmode, Calibrate registers configuration");
                            break;
		//Digitalintegration output in 16 bits
                    case 0x1<<3|0x1<<2|0x1<<0:
                            // 0xD (13), 0xE0 (224) and 0xED (237) select the Dig-Int_2 16-bit
                            // entries 18, 19 and 20 regardless of the CALIBRATE flags. The
                            // Dig-Int_2 32-bit entries (21 to 23) instead reuse the plain 16-bit
                            // op mode values with the flag set.
                            cmb_slotmode.SelectedIndex = 18;
                            slotmode_selected = "Slot A Dig-Int_2 16-Bits";
                            uarttransferclass.current_mode = "Slot A Dig-Int_2 16-Bits";
                            break;
                    case 0x1<<7|0x1<<6|0x1<<5:
                            cmb_slotmode.SelectedIndex = 19;
                            slotmode_selected = "Slot B Dig-Int_2 16-Bits";
                            uarttransferclass.current_mode = "Slot B Dig-Int_2 16-Bits";
                            break;
                    case 0x1<<7|0x1<<6|0x1<<5 |0x1<<3|0x1<<2|0x1<<0:
                            cmb_slotmode.SelectedIndex = 20;
                            slotmode_selected = "Slot AB Dig-Int_2 16-Bits";
                            uarttransferclass.current_mode = "Slot AB Dig-Int_2 16-Bits";
                            break;
                        
                }
           
            }
       
        /// <summary>
        /// Refresh the value in Views Ctrl
        /// </summary>
        private void RefreshViewControl()
        {
            // Each register is read once, and its decoded value is pushed both into its control
            // and into the matching form field. The steps run in order. An exception outside the
            // sampling-frequency try block ends the refresh part way, leaving later controls and
            // fields with their old values.
            int registerValue = 0;
            int sampFreq_RegisterValue = 0;

       
            int sampFrequency = 0;
            sampFreq_RegisterValue = (ushort)m_rc.I2CGetRegisterValue("SAMPLING_FREQ", false);
            try
            {
                // This is integer division. A register value of 8 gives 32000 / 32 = 1000, and 3
                // gives 32000 / 12 = 2666 with the remainder dropped. A value of 0 throws
                // DivideByZeroException. The catch turns that into 0, and it also catches a Value
                // outside the NumericUpDown's Minimum..Maximum range.
                sampFrequency = 32000 / (sampFreq_RegisterValue * 4);
                // Value, not Text, on the NumericUpDowns: Mono's control does not always take a
                // Text set by code into Value.
                num_sampfrequency.Value = sampFrequency;
                Samp_Frequency = sampFrequency;
            }
            catch (Exception)
            {
                // Any failure in the block sets both the control and Samp_Frequency to 0, so the
                // two stay in step.
                num_sampfrequency.Value = 0;
                Samp_Frequency = 0;
            }

            //-------------------------int
            registerValue = (ushort)m_rc.I2CGetRegisterValue("INT_AVG_MODE", false);
            // dec_rate holds the decoded index, not a rate, and is used directly as an index into
            // decimationRate.
            dec_rate = m_bvc.getBitValues(registerValue, 4, 6);
            // A field value past the end of decimationRate is clamped to the last entry. For
            // example, with 5 entries a value of 7 selects entry 4, while dec_rate itself keeps 7.
            if (dec_rate >= decimationRate.Length)
            {
                cmb_decrate.SelectedItem = decimationRate[decimationRate.Length - 1];
                cmb_decrate.SelectedIndex = decimationRate.Length - 1;
            }
            else
            {
                // Setting both the item and the index relies on cmb_decrate's items being in the
                // same order as decimationRate.
                cmb_decrate.SelectedItem = decimationRate[dec_rate];
                cmb_decrate.SelectedIndex = dec_rate;
            }

            // Called only after Samp_Frequency and dec_rate hold the newly read values.
            UpdateSamplingFrequency();

         
            // Both copies come from the combo as it stands before Set_Opmode reads the op mode
            // registers. Set_Opmode then overwrites current_mode whenever its switch matches,
            // while slotmode_selectedindex is not assigned again in this method.
            uarttransferclass.current_mode = cmb_slotmode.Text;
            m_adux1022drv.slotmode_selectedindex = cmb_slotmode.SelectedIndex;
       
            Set_Opmode();
         

          //------------slot-A----Pulse  
            registerValue = (ushort)m_rc.I2CGetRegisterValue("PULSE_OFFSET_A", false);
            // The offset comes from the 0..7 field and the width from 8..12. Each value goes to
            // its form field first and then to its NumericUpDown, whose Value setter throws if the
            // value lies outside the control's range.
            Pulse_OffsetA = m_bvc.getBitValues(registerValue, 0, 7);
            Pulse_WidthA = m_bvc.getBitValues(registerValue, 8, 12);
            num_pulseOffsetA.Value = Pulse_OffsetA;
            numpulsewidth_A.Value = Pulse_WidthA;

            //------------slot-B----Pulse
            registerValue = (ushort)m_rc.I2CGetRegisterValue("PULSE_OFFSET_B", false);
            // Same layout as slot A, read from PULSE_OFFSET_B.
            Pulse_OffsetB = m_bvc.getBitValues(registerValue, 0, 7);
            Pulse_WidthB = m_bvc.getBitValues(registerValue, 8, 12);
            num_pulseOffsetB.Value = Pulse_OffsetB;
            num_PulsewidthB.Value = Pulse_WidthB;

            //------------slot-A----AFE
            registerValue = (ushort)m_rc.I2CGetRegisterValue("AFE_CTRL_A", false);
            // AFE_CTRL_A splits into a fine offset (0..4), a coarse offset (5..10) and a width
            // (11..15).
            int Fineoffset_A = m_bvc.getBitValues(registerValue, 0  , 4);
            AFE_OffsetA = m_bvc.getBitValues(registerValue, 5, 10);
            AFE_WidthA = m_bvc.getBitValues(registerValue, 11, 15);
            // The fine offset is shown scaled by 31.25, so a field value of 3 shows 93.75.
            num_AFEfineOffsetA.Value = (decimal)(Fineoffset_A * 31.25);
            num_AFEoffsetA.Value = AFE_OffsetA;
            numAFEwidth_A.Value = AFE_WidthA;
            // AFE_FineOffsetA stores the same product cast to int, so 93.75 is kept as 93.
            AFE_FineOffsetA = (int)(Fineoffset_A*31.25);

            //------------slot-B----AFE
            registerValue = (ushort)m_rc.I2CGetRegisterValue("AFE_CTRL_B", false);
            int Fineoffset_B = m_bvc.getBitValues(registerValue, 0, 4);
            AFE_OffsetB = m_bvc.getBitValues(registerValue, 5, 10);
            AFE_WidthB = m_bvc.getBitValues(registerValue, 11, 15);
            num_AFEfineOffsetB.Value = (decimal)(Fineoffset_B * 31.25);
            num_AFEoffsetB.Value = AFE_OffsetB;
            num_AFEwidthB.Value = AFE_WidthB;
            // Slot B keeps the product as decimal, so a field value of 3 is stored as 93.75.
            AFE_FineOffsetB = (decimal)(Fineoffset_B*31.25);

            //--------------Led Select
            int ledSelect = 0;
            // One register carries both selections: the 0..1 field for slot A and the 2..3 field
            // for slot B.
            registerValue = (ushort)m_rc.I2CGetRegisterValue("PD_SELECT", false);

            //----Led Select_A
            ledSelect = m_bvc.getBitValues(registerValue, 0, 1);
            // The chain maps each value 0..3 to the same combo index and Led_selectA value; any
            // other value leaves both unchanged.
            if (ledSelect == 0)
            {
                cmb_LedSelect_A.SelectedIndex = 0;
                Led_selectA = 0;
            }
            else if (ledSelect == 1)
            {
                cmb_LedSelect_A.SelectedIndex = 1;
                Led_selectA = 1;
            }
            else if (ledSelect == 2)
            {
                cmb_LedSelect_A.SelectedIndex = 2;
                Led_selectA = 2;
            }
            else if (ledSelect == 3)
            {
                cmb_LedSelect_A.SelectedIndex = 3;
                Led_selectA = 3;
            }
            //-----Led select_B
            ledSelect = m_bvc.getBitValues(registerValue, 2, 3);
            // Same mapping for slot B, into cmb_LedSelect_B and Led_selectB.
            if (ledSelect == 0)
            {
                cmb_LedSelect_B.SelectedIndex = 0;
                Led_selectB = 0;
            }
            else if (ledSelect == 1)
            {
                cmb_LedSelect_B.SelectedIndex = 1;
                Led_selectB = 1;
            }
            else if (ledSelect == 2)
            {
                cmb_LedSelect_B.SelectedIndex = 2;
                Led_selectB = 2;
            }
            else if (ledSelect == 3)
            {
                cmb_LedSelect_B.SelectedIndex = 3;
                Led_selectB = 3;
            }

            //-----Slot A Pulse Period
            registerValue = (ushort)m_rc.I2CGetRegisterValue("PULSE_PERIOD_A", false);
            // Only the 8..15 field of the period register is shown; the lower field is not read
            // here.
            Pulse_PeriodA = m_bvc.getBitValues(registerValue, 8, 15);
            num_pulseA.Value = Pulse_PeriodA;

            //-----Slot B Pulse Period
            registerValue = (ushort)m_rc.I2CGetRegisterValue("PULSE_PERIOD_B", false);
            Pulse_PeriodB = m_bvc.getBitValues(registerValue, 8, 15);
            num_pulseB.Value = Pulse_PeriodB;

            //-----Slot A TIA Gain
            registerValue = (ushort)m_rc.I2CGetRegisterValue("AFE_TRIM_A", false);
            // TIA_selectedGain_A is set straight from the field, so it changes even if the value
            // missed every branch below; the branches only move the combo.
            TIA_selectedGain_A = m_bvc.getBitValues(registerValue, 0, 1);
            if (TIA_selectedGain_A == 0)
            {
                cmb_TIAgain_A.SelectedIndex = 0;
             }
            else if (TIA_selectedGain_A == 1)
            {
                cmb_TIAgain_A.SelectedIndex = 1;                
            }
            else if (TIA_selectedGain_A == 2)
            {
                cmb_TIAgain_A.SelectedIndex = 2;              
            }
            else if (TIA_selectedGain_A == 3)
            {
                cmb_TIAgain_A.SelectedIndex = 3;            
             }

            //-----Slot B TIA Gain
            registerValue = (ushort)m_rc.I2CGetRegisterValue("AFE_TRIM_B", false);
            // Same as slot A, read from AFE_TRIM_B.
            TIA_selectedGain_B = m_bvc.getBitValues(registerValue, 0, 1);
            if (TIA_selectedGain_B == 0)
            {
                cmb_TIAgain_B.SelectedIndex = 0;
            }
            else if (TIA_selectedGain_B == 1)
            {
                cmb_TIAgain_B.SelectedIndex = 1;
            }
            else if (TIA_selectedGain_B == 2)
            {
                cmb_TIAgain_B.SelectedIndex = 2;
            }
            else if (TIA_selectedGain_B == 3)
            {
                cmb_TIAgain_B.SelectedIndex = 3;
            }

            //LED1_DRV
            string ledCurrent = "";
            // Each call re-reads its LEDn_DRV register to set the scale and coarse combos. The
            // final current for each LED is computed further down.
            ledCurrent = "LED1_DRV";
            ledcurrentUpdate(ledCurrent);

            //LED2_DRV
            ledCurrent = "LED2_DRV";
            ledcurrentUpdate(ledCurrent);


            //LED3_DRV
            ledCurrent = "LED3_DRV";
            ledcurrentUpdate(ledCurrent);


                              
            // LED_DISABLE fields 8 and 9 feed the A and B status combos and Led_statusA and
            // Led_statusB; no status is read here for the third LED.
            registerValue = (ushort)m_rc.I2CGetRegisterValue("LED_DISABLE", false);

            //-------Led Controlls Update----- LED1
            int Led_controllvalue = 0;
            Led_controllvalue = m_bvc.getBitValues(registerValue, 8, 8);
            if (Led_controllvalue == 0)
            {
                cmb_ledstatus_A.SelectedIndex = 0;
                Led_statusA = 0;
             }
            else if (Led_controllvalue == 1)
            {
                cmb_ledstatus_A.SelectedIndex = 1;
                Led_statusA = 1;
              }

            //--------------LED2
            Led_controllvalue = m_bvc.getBitValues(registerValue, 9, 9);
            if (Led_controllvalue == 0)
            {
                cmb_ledstatus_B.SelectedIndex = 0;
                Led_statusB = 0;
            }
            else if (Led_controllvalue == 1)
            {
                cmb_ledstatus_B.SelectedIndex = 1;
                Led_statusB = 1;
            }


            // This part reads named fields rather than bit ranges. It shows (28 + 15.46·coarse) ×
            // (0.71 + 0.024·fine) × (0.4 + 0.6·scale). For coarse 2, fine 10 and scale 1 that is
            // 58.92 × 0.95 × 1.0 ≈ 55.97; with scale 0 the last factor is 0.4, giving ≈ 22.39.
            int ILED_CoarseCode = m_rc.I2CGetRegisterFieldValue("LED1_DRV", "ILED1_COARSE", false);
            int ILED_FineCode = m_rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED1_FINE", false);
            int Iled_scalefactor = m_rc.I2CGetRegisterFieldValue("LED1_DRV", "ILED1_SCALE", false);
            float ILED_Value1 = 28 + (float)15.46 * ILED_CoarseCode;
            float ILED_fine1 = (float)0.71 + (float)0.024 * ILED_FineCode;
            float ILED_Scale = (float)0.4 + (float)0.6 * Iled_scalefactor;
            // TrackBar.Value throws ArgumentOutOfRangeException for a fine code outside the track
            // bar's Minimum..Maximum. Nothing here catches it, so the track bar range must cover
            // every fine code.
            trb_led1.Value = ILED_FineCode;
            Track_Led1 = ILED_FineCode;
            // The float product is formatted with ToString, so rounding noise can show in the last
            // digits.
            tb_final_led1.Text = ((ILED_Value1 * ILED_fine1) * ILED_Scale).ToString();

            // LED2 repeats the LED1 calculation with its own coarse and scale fields. The fine
            // trims for all three LEDs come from LED_TRIM.
            int ILED_CoarseCode2 = m_rc.I2CGetRegisterFieldValue("LED2_DRV", "ILED2_COARSE", false);
            int ILED_FineCode2 = m_rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED2_FINE", false);
            int Iled_scalefactor2 = m_rc.I2CGetRegisterFieldValue("LED2_DRV", "ILED2_SCALE", false);
            float ILED_Value2 = 28 + (float)15.46 * ILED_CoarseCode2;
            float ILED_fine2 = (float)0.71 + (float)0.024 * ILED_FineCode2;
            float ILED_Scale2 = (float)0.4 + (float)0.6 * Iled_scalefactor2;
            trb_led2.Value = ILED_FineCode2;
            Track_Led2 = ILED_FineCode2;
            tb_final_led2.Text = ((ILED_Value2 * ILED_fine2) * ILED_Scale2).ToString();


            // LED3 uses the same formula with its own fields.
            int ILED_CoarseCode3 = m_rc.I2CGetRegisterFieldValue("LED3_DRV", "ILED3_COARSE", false);
            int ILED_FineCode3 = m_rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED3_FINE", false);
            int Iled_scalefactor3 = m_rc.I2CGetRegisterFieldValue("LED3_DRV", "ILED3_SCALE", false);
            float ILED_Value3 = 28 + (float)15.46 * ILED_CoarseCode3;
            float ILED_fine3 = (float)0.71 + (float)0.024 * ILED_FineCode3;
            float ILED_Scale3 = (float)0.4 + (float)0.6 * Iled_scalefactor3;
            trb_led3.Value = ILED_FineCode3;
            Track_Led3 = ILED_FineCode3;
            tb_final_led3.Text = ((ILED_Value3 * ILED_fine3) * ILED_Scale3).ToString();


            


        }

        /// <summary>
        /// The 13,13 field picks scale index 0 or 1, and the 0..3 field indexes LEDCurrentValues_n
        /// and the coarse combo. Only the exact names LED1_DRV, LED2_DRV and LED3_DRV change
        /// anything; any other string reads the register and then does nothing. LED1 alone also
        /// records LedPercent1_index.
        /// </summary>
        private void ledcurrentUpdate(string ledCurrent)
        {
           int ledDrvValue = (ushort)m_rc.I2CGetRegisterValue(ledCurrent, false);
           int ScaleFactor = m_bvc.getBitValues(ledDrvValue, 13, 13);
           // IledValue indexes LEDCurrentValues_n directly, so each array needs an entry for every
           // value this field can take, or the lookup throws IndexOutOfRangeException.
           int IledValue = m_bvc.getBitValues(ledDrvValue, 0, 3);

              if (ledCurrent == "LED1_DRV")
                {
                   if (ScaleFactor == 1)
                     {
                       cmb_ledscalefactor1.SelectedIndex = 1;
                       LedPercent1_index = 1;
                      }
                   else if (ScaleFactor == 0)
                    {
                      cmb_ledscalefactor1.SelectedIndex = 0;
                      LedPercent1_index = 0;
                     }

                  // The coarse combo is set by both item and index, so its items must be in the
                  // same order as LEDCurrentValues_1. Ledcurrent1_index keeps the raw code.
                  cmb_ledcoarse1.SelectedItem = LEDCurrentValues_1[IledValue];
                  cmb_ledcoarse1.SelectedIndex = IledValue;
                  Ledcurrent1_index = IledValue;
                   }
              else if (ledCurrent == "LED2_DRV")
              {
                    // For LED2 the scale field only moves the combo; no percent index is stored.
                    if (ScaleFactor == 1)
                    {
                        cmb_ledscalefactor2.SelectedIndex = 1;
                    }
               else if (ScaleFactor == 0)
                    {
                    cmb_ledscalefactor2.SelectedIndex = 0;
                     }

                cmb_ledcoarse2.SelectedItem = LEDCurrentValues_2[IledValue];
                cmb_ledcoarse2.SelectedIndex = IledValue;
                Ledcurrent2_index = IledValue;
                 }
             else if (ledCurrent == "LED3_DRV")
             {
                  // LED3 mirrors LED2: only the scale combo moves, and Ledcurrent3_index keeps the
                  // raw coarse code.
                  if (ScaleFactor == 1)
                    {
                        cmb_ledscalefactor3.SelectedIndex = 1;
                    }
             else if (ScaleFactor == 0)
                     {
                         cmb_ledscalefactor3.SelectedIndex = 0;
                     }

                cmb_ledcoarse3.SelectedItem = LEDCurrentValues_3[IledValue];
                cmb_ledcoarse3.SelectedIndex = IledValue;
                Ledcurrent3_index = IledValue;

                   }
        }
    }
        #endregion views control updation
}
