using System;
using System.Reflection;
using Analog.Generic;
using Analog.NetworkTransferClass;
using Analog.Register;

namespace Analog.ADUX1020Driver
{
    /// <summary>
    /// Work that both sensor drivers share: the current estimate from the LED and timing
    /// registers, the software reset and the idle mode. Registers are reached by name through
    /// RegisterClass, so the map of the detected chip must be loaded.
    /// </summary>
    internal static class DriverRegisters
    {
        /// <summary>Chip current between pulse trains (mA).</summary>
        const double ASIC_IDLE_MA = 0.2;
        /// <summary>Extra chip current while a slot's AFE runs its pulses (mA).</summary>
        const double ASIC_AFE_MA = 9.0;
        /// <summary>OP_MODE_CFG bits that enable slot A (bit 0) and slot B (bit 5), as MainWindows.Set_Opmode decodes them.</summary>
        static readonly int[] SlotEnableBit = { 0, 5 };

        /// <summary>
        /// Average LED and chip current in mA from the cached register values: for each enabled
        /// slot whose LED is selected (PD_SELECT) and not disabled (LED_DISABLE), the LED peak
        /// current (coarse, fine and scale as the high-level panel computes it) times pulse count
        /// times pulse width times the sampling frequency (32000 / (4 * SAMPLING_FREQ) Hz). Returns
        /// false when the sampling register is 0.
        /// </summary>
        public static bool PowerMeasurement(ref double ledCurrent, ref double asicCurrent)
        {
            RegisterClass rc = RegisterClass.Instance;
            BitValuesClass bvc = new BitValuesClass();
            int sampling = rc.I2CGetRegisterValue("SAMPLING_FREQ", false);
            if (sampling <= 0)
            {
                return false;
            }
            double fs = 32000.0 / (sampling * 4);
            int opmode = rc.I2CGetRegisterValue("OP_MODE_CFG", false);
            int pdSelect = rc.I2CGetRegisterValue("PD_SELECT", false);
            double led = 0, afeDuty = 0;
            for (int slot = 0; slot < 2; slot++)
            {
                string s = (slot == 0) ? "A" : "B";
                if (bvc.getBitValues(opmode, SlotEnableBit[slot], SlotEnableBit[slot]) == 0)
                {
                    continue;
                }
                int pulsePeriod = rc.I2CGetRegisterValue("PULSE_PERIOD_" + s, false);
                int pulses = bvc.getBitValues(pulsePeriod, 8, 15);
                int periodUs = bvc.getBitValues(pulsePeriod, 0, 7);
                int widthUs = bvc.getBitValues(rc.I2CGetRegisterValue("PULSE_OFFSET_" + s, false), 8, 12);
                afeDuty += pulses * periodUs * 1e-6 * fs;

                int ledNo = bvc.getBitValues(pdSelect, 2 * slot, 2 * slot + 1);
                if (ledNo == 0 || rc.I2CGetRegisterFieldValue("LED_DISABLE", "SLOT" + s + "_LED_DIS", false) == 1)
                {
                    continue;
                }
                led += LedPeakCurrent(ledNo) * pulses * widthUs * 1e-6 * fs;
            }
            ledCurrent = led;
            asicCurrent = ASIC_IDLE_MA + ASIC_AFE_MA * afeDuty;
            return true;
        }

        /// <summary>
        /// Peak current of LED n (1..3) in mA: (28 + 15.46 coarse) * (0.71 + 0.024 fine) * (0.4 + 0.6 scale).
        /// </summary>
        static double LedPeakCurrent(int n)
        {
            RegisterClass rc = RegisterClass.Instance;
            int coarse = rc.I2CGetRegisterFieldValue("LED" + n + "_DRV", "ILED" + n + "_COARSE", false);
            int scale = rc.I2CGetRegisterFieldValue("LED" + n + "_DRV", "ILED" + n + "_SCALE", false);
            int fine = rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED" + n + "_FINE", false);
            return (28 + 15.46 * coarse) * (0.71 + 0.024 * fine) * (0.4 + 0.6 * scale);
        }

        /// <summary>
        /// Software reset of the board and sensor (UARTTransferClass.DoSoftReset, which closes the
        /// port), then the port is opened again and every register is read back, so the register
        /// cache and grids show the reset values. False when no port is open or it cannot reopen.
        /// </summary>
        public static bool SoftReset()
        {
            UARTTransferClass uart = UARTTransferClass.Instance;
            if (!uart.serialPort.IsOpen)
            {
                return false;
            }
            uart.DoSoftReset();
            try
            {
                uart.serialPort.Open();
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintError("DriverRegisters", MethodBase.GetCurrentMethod().Name, "Port did not reopen after the reset: " + ex.Message, false);
                return false;
            }
            RegisterClass.Instance.DoBindingListRefresh();
            return true;
        }

        /// <summary>
        /// Idle: the sensor stops sampling (the stream and its driver thread are stopped). The
        /// register map has no standby field, so the registers keep their settings.
        /// </summary>
        public static bool Idle()
        {
            if (!UARTTransferClass.Instance.serialPort.IsOpen)
            {
                return false;
            }
            ADUX1022DriverClass.Instance.StopDriverThread();
            return true;
        }
    }
}
