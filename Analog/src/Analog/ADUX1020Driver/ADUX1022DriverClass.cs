using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using Analog.ASICBridge;
using Analog.Generic;
using Analog.NetworkTransferClass;

namespace Analog.ADUX1020Driver
{
    /// <summary>
    /// Driver of the ADPD103 family (chip id low byte 22). Driver_ModeSelection starts the driver
    /// thread, which starts the board's stream (UARTTransferClass PLAY) and moves every sample
    /// line read through the active bridge into DriverDataQueueA; the views take whole samples
    /// with ReadDriverDataQueueA. StopDriverThread ends both.
    /// </summary>
    public class ADUX1022DriverClass
    {
        private static readonly ADUX1022DriverClass m_instance = new ADUX1022DriverClass();
        /// <summary>Waits longer than the 5 s line timeout of UARTTransferClass.ReadEventData.</summary>
        private const int THREAD_STOP_TIMEOUT_MS = 6000;

        /// <summary>
        /// Application modes. The views also pass plain slot modes by value (6, 7), and the two
        /// drivers' enums share their numbers.
        /// </summary>
        public enum AppOpModes
        {
            SDK2_READY_PSM = 0,
            gestureApp,
            spo2App,
            algoSSProcApp
        }

        /// <summary>
        /// Sample words in arrival order. The main window replaces it on a slot change; the driver
        /// thread always fills the queue that is current when a sample arrives.
        /// </summary>
        public ConcurrentQueue<UInt32> DriverDataQueueA = new ConcurrentQueue<UInt32>();
        /// <summary>Output data rate (Hz) as the main window computes it from the sampling and decimation settings.</summary>
        public int SAMP_FREQUENCY;
        /// <summary>Slot selection of the Graph View ("Slot A", "Slot B", "Slot AB").</summary>
        public string current_mode = "Slot A";
        /// <summary>Index of the main window's slot mode combo box.</summary>
        public int slotmode_selectedindex;
        public int CalibrationTarget_B;
        public bool is_playclicked = false;
        public bool is_powerCalculation_Done = false;

        private Thread m_driverThread;
        private volatile bool m_stopDriverThread;
        /// <summary>The mode the stream runs in: the one of slot A, B or AB that is set.</summary>
        private byte m_opMode;

        public static ADUX1022DriverClass Instance
        {
            get { return m_instance; }
        }

        private ADUX1022DriverClass()
        {
        }

        /// <summary>
        /// Records the stream's mode and starts the driver thread with an empty queue. A thread that
        /// is already running keeps running with the new modes.
        /// </summary>
        public void Driver_ModeSelection(AppOpModes modeA, AppOpModes modeB, AppOpModes modeAB = AppOpModes.SDK2_READY_PSM)
        {
            m_opMode = (byte)((int)modeA | (int)modeB | (int)modeAB);
            if (m_driverThread != null && m_driverThread.IsAlive)
            {
                return;
            }
            DriverDataQueueA = new ConcurrentQueue<UInt32>();
            m_stopDriverThread = false;
            m_driverThread = new Thread(DriverThread);
            m_driverThread.IsBackground = true;
            m_driverThread.Name = "ADUX1022 driver";
            m_driverThread.Start();
        }

        /// <summary>
        /// Starts the stream, then reads sample lines until stopped. The first
        /// UARTTransferClass.samplesize words of each line form one sample. While register access
        /// holds the port (Disable_DriverDataRead) the read returns 0 at once and acknowledges.
        /// </summary>
        private void DriverThread()
        {
            UARTTransferClass uart = UARTTransferClass.Instance;
            try
            {
                uart.Disable_DriverDataRead = false;
                uart.SendCommand(UARTTransferClass.UARTCommands.PLAY, m_opMode);
                uart.Uart_ISREnabled = true;
                IASICBridgeInterface bridge = BridgeMEFHandler.Instance.ActiveBridge;
                while (!m_stopDriverThread && bridge != null)
                {
                    uint[] data;
                    if (bridge.I2CReadBufferReg(0, new byte[] { 0 }, uart.samplesize, out data) == 1 && data != null)
                    {
                        ConcurrentQueue<UInt32> queue = DriverDataQueueA;
                        int words = Math.Min(uart.samplesize, data.Length);
                        for (int i = 0; queue != null && i < words; i++)
                        {
                            queue.Enqueue(data[i]);
                        }
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
            }
            finally
            {
                // No reader is left to acknowledge a register access, so none may wait for one.
                uart.Uart_ISREnabled = false;
                uart.is_DriverThreadDisabled = true;
            }
        }

        /// <summary>
        /// Hands out one sample of samplesize words from the queue; false when no whole sample is
        /// there yet. The mode is the slot A mode of the caller: the UART stream carries every
        /// slot of the current slot mode in this one queue.
        /// </summary>
        public bool ReadDriverDataQueueA(AppOpModes mode, ref uint[] data, int samplesize)
        {
            ConcurrentQueue<UInt32> queue = DriverDataQueueA;
            if (queue == null || samplesize <= 0 || queue.Count < samplesize)
            {
                return false;
            }
            if (data == null || data.Length < samplesize)
            {
                data = new uint[samplesize];
            }
            for (int i = 0; i < samplesize; i++)
            {
                if (!queue.TryDequeue(out data[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stops the driver thread (aborting it when it does not end in time) and the board's
        /// stream.
        /// </summary>
        public void StopDriverThread()
        {
            m_stopDriverThread = true;
            Thread thread = m_driverThread;
            if (thread != null)
            {
                if (!thread.Join(THREAD_STOP_TIMEOUT_MS))
                {
                    thread.Abort();
                    thread.Join();
                }
                m_driverThread = null;
            }
            UARTTransferClass.Instance.SendCommand(UARTTransferClass.UARTCommands.STOP, 0);
        }

        /// <summary>
        /// LED and chip current (mA) of the current register settings, and their sum in total.
        /// The view name only labels an error.
        /// </summary>
        public bool PowerMeasurement(ref double total, AppOpModes mode, ref double ledCurrent, ref double asicCurrent, string view)
        {
            try
            {
                if (!DriverRegisters.PowerMeasurement(ref ledCurrent, ref asicCurrent))
                {
                    return false;
                }
                total = ledCurrent + asicCurrent;
                is_powerCalculation_Done = true;
                return true;
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, view + ": " + ex.Message, false);
                return false;
            }
        }

        public bool ADUX1022_DoReset()
        {
            return DriverRegisters.SoftReset();
        }

        public bool ADUX1022_DoIdle()
        {
            return DriverRegisters.Idle();
        }
    }
}
