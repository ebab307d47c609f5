using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Analog.ASICBridge;
using Analog.Generic;
using Analog.NetworkTransferClass;
using Analog.Register;

namespace Analog.ADUX1020Driver
{
    /// <summary>
    /// Driver of the ADUX1020 and the chip detection: checkASICRevision reads the chip id that
    /// chooses the register map, and the views ask chipid which driver to use (1020 for this one,
    /// low byte 22 for ADUX1022DriverClass). Clock and channel (AFE offset) calibration, current
    /// estimate, reset and idle work on the registers through RegisterClass.
    /// </summary>
    public class ADUX1020DriverClass
    {
        private static readonly ADUX1020DriverClass m_instance = new ADUX1020DriverClass();
        /// <summary>Address of CHIP_ID in both register maps.</summary>
        private const byte CHIP_ID_ADDR = 0x08;
        /// <summary>32 MHz cycles per 32 kHz cycle that a calibrated OS32M_CAL_OUT shows (32e6 / 32768).</summary>
        private const double OS32M_CAL_NOMINAL = 32e6 / 32768;
        private const double CLOCK_TOLERANCE = 0.01;
        private const int CALIBRATION_SAMPLES = 64;
        private const int CALIBRATION_PASSES = 4;
        private const int CALIBRATION_TIMEOUT_MS = 10000;
        /// <summary>The dI/dt threshold is this many standard deviations of dI.</summary>
        private const double DI_THRESHOLD_SD = 5;

        public enum ASICREVISION
        {
            ADPD103_REV0,
            ADUX1020_REV0,
            ADPD103_REV1,
            /// <summary>No known chip id was read.</summary>
            UNKNOWN
        }

        /// <summary>
        /// Application modes; the same numbers as ADUX1022DriverClass.AppOpModes.
        /// </summary>
        public enum AppOpModes
        {
            SDK2_READY_PSM = 0,
            gestureApp,
            spo2App,
            algoSSProcApp
        }

        /// <summary>The chip id checkASICRevision read: 0x0016 or 0x0116 (ADPD103), 1020 (0x03FC), 0 when the read failed.</summary>
        public int chipid;
        public bool is_playclicked = false;
        public bool is_powerCalculation_Done = false;

        /// <summary>Standard deviations of X1, X2, Y1, Y2, I (their sum) and dI (sample to sample) of the last channel calibration.</summary>
        private readonly double[] m_sd = new double[6];
        private int m_currDIThreshold;
        private int m_preDIThreshold;

        public static ADUX1020DriverClass Instance
        {
            get { return m_instance; }
        }

        private ADUX1020DriverClass()
        {
        }

        public double GetSD_X1 { get { return m_sd[0]; } }
        public double GetSD_X2 { get { return m_sd[1]; } }
        public double GetSD_Y1 { get { return m_sd[2]; } }
        public double GetSD_Y2 { get { return m_sd[3]; } }
        public double GetSD_I { get { return m_sd[4]; } }
        public double GetSD_DI { get { return m_sd[5]; } }
        /// <summary>dI/dt threshold from the last calibration that computed one.</summary>
        public int GetCurrDIThreshold { get { return m_currDIThreshold; } }
        /// <summary>The threshold that GetCurrDIThreshold replaced.</summary>
        public int GetPreDIThreshold { get { return m_preDIThreshold; } }

        /// <summary>
        /// Reads CHIP_ID from the device into chipid and names the revision. The tool reads it
        /// right after connecting, before a register map is chosen; without a map the register is
        /// read by its address through the active bridge.
        /// </summary>
        public ASICREVISION checkASICRevision()
        {
            RegisterClass rc = RegisterClass.Instance;
            string name = rc.AddresstoRegName(CHIP_ID_ADDR);
            chipid = 0;
            if (name != null)
            {
                chipid = rc.I2CGetRegisterValue(name, true);
            }
            else
            {
                IASICBridgeInterface bridge = BridgeMEFHandler.Instance.ActiveBridge;
                byte[] data = (bridge == null) ? null : bridge.I2CReadReg(Convert.ToInt32(bridge.Query(QueryEnum.I2CAddress)), new byte[] { CHIP_ID_ADDR }, 2);
                if (data != null && data.Length == 2)
                {
                    chipid = (data[0] << 8) | data[1];
                }
            }
            switch (chipid)
            {
                case 0x0016: return ASICREVISION.ADPD103_REV0;
                case 0x0116: return ASICREVISION.ADPD103_REV1;
                case 1020: return ASICREVISION.ADUX1020_REV0;
                default:
                    ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Unknown chip id 0x" + chipid.ToString("X4"), false);
                    return ASICREVISION.UNKNOWN;
            }
        }

        /// <summary>
        /// The board trims the 32 kHz and 32 MHz oscillators ("c1"); the trim registers are then
        /// read back into the register cache, and the calibration holds when OS32M_CAL_OUT is
        /// within 1 % of nominal.
        /// </summary>
        public bool ADUX1020_ClockCalibration()
        {
            if (!UARTTransferClass.Instance.ClockCalibration())
            {
                return false;
            }
            RegisterClass rc = RegisterClass.Instance;
            rc.I2CGetRegisterValue("OSC32K", true);
            rc.I2CGetRegisterValue("OSC32M_TRIM", true);
            int calOut = rc.I2CGetRegisterValue("OS32M_CAL_OUT", true);
            return Math.Abs(calOut - OS32M_CAL_NOMINAL) <= OS32M_CAL_NOMINAL * CLOCK_TOLERANCE;
        }

        /// <summary>
        /// Moves each channel offset (CHn_OFFSET_A/B of the selected slots) by the distance of the
        /// channel's measured mean from target, until every mean is within 2 % of target (at most
        /// CALIBRATION_PASSES corrections). The stream runs in the 4-channel 16-bit mode of the
        /// selected slots for this. Leaves the standard deviations of the last measurement and,
        /// when calcDIThreshold, a new dI/dt threshold.
        /// </summary>
        public bool ADUX1020_AFE_Calibration(int target, ToolStripStatusLabel status, AppOpModes mode, bool calcDIThreshold)
        {
            UARTTransferClass uart = UARTTransferClass.Instance;
            RegisterClass rc = RegisterClass.Instance;
            string savedMode = uart.current_mode;
            int savedSize = uart.samplesize;
            string[] slots = savedMode.Contains("Slot AB") ? new[] { "A", "B" } : savedMode.Contains("Slot B") ? new[] { "B" } : new[] { "A" };
            uart.current_mode = "Slot " + string.Join("", slots) + " 16-Bits";
            double tolerance = Math.Max(16, target * 0.02);
            bool success = false;
            try
            {
                string[] names = new string[slots.Length * 4];
                int[] offsets = new int[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = "CH" + (i % 4 + 1) + "_OFFSET_" + slots[i / 4];
                    offsets[i] = rc.I2CGetRegisterValue(names[i], true);
                }
                for (int pass = 0; ; pass++)
                {
                    if (status != null)
                    {
                        status.Text = "ADUX Channel auto calibration: measuring (" + (pass + 1) + ")...";
                    }
                    List<uint[]> samples = CollectSamples(names.Length, (ADUX1022DriverClass.AppOpModes)mode);
                    if (samples.Count < CALIBRATION_SAMPLES)
                    {
                        ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Only " + samples.Count + " samples", false);
                        break;
                    }
                    SetStatistics(samples, calcDIThreshold);
                    double[] error = new double[names.Length];
                    for (int i = 0; i < names.Length; i++)
                    {
                        error[i] = samples.Average(s => (double)s[i]) - target;
                    }
                    if (error.All(e => Math.Abs(e) <= tolerance))
                    {
                        success = true;
                        break;
                    }
                    if (pass == CALIBRATION_PASSES)
                    {
                        break;
                    }
                    for (int i = 0; i < names.Length; i++)
                    {
                        offsets[i] = Math.Max(0, Math.Min(0xFFFF, offsets[i] + (int)Math.Round(error[i])));
                        rc.I2CSetRegisterValue(names[i], offsets[i]);
                    }
                }
            }
            finally
            {
                uart.current_mode = savedMode;
                uart.samplesize = savedSize;
            }
            return success;
        }

        /// <summary>
        /// Streams through ADUX1022DriverClass until CALIBRATION_SAMPLES samples of width words
        /// arrived or the time runs out, then stops the stream.
        /// </summary>
        private List<uint[]> CollectSamples(int width, ADUX1022DriverClass.AppOpModes mode)
        {
            ADUX1022DriverClass driver = ADUX1022DriverClass.Instance;
            List<uint[]> samples = new List<uint[]>();
            Stopwatch watch = Stopwatch.StartNew();
            driver.Driver_ModeSelection(mode, 0);
            try
            {
                while (samples.Count < CALIBRATION_SAMPLES && watch.ElapsedMilliseconds < CALIBRATION_TIMEOUT_MS)
                {
                    uint[] sample = new uint[width];
                    if (UARTTransferClass.Instance.samplesize == width && driver.ReadDriverDataQueueA(mode, ref sample, width))
                    {
                        samples.Add(sample);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
            }
            finally
            {
                driver.StopDriverThread();
            }
            return samples;
        }

        /// <summary>
        /// Standard deviations (population) of the first slot's four channels, of their sum I and
        /// of dI between successive samples; the dI/dt threshold follows SD(dI).
        /// </summary>
        private void SetStatistics(List<uint[]> samples, bool calcDIThreshold)
        {
            for (int ch = 0; ch < 4; ch++)
            {
                m_sd[ch] = StandardDeviation(samples.Select(s => (double)s[ch]).ToList());
            }
            List<double> intensity = samples.Select(s => (double)s[0] + s[1] + s[2] + s[3]).ToList();
            m_sd[4] = StandardDeviation(intensity);
            m_sd[5] = StandardDeviation(intensity.Skip(1).Select((v, i) => v - intensity[i]).ToList());
            if (calcDIThreshold)
            {
                m_preDIThreshold = m_currDIThreshold;
                m_currDIThreshold = (int)Math.Ceiling(DI_THRESHOLD_SD * m_sd[5]);
            }
        }

        private static double StandardDeviation(List<double> values)
        {
            double mean = values.Average();
            return Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / values.Count);
        }

        /// <summary>
        /// LED and chip current (mA) of the current register settings, and their sum in total.
        /// </summary>
        public bool PowerMeasurement(ref double total, AppOpModes mode, ref double ledCurrent, ref double asicCurrent)
        {
            if (!DriverRegisters.PowerMeasurement(ref ledCurrent, ref asicCurrent))
            {
                return false;
            }
            total = ledCurrent + asicCurrent;
            is_powerCalculation_Done = true;
            return true;
        }

        public bool ADUX1020_DoReset()
        {
            return DriverRegisters.SoftReset();
        }

        public bool ADUX1020_DoIdle()
        {
            return DriverRegisters.Idle();
        }

        /// <summary>
        /// The tool's one sample stream runs in ADUX1022DriverClass (Driver_ModeSelection) for
        /// both chips, so stopping it here stops that stream.
        /// </summary>
        public void StopDriverThread()
        {
            ADUX1022DriverClass.Instance.StopDriverThread();
        }
    }
}
