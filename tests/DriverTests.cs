using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Analog.ADUX1020Driver;
using Analog.NetworkTransferClass;
using Analog.Register;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The sensor drivers as the tool uses them, over RegisterClass -> UART bridge -> board stand-in.
    /// </summary>
    [Collection("Board")]
    public class DriverTests : IDisposable
    {
        readonly BoardFixture m_board;
        readonly RegisterClass m_rc = RegisterClass.Instance;
        readonly UARTTransferClass m_uart = UARTTransferClass.Instance;
        readonly ADUX1020DriverClass m_drv = ADUX1020DriverClass.Instance;
        readonly ADUX1022DriverClass m_drv22 = ADUX1022DriverClass.Instance;

        public DriverTests(BoardFixture board)
        {
            m_board = board;
        }

        public void Dispose()
        {
            // The singletons outlive each test, so the bridge is disconnected and the port closed
            // to let the next Connect start from scratch.
            m_rc.DisconnectBridge();
            if (m_uart.serialPort.IsOpen)
            {
                m_uart.serialPort.Close();
            }
        }

        /// <summary>
        /// Connects as MainWindows.BridgeConnectHandler does, reads the revision and loads its
        /// register map (initXMLRegData), on a freshly started stand-in.
        /// </summary>
        ADUX1020DriverClass.ASICREVISION Connect(params string[] boardOptions)
        {
            // The restart comes first so options such as --chipid or --mute take effect and the
            // log starts empty of earlier tests.
            m_board.Restart(boardOptions);
            m_uart.m_ConnectType = UARTTransferClass.ConnectionType.AUTO_CONNECT;
            Assert.True(m_rc.ConnectBridge("UART Bridge", 47, 400, 6946082451443094626, false));
            ADUX1020DriverClass.ASICREVISION revision = m_drv.checkASICRevision();
            // The revision picks the map: ADUX1020_REV0 loads ADUX1020_R1.xml and any other known
            // revision loads ADPD103_R0.xml; UNKNOWN loads none and keeps whatever map was loaded
            // before.
            if (revision != ADUX1020DriverClass.ASICREVISION.UNKNOWN)
            {
                Assert.True(m_rc.Initialize(revision == ADUX1020DriverClass.ASICREVISION.ADUX1020_REV0 ? "ADUX1020_R1.xml" : "ADPD103_R0.xml"));
            }
            return revision;
        }

        /// <summary>The next sample of width words from the driver queue, as the view's worker takes it.</summary>
        uint[] NextSample(int width)
        {
            uint[] sample = new uint[width];
            Stopwatch watch = Stopwatch.StartNew();
            // Polls the queue every millisecond until ReadDriverDataQueueA fills the array, and
            // fails the test after five seconds without a sample.
            while (!m_drv22.ReadDriverDataQueueA(0, ref sample, width))
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "no sample");
                Thread.Sleep(1);
            }
            return sample;
        }

        [Theory]
        [InlineData("0016", ADUX1020DriverClass.ASICREVISION.ADPD103_REV0)]
        [InlineData("03FC", ADUX1020DriverClass.ASICREVISION.ADUX1020_REV0)]
        [InlineData("0BAD", ADUX1020DriverClass.ASICREVISION.UNKNOWN)]
        public void RevisionFollowsChipId(string chipid, ADUX1020DriverClass.ASICREVISION expected)
        {
            Assert.Equal(expected, Connect("--chipid", chipid));
            // The driver keeps the raw id it read, so "03FC" must come back as 0x03FC.
            Assert.Equal(Convert.ToInt32(chipid, 16), m_drv.chipid);
        }

        [Fact]
        public void StreamFillsQueueFollowsSlotChangeAndStops()
        {
            Connect();
            // The mode string is set before the mode selection that starts the driver thread.
            m_uart.current_mode = "Slot A 16-Bits";
            m_drv22.Driver_ModeSelection((ADUX1022DriverClass.AppOpModes)7, 0, 0);
            uint[] a, ab;
            try
            {
                // The stand-in's four channels see the same light with falling weights.
                a = NextSample(4);
                // All four values must be positive and strictly falling, channel 0 highest.
                Assert.True(a[0] > a[1] && a[1] > a[2] && a[2] > a[3] && a[3] > 0, string.Join(" ", a));

                // A slot change during play, as MainWindows.SlotMode_Selected makes it.
                m_uart.current_mode = "Slot AB 16-Bits";
                // The order follows the tool: mode string, slot command, then an eight-word sample
                // (four channels for each of two slots).
                m_uart.SlotModeSelect("t3");
                m_uart.samplesize = 8;
                // A fresh queue drops words queued under the old four-word layout, so they are not
                // read as part of an eight-word sample.
                m_drv22.DriverDataQueueA = new ConcurrentQueue<UInt32>();
                // The first eight-word sample is thrown away, since it may have been produced
                // across the slot change.
                NextSample(8);
                ab = NextSample(8);
            }
            finally
            {
                // Stopping in finally keeps a failed assertion from leaving the driver thread
                // streaming into the next test.
                m_drv22.StopDriverThread();
            }
            // Both slots use LED1 with the same gain and offsets, so slot B repeats slot A.
            Assert.Equal(ab.Take(4), ab.Skip(4));
            Assert.False(m_uart.Play_clicked);
            // With the stream stopped the queue must not grow: its count is taken, and after 300
            // ms it must be the same.
            int count = m_drv22.DriverDataQueueA.Count;
            Thread.Sleep(300);
            Assert.Equal(count, m_drv22.DriverDataQueueA.Count);
            Assert.Contains("> s0 < OK", m_board.Log());
        }

        [Fact]
        public void StreamGoesOnAfterAWriteAndAReadTheBoardDoesNotAnswer()
        {
            Connect("--mute", "w", "--mute", "'r 1d'");
            m_uart.current_mode = "Slot A 16-Bits";
            m_drv22.Driver_ModeSelection((ADUX1022DriverClass.AppOpModes)7, 0, 0);
            try
            {
                NextSample(4);
                m_rc.SetSetReadBack = false;   // a read-back would resume the stream itself
                // The write gets no PASS, and its result is ignored on purpose; the test only
                // cares that streaming goes on.
                m_rc.I2CSetRegisterValue(m_rc.AddresstoRegName(0x1C), 0x1234);   // no PASS
                // A new queue means the next sample can only come from data sent after the
                // unanswered write.
                m_drv22.DriverDataQueueA = new ConcurrentQueue<UInt32>();
                NextSample(4);
                // The read of 0x1D gets no :REGS reply, and the next sample proves the stream came
                // back after it.
                m_rc.I2CGetRegisterValue(m_rc.AddresstoRegName(0x1D));           // no :REGS
                m_drv22.DriverDataQueueA = new ConcurrentQueue<UInt32>();
                NextSample(4);
            }
            finally
            {
                // Read-back is restored in finally because RegisterClass is shared by every later
                // test.
                m_rc.SetSetReadBack = true;
                m_drv22.StopDriverThread();
            }
            Assert.Contains("> p0 < OK", m_board.Log());
        }

        [Fact]
        public void ClockCalibrationTrimsOscillators()
        {
            // The oscillator registers exist only in the ADUX1020 map, which this chip id selects.
            Assert.Equal(ADUX1020DriverClass.ASICREVISION.ADUX1020_REV0, Connect("--chipid", "03FC"));
            int osc32k = m_rc.I2CGetRegisterValue("OSC32K");
            int osc32m = m_rc.I2CGetRegisterValue("OSC32M_TRIM");
            // Calibration must report success and change both trims from their values before it.
            Assert.True(m_drv.ADUX1020_ClockCalibration());
            Assert.NotEqual(osc32k, m_rc.I2CGetRegisterValue("OSC32K"));
            Assert.NotEqual(osc32m, m_rc.I2CGetRegisterValue("OSC32M_TRIM"));
        }

        [Fact]
        public void AfeCalibrationMovesOffsetsToTarget()
        {
            Connect("--chipid", "03FC");
            m_uart.current_mode = "Slot A 16-Bits";
            string[] names = { "CH1_OFFSET_A", "CH2_OFFSET_A", "CH3_OFFSET_A", "CH4_OFFSET_A" };
            int[] before = names.Select(n => m_rc.I2CGetRegisterValue(n)).ToArray();
            // The calibration takes a status label; a fresh one is passed that is not on any form.
            ToolStripStatusLabel status = new ToolStripStatusLabel();

            Assert.True(m_drv.ADUX1020_AFE_Calibration(8192, status, ADUX1020DriverClass.AppOpModes.gestureApp, true));

            int[] after = names.Select(n => m_rc.I2CGetRegisterValue(n)).ToArray();
            // Each of the four slot-A channel offsets must differ from its value before
            // calibration.
            Assert.All(Enumerable.Range(0, 4), i => Assert.NotEqual(before[i], after[i]));
            Assert.True(m_drv.GetSD_X1 > 0 && m_drv.GetCurrDIThreshold > 0);
            // Calibration must leave the mode string as it found it.
            Assert.Equal("Slot A 16-Bits", m_uart.current_mode);
        }

        [Fact]
        public void ResetRestoresDefaultsAndKeepsPortOpen()
        {
            Connect();
            // A non-default value is written first, so the reset has something to undo.
            Assert.True(m_rc.I2CSetRegisterValue("LED1_DRV", 0x0005));
            Assert.True(m_drv22.ADUX1022_DoReset());
            // The reset must not close the serial port.
            Assert.True(m_uart.serialPort.IsOpen);
            Assert.Equal(0x2003, m_rc.I2CGetRegisterValue("LED1_DRV", false));
            Assert.Contains("> softrst < :Operation soft reset", m_board.Log());
        }

        [Fact]
        public void PowerFollowsLedCurrentRegister()
        {
            Connect();
            double total = 0, led0 = 0, asic0 = 0, led15 = 0, asic15 = 0;
            Assert.True(m_rc.I2CSetRegisterFieldValue("LED1_DRV", "ILED1_COARSE", 0));
            Assert.True(m_drv22.PowerMeasurement(ref total, 0, ref led0, ref asic0, "Graph View"));
            Assert.True(m_rc.I2CSetRegisterFieldValue("LED1_DRV", "ILED1_COARSE", 15));
            Assert.True(m_drv22.PowerMeasurement(ref total, 0, ref led15, ref asic15, "Graph View"));

            // Only the coarse code changes, and the expected ratio is (28 + 15.46 × 15) / 28 =
            // 259.9 / 28 ≈ 9.282, checked to nine decimal places.
            Assert.Equal((28 + 15.46 * 15) / 28, led15 / led0, 9);
            // The ASIC share must not depend on the LED current, and the total must be exactly LED
            // plus ASIC.
            Assert.Equal(asic0, asic15);
            Assert.Equal(led15 + asic15, total);
            // With a sampling frequency of zero, the measurement must report failure.
            Assert.True(m_rc.I2CSetRegisterValue("SAMPLING_FREQ", 0));
            Assert.False(m_drv22.PowerMeasurement(ref total, 0, ref led0, ref asic0, "Graph View"));
        }
    }
}
