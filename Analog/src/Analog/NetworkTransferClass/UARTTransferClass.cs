/*
 * Drives an attached target over one serial port using a text command protocol. Each operation
 * writes a short newline-terminated command, sleeps, then polls the port until a reply substring
 * such as "OK", "PASS" or ":REGS" appears or a retry limit is hit. The class is a process-wide
 * singleton, and its public flags are shared with a streaming reader that keeps calling
 * ReadEventData. Register reads and writes coordinate with that reader through
 * Disable_DriverDataRead and is_DriverThreadDisabled, and while Play_clicked is set they pause
 * streaming with "p" and resume it with "p0" around their own command. Starting playback through
 * SendCommand first applies current_mode via SetSlotMode, which sends a slot command, sets
 * samplesize and rewrites four registers through RegisterClass.
 */
using System;
using System.Linq;
using System.Threading;
using Analog.Generic;
using Analog.Register;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;

namespace Analog.NetworkTransferClass
{
    public class UARTTransferClass
    {
        private Mutex m_NetworkMutex = new Mutex();
        /// <summary>
        /// Created when the type loads; the private constructor leaves Instance as the only way to
        /// reach it.
        /// </summary>
        private readonly static UARTTransferClass m_instance = new UARTTransferClass();
        private readonly RegisterClass m_rc = RegisterClass.Instance;
        public bool is_UartFormClosed = false;
        /// <summary>
        /// When true, register reads and writes first wait for the streaming reader to park itself
        /// before they use the port.
        /// </summary>
        public bool Uart_ISREnabled = false;
        /// <summary>
        /// Set by PLAY and cleared by STOP and PAUSE. While true, register access sends "p" before
        /// its command and "p0" after it, so sample lines stop arriving during the exchange.
        /// </summary>
        public bool Play_clicked = false;
        /// <summary>
        /// The one port used by every method. Nothing in this class opens it, and several methods
        /// write to it without checking IsOpen.
        /// </summary>
        public SerialPort serialPort = new SerialPort();
        /// <summary>
        /// True only until the first ReadRegister call. That call uses a blocking ReadLine loop
        /// without the streaming handshake, and every later call takes the other path.
        /// </summary>
        private bool readregister_initial = true;
        public bool readdata_initial = true;
        private string InputData = string.Empty;

        /// <summary>
        /// Wait after the first register-read command and after "s0" in DestroyClients.
        /// </summary>
        private int milliseconds = 150;
        private int Default_BufferSize = 64;

        /// <summary>
        /// Handshake flag with the streaming reader. A caller sets it false together with
        /// Disable_DriverDataRead, then spins until ReadEventData, seeing the disable flag, sets it
        /// back to true. STOP and Stop_CHcalib also set it true directly.
        /// </summary>
        public bool is_DriverThreadDisabled = true;

        /// <summary>
        /// Must match one of the strings in SetSlotMode exactly. An unknown string sends no slot
        /// command and leaves samplesize as it was, though the registers are still refreshed.
        /// </summary>
        public string current_mode = "Slot A 16-Bits";
        public int RdWrDelayTime = 2;
        public bool is_applyclicked = false;
        /// <summary>
        /// While true, ReadEventData reads nothing and returns false. It is set during register
        /// access and PAUSE, and cleared after register access and on RESUME.
        /// </summary>
        public bool Disable_DriverDataRead = false;
        /// <summary>
        /// Number set by SetSlotMode for the chosen mode, from 1 to 8.
        /// </summary>
        public int samplesize;

        public ConnectionType m_ConnectType = ConnectionType.AUTO_CONNECT;
        private int value;
        /// <summary>
        /// value only ever holds a ushort (0 to 65535), so every comparison against this 65536 in
        /// refresh_Opmode passes.
        /// </summary>
        private int MAX_VAL = 65536;
        public enum ConnectionType
        {
            AUTO_CONNECT = 0,
            SELECT_PORT,
            NONE
        }

        public static UARTTransferClass Instance
        {
            get
            {
                return m_instance;
            }
        }

        private UARTTransferClass()
        {
        }

        private static string[] RcvInputdata = new string[20];

        internal delegate void SerialDataReceivedEventHandlerDelegate(object sender, SerialDataReceivedEventArgs e);

        /// <summary>
        /// Shared buffer handed out by ReadEventData. Callers get the same array each time, so the
        /// next read overwrites values they still hold.
        /// </summary>
        private uint[] out_data = new uint[8];
        /// <summary>
        /// Empty handler: DataReceived events do nothing, and all input is read by polling in the
        /// methods below.
        /// </summary>
        private void port_DataReceived_1(object sender, SerialDataReceivedEventArgs e)
        {
        }


        /// <summary>
        /// Sends "softrst" and waits for the reset acknowledgement line or gives up. It then closes
        /// the port whether or not the reply came, so the port must be opened again before further
        /// use.
        /// </summary>
        public void DoSoftReset()
        {
            string resetInputLineData = "";
            int readTimeoutCount = 0;
            if (serialPort.IsOpen)
            {
                serialPort.Write("softrst\n");
                Thread.Sleep(200);
                do
                {
                    // Polls at most 501 times, about 2 ms apart.
                    readTimeoutCount++;
                    // Each poll replaces the previous text instead of appending to it, so the
                    // marker is found only if one read holds all of it.
                    resetInputLineData = serialPort.ReadExisting();
                    if(readTimeoutCount > 500)
                    {
                        Console.WriteLine("SoftReset command readtimeout");
                        break;
                    }
                    Thread.Sleep(2);
                }
                while (!resetInputLineData.Contains(":Operation soft reset"));
            }          
            if (serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }
        /// <summary>
        /// Sends t1, t2 or t3 for "Slot A", "Slot B" or "Slot AB" and waits for "OK"; any other
        /// string does nothing. If the port is closed before the write or during polling, it
        /// returns without printing a status.
        /// </summary>
        public void SlotSelect(string slot)
        {
            
            if (slot == "Slot A")
            {
                string inputLineData = "";
                int readTimeoutCount = 0;
                if (serialPort.IsOpen)
                {
                    serialPort.Write("t1\n");
                }
                else
                    return;
                Thread.Sleep(200);
                do
                {
                    readTimeoutCount++;
                    if (serialPort.IsOpen)
                    {
                        inputLineData = serialPort.ReadExisting();
                    }
                    else
                        return;
                    // After 501 polls the loop breaks, and the status line below still prints
                    // whatever the last read returned.
                    if (readTimeoutCount > 500)
                {
                    Console.WriteLine(" SA command readtimeout");
                    break;
                }
                    Thread.Sleep(2);
                }
                while (!inputLineData.Contains("OK"));
                Console.WriteLine("command status" + inputLineData);
            }
            else if (slot=="Slot B")
            {
                string inputLineData = "";
                int readTimeoutCount = 0;
                if (serialPort.IsOpen)
                {
                    serialPort.Write("t2\n");
                }
                else
                    return;
                Thread.Sleep(200);
                do
                {
                    readTimeoutCount++;
                    if (serialPort.IsOpen)
                    {
                        inputLineData = serialPort.ReadExisting();
                    }
                    else
                        return;

                    if (readTimeoutCount > 500)
                {
                    Console.WriteLine("SB command readtimeout");
                    break;
                }
                    Thread.Sleep(2);
                }
                while (!inputLineData.Contains("OK"));
                Console.WriteLine("command status" + inputLineData);
            }
            else if (slot == "Slot AB")
            {
                string inputLineData = "";
                int readTimeoutCount = 0;
                if (serialPort.IsOpen)
                {
                    serialPort.Write("t3\n");
                }
                else
                    return;
                Thread.Sleep(200);
                do
                {
                    readTimeoutCount++;
                    if (serialPort.IsOpen)
                    {
                        inputLineData = serialPort.ReadExisting();
                    }
                    else
                        return;

                    if (readTimeoutCount > 500)
                {
                    Console.WriteLine("SAB command readtimeout");
                    break;
                }
                    Thread.Sleep(2);
                }
                while (!inputLineData.Contains("OK"));
                Console.WriteLine("command status" + inputLineData);
            }
        }
        /// <summary>
        /// Reads one 16-bit register. Only regaddr[0] is used, sent in hex, for example 0x0A
        /// becomes "r a". The width argument is ignored. Returns false on timeout, and then
        /// regdata[0] and regdata[1] are zeroed.
        /// </summary>
        public bool ReadRegister(byte[] regaddr, int width, ref byte[] regdata)
        {
            bool result = false;
            int readReg_TimeoutCount = 0;
            int reg_counter = 0;
            string inputLineData = "";

            // The address has no zero padding: 0x05 gives "r 5\n".
            string readRegister_cmd = "r " + Convert.ToString(regaddr[reg_counter], 16) + "\n";
            // Only the very first call comes here. ReadLine blocks for up to the port's
            // ReadTimeout per line, and a timeout exception is not caught in this method.
            if (readregister_initial)
            {
                readregister_initial = false;
                serialPort.Write(readRegister_cmd);
                Thread.Sleep(milliseconds);
                do
                {
                    inputLineData = serialPort.ReadLine();
                    readReg_TimeoutCount++;
                    // Gives up after 101 lines without ":REGS".
                    if (readReg_TimeoutCount > 100)
                    {
                        regdata[0] = 0x00;
                        regdata[1] = 0x00;
                        return false;
                    }
                }
                while (!inputLineData.Contains(":REGS"));
            }
            else
            {
                // Asks the streaming reader to stop, then spins until it acknowledges. The wait
                // depends on another thread still calling ReadEventData (or on STOP), because only
                // those set is_DriverThreadDisabled back to true.
                if (Uart_ISREnabled )
                {                                                            
                        is_DriverThreadDisabled = false;
                        Disable_DriverDataRead = true;

                        while (!is_DriverThreadDisabled)
                        {
                            Thread.Sleep(1);
                        }                                           
                }

                // While playing, "p" pauses streaming so sample lines do not mix with the register
                // reply.
                if (Play_clicked)
                {
                    serialPort.Write("p\n");
                    Thread.Sleep(20);
                }

                // Drains and discards anything already buffered, so only text that arrives after
                // the read command is searched.
                inputLineData = serialPort.ReadExisting();
                inputLineData = "";

                serialPort.Write(readRegister_cmd);
                Thread.Sleep(20);
                // Each ReadExisting adds to the text, so a reply split across reads is seen
                // whole; the wait ends once the ":REGS" line has its end.
                do
                {
                        inputLineData += serialPort.ReadExisting();
                        readReg_TimeoutCount++;
                        // Gives up after 201 polls. Before returning false it lets the reader run
                        // again and sends "p0" if playing, so streaming resumes.
                        if (readReg_TimeoutCount > 200)
                        {
                            regdata[0] = 0x00;
                            regdata[1] = 0x00;
                            Disable_DriverDataRead = false;
                            Console.WriteLine("Reg Read Timeout");
                            if (Play_clicked)
                            {
                                serialPort.Write("p0\n");
                            }
                            return false;
                        }
                    Thread.Sleep(2);
                }
                while (!inputLineData.Contains(":REGS") || inputLineData.IndexOf('\n', inputLineData.IndexOf(":REGS")) < 0);
                Disable_DriverDataRead = false;
            }
            // Resumes streaming after either branch, including the first-call branch.
            if (Play_clicked)
            {
                serialPort.Write("p0\n");
                Thread.Sleep(20);
            }
            // Each line containing "REGS" is split on spaces, and its third field must have at
            // least five characters because of Substring(2, 3). Example: the field "1234\r" gives
            // regdata[0] = 0x12 and regdata[1] = 0x34. If several lines match, the last one wins.
            // Parse errors are not caught here.
            string[] sub_readLines = inputLineData.Split('\n');
            if (sub_readLines.Length > 0)
            {
                for (uint k = 0; k < sub_readLines.Length; k++)
                {
                    if (sub_readLines[k].Contains("REGS"))
                    {
                        string[] RegData = sub_readLines[k].Split(' ');
                        regdata[0] = Convert.ToByte(RegData[2].Substring(0, 2), 16);

                        string dt2 = RegData[2].Substring(2,3);
                        regdata[1] = Convert.ToByte(dt2.Substring(0, 2), 16);
                    }
                }
            }
            result = true;
            return result;

        }
        public void load_register()
        {
            // The handler is hooked once, however often this is called.
            serialPort.DataReceived -= new SerialDataReceivedEventHandler(port_DataReceived_1);
            serialPort.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived_1);            
            // If the port is open, sends "s0", waits one second and throws away everything
            // buffered, so the next command starts with empty input.
            if (serialPort.IsOpen)
            {
                serialPort.Write("s0\n");
                Thread.Sleep(1000);
                serialPort.ReadExisting();
            }
        }

        /// <summary>
        /// Writes one 16-bit value to the register at regaddr[0]; width is ignored. It uses the
        /// same reader handshake and "p"/"p0" wrapping as ReadRegister and succeeds once "PASS"
        /// appears. Exceptions are logged and give false.
        /// </summary>
        public bool WriteRegister(byte[] regaddr, int width, byte[] regdata)
        {
            bool result = false;
            int readTimeoutCount = 0;
            string address = Convert.ToString(regaddr[0]);
            try
            {
                string inputLineData;

                string reg_data_lsb = Convert.ToString(regdata[0], 16);
                string reg_data_msb = Convert.ToString(regdata[1], 16);

                if (reg_data_lsb.Length == 1)
                {
                    reg_data_lsb = "0" + reg_data_lsb;
                }
                if (reg_data_msb.Length == 1)
                {
                    reg_data_msb = "0" + reg_data_msb;
                }

                string reg_addr_lsb = Convert.ToString(regaddr[0], 16);

                // Both data bytes are padded to two hex digits, low byte first, but the address is
                // not padded. Example: regaddr[0] = 0x0A with regdata {0x05, 0x12} sends "w a
                // 0512\n".
                string writeRegister_cmd = "w " + reg_addr_lsb + " " + reg_data_lsb + reg_data_msb + "\n";
                
                if (Uart_ISREnabled )
                {                   
                        is_DriverThreadDisabled = false;
                        Disable_DriverDataRead = true;
                        while (!is_DriverThreadDisabled)
                        {
                            Thread.Sleep(1);
                        }                                                
                }
                if (Play_clicked)
                {
                    serialPort.Write("p\n");
                    Thread.Sleep(20);
                    // Drains what streaming left in the buffer after the pause so it cannot be
                    // mistaken for the reply.
                    inputLineData = serialPort.ReadExisting();
                    inputLineData ="";
                }
                
                serialPort.Write(writeRegister_cmd);
                Thread.Sleep(20);
                // The wait is bounded by 20 tries of about 2 ms plus read time. On timeout it
                // gives the port back to the reader, resumes streaming and returns false.
                inputLineData = "";
                do
                {
                    Thread.Sleep(2);
                    readTimeoutCount++;
                    if (readTimeoutCount > 20)
                    {
                        Disable_DriverDataRead = false;
                        if (Play_clicked)
                        {
                            serialPort.Write("p0\n");
                        }
                        return false;
                    }
                    inputLineData += serialPort.ReadExisting();
                }
                while (!inputLineData.Contains("PASS"));
                Disable_DriverDataRead = false;
                result = true;
                if (Play_clicked)
                {
                    serialPort.Write("p0\n");
                    Thread.Sleep(20);
                }
                return result;
            }
            catch (Exception Ex)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "UART Clients Write Register failed !!!" + Ex + "\n Error Code :" + Ex, false);
            }
            return result;
        }

        /// <summary>
        /// Starts streaming with "s1" without setting Play_clicked or reading any reply, and
        /// returns true after one second.
        /// </summary>
        public bool Play_CHcalib()
        {
            serialPort.Write("s1\n");
            Thread.Sleep(1000);
            return true;
        }

        /// <summary>
        /// Resends "s0" about every 200 ms until one read contains "OK", giving up after 502 tries
        /// (about 100 s), and then marks the reader as parked. Returns true even on timeout or a
        /// closed port.
        /// </summary>
        public bool Stop_CHcalib()
        {
            int readTimeoutCount = 0;
            string inputLineData = "";
            int repeat = 0;
            if (serialPort.IsOpen)
            {
                do
                {
                    serialPort.Write("s0\n");
                    Thread.Sleep(100);
                    inputLineData = serialPort.ReadExisting();
                    Thread.Sleep(100);
                    if (repeat > 500)
                        break;
                    repeat++;
                }
                while (!inputLineData.Contains("OK"));
                is_DriverThreadDisabled = true;
            }
            return true;
        }
        /// <summary>
        /// Dispatches streaming control commands. The opmode argument is unused. Any exception is
        /// swallowed, and the command then returns false.
        /// </summary>
        public bool SendCommand(UARTCommands command,byte  opmode)
        {
            bool result = false;
            try
            {
                result = true;
                string inputLineData;
                int readTimeoutCount;
                switch (command)
                {
                    // Applies current_mode first (slot command, samplesize, register refresh),
                    // then sets Play_clicked and sends "s1". A timeout waiting for "OK" only
                    // breaks the loop, so the result is still true.
                    case UARTCommands.PLAY:
                            SetSlotMode();
                            Play_clicked = true;
                            inputLineData = "";
                            readTimeoutCount = 0;
                            serialPort.Write("s1\n");
                            Thread.Sleep(300);
                        do
                        {
                            readTimeoutCount++;
                            inputLineData = serialPort.ReadExisting();
                            if (readTimeoutCount > 500)
                            {
                                Console.WriteLine("s1 command readtimeout");
                                break;
                            }
                            Thread.Sleep(2);
                        }
                        while (!inputLineData.Contains("OK"));
                        break;

                    // Resends "s0" each round of about 200 ms until "OK", for at most 502 rounds,
                    // then marks the reader as parked. A closed port skips the exchange, but the
                    // result is still true.
                    case UARTCommands.STOP:
                        Play_clicked = false;
                        readTimeoutCount = 0;
                        inputLineData = "";
                       

                        if (serialPort.IsOpen)
                        {

                            do
                            {
                                serialPort.Write("s0\n");
                                Thread.Sleep(100);
                                inputLineData = serialPort.ReadExisting();
                                Thread.Sleep(100);
                                if (readTimeoutCount > 500)
                                    break;
                                readTimeoutCount++;
                                
                            } while (!inputLineData.Contains("OK"));
                            is_DriverThreadDisabled = true;
                        }
                        break;
                    // Sets the disable flags before sending "p", so ReadEventData stops reading
                    // while the pause is confirmed, and repeats "p" about every 1.1 s until "OK".
                    // Play_clicked is cleared, so later register access does not send its own
                    // "p"/"p0" while paused.
                    case UARTCommands.PAUSE:
                        Play_clicked = false;
                        readTimeoutCount = 0;
                        inputLineData = "";
                        is_DriverThreadDisabled = false;
                        Disable_DriverDataRead = true;
                        if (serialPort.IsOpen)
                        {
                            do
                            {
                                serialPort.Write("p\n");
                                Thread.Sleep(1000);
                                inputLineData = serialPort.ReadExisting();
                                Thread.Sleep(100);
                                if (readTimeoutCount > 500)
                                   break;
                                Console.WriteLine("p status" + inputLineData);
                                readTimeoutCount++;
                            } while (!inputLineData.Contains("OK"));
                        }
                        break;
                    // Sends "p0", waits for "OK", then lets the reader run again by clearing both
                    // flags. Play_clicked is not restored here.
                    case UARTCommands.RESUME:
                        inputLineData = "";
                        readTimeoutCount = 0;
                        serialPort.Write("p0\n");
                        Thread.Sleep(300);
                        do
                        {
                            readTimeoutCount++;
                            inputLineData = serialPort.ReadExisting();
                            if (readTimeoutCount > 500)
                            {
                                Console.WriteLine("p0 command readtimeout");
                                break;
                            }
                            Thread.Sleep(2);
                        }
                        while (!inputLineData.Contains("OK"));
                        Disable_DriverDataRead = false;
                        is_DriverThreadDisabled = false;
                        break;
                    case UARTCommands.DETECTEDGESTURE:
                        result = true;
                        break;
                    // READ, WRITE and any other value land here. The message is logged, and result
                    // stays true.
                    default:
                        ExceptionPrint.PrintError(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "SendCommand() - Should never enter here \n", false);
                        break;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Always the fixed 64, whatever the current mode.
        /// </summary>
        public int ReadEventDataSize()
        {
            return Default_BufferSize;
        }


        /// <summary>
        /// Reads one sample line for the streaming reader; width is ignored. Unless disabled, it
        /// blocks on ReadLine (5 s per line) until a line containing "#A" arrives. It then parses
        /// every space-separated field after the first, except the last, as hex into out_data. When
        /// disabled, it reads nothing, sets is_DriverThreadDisabled to answer the handshake, and
        /// returns false.
        /// </summary>
        public bool ReadEventData(int width, out uint[] Data)
        {
            serialPort.ReadTimeout =  5000;
            if (!Disable_DriverDataRead)
            {
                try
                {
                    do
                    {
                        InputData = serialPort.ReadLine();
                    }
                    while (!InputData.Contains("#A"));
                  

                    // Example: "#A 10 20 30 ff" has five fields, so k runs 0 to 2 and out_data
                    // starts {0x10, 0x20, 0x30}. "ff" is skipped, and slots past the parsed count
                    // keep values from earlier lines.
                    string[] subStrings = InputData.Split(' ');

                    if (InputData.Length > 0)
                    {                        
                        for (int k = 0; k < subStrings.Length - 2; k++)
                        {
                            out_data[k] = Convert.ToUInt32(subStrings[k + 1], 16);
                        }
                    }
                    Data = out_data;
                    return true;
                }
                catch (Exception ex)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "UART Clients ReadEventData failed !!!" + ex + "\n Error Code :" + ex, false);
                    Console.WriteLine("Read event data failed");
                }
            }
            else
            {
                // This acknowledgement is what the spin loops in ReadRegister and WriteRegister
                // wait for.
                is_DriverThreadDisabled = true;
            }
            Data = out_data;
            return false;
        }

        /// <summary>
        /// Reports only whether the port is open; nothing is sent or read.
        /// </summary>
        public bool UART_IsAlive_Thread()
        {
            if (serialPort.IsOpen)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Stops streaming with "s0", then resends the quit command about every 300 ms until the
        /// reply carries the expected banner, and closes the port. Returns true only after closing.
        /// A closed port, 501 tries without the banner, or an exception gives false, and after a
        /// timeout the port stays open.
        /// </summary>
        public bool DestroyClients()
        {
            string inputLineData = "";
            int readTimeoutCount = 0;

            try 
            {                
                
                if (serialPort.IsOpen)
                {
                    serialPort.Write("s0\n");
                    Thread.Sleep(milliseconds);                    
                    do
                    {
                        readTimeoutCount++;
                        serialPort.Write(":@quit\r\n");
                        Thread.Sleep(300);
                        inputLineData = serialPort.ReadExisting();
                        if (readTimeoutCount > 500)
                        {
                            Console.WriteLine("Quit command readtimeout");
                            return false;
                        }
                        Console.WriteLine("Com_Status = "+ inputLineData);
                    } while (!inputLineData.Contains(":@ADPD103_M360"));
                    serialPort.Close();
                  
                    return true;
                }
            }
            catch (Exception Ex)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "UART Destroy Clients failed !!!" + Ex + "\n Error Code :" + Ex, false);                
            }
            
             
            return false;
        }

        /// <summary>
        /// Sends "c1" only if the port is open, waits one second, then polls for "CALC PASS" and
        /// returns false after 501 polls. With a closed port it shows a blocking message box and
        /// returns false.
        /// </summary>
        public bool ClockCalibration()
        {
             string inputLineData = "";
            int readTimeoutCount = 0;
            if(UART_IsAlive_Thread())
            {
            serialPort.Write("c1\n");
            Thread.Sleep(1000);
            do
            {
                readTimeoutCount++;
                inputLineData = serialPort.ReadExisting();
                if (readTimeoutCount > 500)
                {
                    Console.WriteLine("C1 command readtimeout");
                    return false;
                }
                Thread.Sleep(2);
            }
            while (!inputLineData.Contains("CALC PASS"));
            Console.WriteLine("command status" + inputLineData);
            return true;
            }
            else
            {
                MessageBox.Show("Target is not connected");
                return false; 
            }
        }
        public bool ChannelCalibration(string TargetValue)
        {
            string inputLineData = "";
            int readTimeoutCount = 0;
            
            // TargetValue is parsed as a decimal integer and sent in lower-case hex, so "1000"
            // sends "c2 3e8". A non-numeric string throws here before anything is written, and the
            // port's open state is not checked.
            string adc = Convert.ToString(Convert.ToInt32(TargetValue), 16);
            serialPort.Write("c2 " +adc+ "\n");
            Thread.Sleep(1000); 
            do
            {
                readTimeoutCount++;
                inputLineData = serialPort.ReadExisting();
                if (readTimeoutCount > 500)
                {
                    Console.WriteLine("C2 command readtimeout");
                    return false;
                }
                Thread.Sleep(2);
            }
            while (!inputLineData.Contains("CALC PASS"));
            Console.WriteLine("command status" + inputLineData);
            return true;
        }
        /// <summary>
        /// Requests firmware info "i0". The reply is split on CR, and lines 1 to 3 are read as
        /// "&lt;label&gt; &lt;value&gt;" for platform, device and version, in that order. Without
        /// those lines (no reply in time) the three are left as they were.
        /// </summary>
        public void M3_FirmwareStatus(ref string Device, ref string Platform, ref string FirmwareVersion)
        {
            string inputLineData = "";
            int readTimeoutCount = 0;
            if (UART_IsAlive_Thread())
            {
                serialPort.Write("i0\n");
                Thread.Sleep(200);
                do
                {
                    readTimeoutCount++;
                    inputLineData = serialPort.ReadExisting();
                    if (readTimeoutCount > 500)
                    {
                        Console.WriteLine("i0 command readtimeout");
                        break;
                    }
                    Thread.Sleep(2);
                }
                while (!inputLineData.Contains("OK"));
                Console.WriteLine("command status" + inputLineData);
                //Split
                string[] replyLines = inputLineData.Split('\r');
                if (replyLines.Length < 4)
                {
                    return;
                }
                // Each of these lines needs at least one space, and the word after the first space
                // is taken. The labels are not checked, so only line order decides which ref value
                // is filled.
                string[] platform = replyLines[1].Split(' ');
                Platform = platform[1];
                string[] device = replyLines[2].Split(' ');
                Device = device[1];
                string[] version = replyLines[3].Split(' ');
                FirmwareVersion = version[1];

            }
            else
            {
                MessageBox.Show("Target is not connected");
            }

        }
        /// <summary>
        /// Sends "c3", waits 1.5 s, then polls and returns a status string. Either failure text is
        /// returned as soon as one read contains it, and 501 polls without a result give "Command
        /// Timeout".
        /// </summary>
        public string LedCalibration()
        {
            string inputLineData = "";
            int readTimeoutCount = 0;
            
            string status="";
            serialPort.Write("c3\n");
            Thread.Sleep(1500);
            do
            {
                readTimeoutCount++;
                inputLineData = serialPort.ReadExisting();
                if (readTimeoutCount > 500)
                {
                    Console.WriteLine("c3 command readtimeout");
                    status = "Command Timeout";
                    return status;
                    
                }
                Thread.Sleep(2);
                // The failure checks run before the loop condition, so a read holding both a
                // failure text and "PASS" reports the failure.
                if (inputLineData.Contains("RED LED Calibration failed"))
                {
                    status = "RED LED Calibration failed";
                    return status;
                }
                if (inputLineData.Contains("Led configuration error"))
                {
                    status = "Led configuration error";
                    return status;
                }
                
            }
            while (!inputLineData.Contains("PASS"));
            status = "Led Calibration SuccessFul";
            Console.WriteLine("command status" + inputLineData);
            return status;
        }
        /// <summary>
        /// Sends cmd plus a newline and waits for "OK" for up to 501 polls; a timeout is only
        /// logged. Exceptions from reading are caught, but one from the first Write is not, since
        /// that call sits outside the try.
        /// </summary>
        public void SlotModeSelect(string cmd)
        {
            string inputLineData = "";
            int readTimeoutCount = 0;
            serialPort.Write(cmd + "\n");
             Thread.Sleep(200);
            try
            {
                do
                {
                    readTimeoutCount++;
                    inputLineData = serialPort.ReadExisting();
                    if (readTimeoutCount > 500)
                    {
                        Console.WriteLine("cmd = " + cmd + " command readtimeout");
                        break;
                    }
                    Thread.Sleep(2);
                }
                while (!inputLineData.Contains("OK"));
            }
            catch (Exception)
            {
                Console.Write("Slot change error");
            }
        }
        /// <summary>
        /// Maps current_mode to a slot command and samplesize, then calls refresh_Opmode in every
        /// case. The 32-bit command is the 16-bit one plus 4 in its number (t1 to t5, t43 to t47),
        /// and both widths share one samplesize. "Slot AB" modes use twice the single-slot size,
        /// for example 4 becomes 8.
        /// </summary>
        public void SetSlotMode()
        {
            
            if (current_mode == "Slot A 16-Bits")
            {
                SlotModeSelect("t1");
                samplesize = 4;
            }
            else if (current_mode == "Slot B 16-Bits")
            {
                SlotModeSelect("t2");
                samplesize = 4;

            }
            else if (current_mode == "Slot AB 16-Bits")
            {
                SlotModeSelect("t3");
                samplesize = 8;
            }
            else if (current_mode == "Slot A 32-Bits")
            {
                SlotModeSelect("t5");
                samplesize = 4;
            }
            else if (current_mode == "Slot B 32-Bits")
            {
                SlotModeSelect("t6");
                samplesize = 4;

            }
            else if (current_mode == "Slot AB 32-Bits")
            {
                SlotModeSelect("t7");
                samplesize = 8;
            }

            else if (current_mode == "Slot A Sum 16-Bits")
            {
                SlotModeSelect("t11");
                samplesize = 1;
            }
            else if (current_mode == "Slot B Sum 16-Bits")
            {
                SlotModeSelect("t12");
                samplesize = 1;

            }
            else if (current_mode == "Slot AB Sum 16-Bits")
            {
                SlotModeSelect("t13");
                samplesize = 2;
            }
            else if (current_mode == "Slot A Sum 32-Bits")
            {
                SlotModeSelect("t15");
                samplesize = 1;
            }
            else if (current_mode == "Slot B Sum 32-Bits")
            {
                SlotModeSelect("t16");
                samplesize = 1;

            }
            else if (current_mode == "Slot AB Sum 32-Bits")
            {
                SlotModeSelect("t17");
                samplesize = 2;
            }

            else if (current_mode == "Slot A Dig-Int_1 16-Bits")
            {
                SlotModeSelect("t41");
                samplesize = 1;
            }
            else if (current_mode == "Slot B Dig-Int_1 16-Bits")
            {
                SlotModeSelect("t42");
                samplesize = 1;

            }
            else if (current_mode == "Slot AB Dig-Int_1 16-Bits")
            {
                SlotModeSelect("t43");
                samplesize = 2;
            }
            else if (current_mode == "Slot A Dig-Int_1 32-Bits")
            {
                SlotModeSelect("t45");
                samplesize = 1;
            }
            else if (current_mode == "Slot B Dig-Int_1 32-Bits")
            {
                SlotModeSelect("t46");
                samplesize = 1;

            }
            else if (current_mode == "Slot AB Dig-Int_1 32-Bits")
            {
                SlotModeSelect("t47");
                samplesize = 2;
            }

            else if (current_mode == "Slot A Dig-Int_2 16-Bits")
            {
                SlotModeSelect("t81");
                samplesize = 2;
            }
            else if (current_mode == "Slot B Dig-Int_2 16-Bits")
            {
                SlotModeSelect("t82");
                samplesize = 2;

            }
            else if (current_mode == "Slot AB Dig-Int_2 16-Bits")
            {
                SlotModeSelect("t83");
                samplesize = 4;
            }
            else if (current_mode == "Slot A Dig-Int_2 32-Bits")
            {
                SlotModeSelect("t85");
                samplesize = 2;
            }
            else if (current_mode == "Slot B Dig-Int_2 32-Bits")
            {
                SlotModeSelect("t86");
                samplesize = 2;

            }
            else if (current_mode == "Slot AB Dig-Int_2 32-Bits")
            {
                SlotModeSelect("t87");
                samplesize = 4;
            }                

            refresh_Opmode();
        }
        /// <summary>
        /// Reads four named registers through RegisterClass, one after another, and writes each
        /// value back unchanged. The ushort cast keeps every value below MAX_VAL, so all four
        /// writes happen.
        /// </summary>
        public void refresh_Opmode()
        {
            value = (ushort)m_rc.I2CGetRegisterValue("OP_MODE_CFG", false);
            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("OP_MODE_CFG", value);
            }
            value = (ushort)m_rc.I2CGetRegisterValue("CALIBRATE", false);
            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("CALIBRATE", value);
            }

            value = (ushort)m_rc.I2CGetRegisterValue("AFE_TRIM_A", false);
            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_TRIM_A", value);
            }

            value = (ushort)m_rc.I2CGetRegisterValue("AFE_TRIM_B", false);
            if (value < MAX_VAL)
            {
                m_rc.I2CSetRegisterValue("AFE_TRIM_B", value);
            }
        }

        /// <summary>
        /// Values are fixed explicitly, and no member has 3 or 4. Only PLAY, STOP, PAUSE, RESUME
        /// and DETECTEDGESTURE have their own cases in SendCommand.
        /// </summary>
        public enum UARTCommands
        {
            READ = 1,
            WRITE,
            PAUSE = 5,
            RESUME = 6,
            PLAY = 7,
            STOP = 8,
            DETECTEDGESTURE = 9,
        }
    }
}
