/*
 * Streams sample data to a remote tool over UDP and serves a command protocol on a UDP port. The
 * raw, gesture and proximity streams each own a UdpClient, connected on Enable to the address and
 * port from OptionsWindowClass.Instance, and each Send method enables its stream on first use.
 * Start binds the command port, and ProcessData keeps a BeginReceive loop going. It decodes each
 * datagram, acts through delegates the UI assigns, and replies to the sender at the response port.
 * Connect and clock calibration reply from a separate thread that waits on shared flags the UI
 * code must update.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using Analog.Register;
using Analog.Generic;
using System.Threading;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Analog.NetworkDataTransfer
{
    /// <summary>
    /// Used through Instance only. Its fields are shared by the stream senders, the receive
    /// callback and the status threads that callback starts.
    /// </summary>
    public class UDPTransferClass
    {
        /// <summary>
        /// The low byte goes into the gesture header. SendProximityData compares
        /// sequence_number_previous with it to decide whether a proximity value is sent. Every
        /// Enable and Stop of the gesture and proximity streams zeroes both.
        /// </summary>
        ushort sequence_number;
        ushort sequence_number_previous;

        //Raw Data Stream to Host PC Viewer
        public bool UDPClientEnabled;
        /// <summary>
        /// Reusable datagram buffer, sized in EnableRawDataTransfer as the header plus
        /// UDP_PACKETS_MAX_CNT samples; an 8-byte sample gives 1*8+5 = 13 bytes.
        /// </summary>
        private byte[] UDPPackets;
        /// <summary>
        /// Number of samples already placed in UDPPackets; the header is written only when it is 0.
        /// </summary>
        private int PacketNumber;
        private UdpClient udpclient;
        /// <summary>
        /// Per-datagram counter written into header byte 2; as a byte it wraps from 255 to 0.
        /// </summary>
        private byte UDPSequenceNumber;
        /// <summary>
        /// Next write position in UDPPackets, reset to 0 each time a header is written.
        /// </summary>
        private int UDPPacketsBuffIndex;

        private bool GestureClientEnabled;
        private UdpClient udpgestureclient;

        /// <summary>
        /// Counts proximity sends since sequence_number last changed; see SendProximityData.
        /// </summary>
        private int send_count;
        private bool ProximityClientEnabled;
        private UdpClient udpproximityclient;

        /// <summary>
        /// One sample per datagram, so every SendPacketThroughUDP call sends. The header is a start
        /// marker, a length byte, a sequence byte and the millisecond field of the current time,
        /// low byte then high byte. EnableRawDataTransfer replaces UDP_SAMPLE_DATA_SIZE with the
        /// size of the first sample.
        /// </summary>
        int UDP_PACKETS_MAX_CNT = 1;
        int UDP_SAMPLE_DATA_SIZE = 8;
        int UDP_PACKET_HEADER_SIZE = 5;

        TCPTransferClass tcpTransClassInst = TCPTransferClass.Instance;

        //Set Host Data Ports
        OptionsWindowClass m_option = OptionsWindowClass.Instance;
        /// <summary>
        /// Port copies, refreshed from the options singleton each time the matching stream or
        /// listener is enabled. A port changed in the options therefore takes effect only at the
        /// next Enable or Start.
        /// </summary>
        int m_rawdataPort = 50007;

        int m_gesturedataPort = 50009;   // from host to DUT
        /// <summary>
        /// One 64-byte report buffer shared by SendGestureData and SendProximityData. Gesture text
        /// longer than 60 bytes runs past its end, and that send returns false.
        /// </summary>
        byte[] data_report = new byte[64];

        int m_proxdataPort = 50009;

        RegisterClass m_rc = RegisterClass.Instance;

        public string current_mode = "Slot A";

        public StatsClass p_sc = new StatsClass();
        public StatsClass p_sc_AB = new StatsClass();
        //PC to NTF Command Response Port
        int m_portCommand = 50001;
        /// <summary>
        /// Replies go to the sender's address at this port, while the listener is bound locally to
        /// m_portCommand.
        /// </summary>
        int m_portResponse = 50002;

        /// <summary>
        /// Last datagram received; it is replaced only when EndReceive returns a non-null array.
        /// </summary>
        byte[] PacketData;
        /// <summary>
        /// Reply buffer, rebuilt for every command and also written by the status helpers; its
        /// layout is code, status byte, payload length, payload.
        /// </summary>
        byte[] ResultData;
        /// <summary>
        /// Lets Start bind only once; it is set after a successful bind and cleared by Shutdown.
        /// </summary>
        bool clientEnabled;
        /// <summary>
        /// Set by Shutdown so that the receive callback completed by the socket close returns at
        /// once.
        /// </summary>
        bool stopAsyncTask;
        /// <summary>
        /// Set after a receive failure so that the next bind first closes the old listener.
        /// </summary>
        bool remotePortError;

        /// <summary>
        /// The listening client, used by Shutdown and closed before a rebind.
        /// </summary>
        private UdpClient recentClient;
        private IPEndPoint recentclientIP;

        //Target Name
        public string CurrentViewName = "No View";
        /// <summary>
        /// Gates READ, WRITE, OPEN_VIEW, the load form of LOAD_CONFIG, and DISCONNECT. DISCONNECT
        /// clears it, and GiveConnectionStatus reads it to build the connect reply.
        /// </summary>
        public bool isconnected;

        /// <summary>
        /// STREAM_RAWDATA is accepted only while this is "Time View" and CurrentViewName is "Graph
        /// View".
        /// </summary>
        public string CurrentTabNameXYI = "Time View";
        public string config_farreach = "FarReachR1.dcfg";
        public string config_HB = "heartbeat.dcfg";
        public string config_Lowpower = "LowPowerR1.dcfg";
        public string config_standard = "StandardR1.dcfg";
        public string on_chip = "On-Chip Gesture View";
        public string off_chip = "Off-Chip Gesture View";
        public string proximity = "Proximity View";
        public string graphview = "Graph View";

        /// <summary>
        /// Last listing made by LOAD_CONFIG. The load form indexes it from 1, so a listing must
        /// come before a load.
        /// </summary>
        private string[] CfgFiles = { };

        //Connection Confirmation of GUI
        public bool is_TargetConnected = true;
        /// <summary>
        /// CONNECT sets is_connecting to true, and GiveConnectionStatus waits until it turns false;
        /// nothing in this class clears it. When is_TargetConnected is false, that reply carries
        /// FAIL_NOTCONNECTED.
        /// </summary>
        public bool is_connecting = true;

        //Custom Delegates
        public delegate void PlayDelegate(object sender, EventArgs e);
        /// <summary>
        /// Each delegate property is a get/set wrapper for a field assigned by the UI. ProcessData
        /// calls these delegates on the thread that completes the receive, which is not necessarily
        /// the UI thread. A null delegate makes its command answer with a failure status.
        /// </summary>
        public PlayDelegate PlayDelValue { get { return Play; } set { Play = value; } }
        PlayDelegate Play;

            public delegate void StopDelegate(object sender, EventArgs e);
        public StopDelegate StopDelValue { get { return Stop; } set { Stop = value; } }
        StopDelegate Stop;

            public delegate void ClockDelegate(object sender, EventArgs e);
        public ClockDelegate ClockDelValue { get { return ClockCalibrate; } set { ClockCalibrate = value; } }
        ClockDelegate ClockCalibrate;
            /// <summary>
            /// Shared with the UI: the calibration code sets the public status field to Success or
            /// Failure, and the status helper waits while it is InProgress.
            /// </summary>
            public enum ClockCalibStatus { Success, InProgress, Failure };
        

            public delegate void OffsetCalibDelegate(object sender, EventArgs e);
        public OffsetCalibDelegate OffsetDelValue { get { return OffsetCalibrate; } set { OffsetCalibrate = value; } }
        OffsetCalibDelegate OffsetCalibrate;
            public enum OffsetCalibStatus { Success, InProgress, Failure };
        

            public delegate void LEDDelegate(object sender, EventArgs e);
        public LEDDelegate LEDDelValue { get { return LEDCalibrate; } set { LEDCalibrate = value; } }
        LEDDelegate LEDCalibrate;
            public enum LedCalibStatus { Success, InProgress, Failure };
        

            public delegate void CallStreamData(System.Byte state);
        public CallStreamData StreamDelValue { get { return StreamData; } set { StreamData = value; } }
        CallStreamData StreamData;

            public delegate void CallConnect();
        public CallConnect ConnectDelValue { get { return Connect; } set { Connect = value; } }
        CallConnect Connect;

            public delegate void CallDisConnect();
        public CallDisConnect DisConnectDelValue { get { return DisConnect; } set { DisConnect = value; } }
        CallDisConnect DisConnect;

            public delegate void CallTabSelect(int selectindex);
        public CallTabSelect TabSelectDelValue { get { return TabSelect; } set { TabSelect = value; } }
        CallTabSelect TabSelect;


            public delegate bool CallOpenView(string viewname);
        public CallOpenView OpenViewDelValue { get { return OpenView; } set { OpenView = value; } }
        CallOpenView OpenView;

            public delegate bool CallPluginSelect(int selectplugin);
        public CallPluginSelect PluginSelectDelValue { get { return PluginSelect; } set { PluginSelect = value; } }
        CallPluginSelect PluginSelect;

        public delegate bool CallLoadConfig(string filename);
        public CallLoadConfig LoadConfigDelValue { get { return LoadConfig; } set { LoadConfig = value; } }
        CallLoadConfig LoadConfig;

        public delegate void GestResultDelegate(object sender, EventArgs e);
        public GestResultDelegate GestAtomDelValue { get { return GestAtom; } set { GestAtom = value; } }
        GestResultDelegate GestAtom;

        public delegate void RefreshViewControl();
        public RefreshViewControl updatehighlevelDelValue { get { return updatehighlevel; } set { updatehighlevel = value; } }
        RefreshViewControl updatehighlevel;

        /// <summary>
        /// IsViewAvailable is recomputed for every command packet; the other flags only hold the
        /// last delegate result or thread choice.
        /// </summary>
        bool IsPluginAvailable;
        bool IsViewPluginAvailable;
        bool IsLoadConfigAvailable;
        bool IsViewAvailable;
        bool is_connectionthread_enabled;

        /// <summary>
        /// The state field is written outside this class. Stop is required for LOAD_CONFIG, PLAY
        /// and clock calibration, and Play or Pause for STOP.
        /// </summary>
        public enum State { Stop, Pause, Play };

        /// <summary>
        /// Sent as the second byte of every reply.
        /// </summary>
        public enum StatusByte
        {
            PASS = 0x00,
            FAIL = 0x01,
            FAIL_OFFSET_CALIB = 0x02,
            FAIL_CLOCK_CALIB = 0x03,
            FAIL_LED_CALIB = 0x1D,
            FAIL_NOVIEW_AVAILABLE = 0x04,
            FAIL_ALREADY_PLAY_STATE = 0x05,
            FAIL_ALREADY_STOP_STATE = 0x06,
            FAIL_NOT_IN_STOP_STATE = 0x07,
            FAIL_RESET_MUST = 0x08,
            FAIL_NOT_APPLICABLE = 0x09,
            FAIL_INVALID_CMD = 0x0A,
            FAIL_CONNECTION = 0x0B,
            FAIL_OPENVIEW = 0x0C,
            FAIL_LOADCONFIG = 0x0D,
            FAIL_INVALID_PARAM = 0x0E,
            FAIL_NOPLUGIN_AVAILABLE = 0x0F,
            FAIL_NOVIEWPLUGIN_AVAILABLE = 0xA0,
            FAIL_NOCONFIGFILE = 0xB0,
            FAIL_NOTCONNECTED = 0xC0,
            PASS_CONFIGFILES = 0xD0,
            FAIL_CONFIGFILES = 0xE0,
            FAIL_READ_WRITE = 0xF0,
            FAIL_DISCONNECTION = 0x1A,
            FAIL_LOADCONFIG_PLAYMODE = 0x1B,
        }

        /// <summary>
        /// All three calibration states and resultStatus are reset to Failure and FAIL at the start
        /// of every command packet.
        /// </summary>
        public OffsetCalibStatus offsetcalibStatus = OffsetCalibStatus.Failure;
        public ClockCalibStatus clockcalibStatus = ClockCalibStatus.Failure;
        public LedCalibStatus ledcalibStatus = LedCalibStatus.Failure;
        public StatusByte resultStatus;
        /// <summary>
        /// Thread that sends the deferred reply for CONNECT or CLOCK_CALIBRATE; ProcessData waits
        /// up to 1000 ms for it.
        /// </summary>
        protected Thread statusThread;
        private ThreadStart m_threadDelegate;
        /// <summary>
        /// One stopwatch shared by all the Give...Status helpers for their wait limit.
        /// </summary>
        Stopwatch sw = new Stopwatch();
        /// <summary>
        /// First byte of a command datagram. Values with the top bit set are never decoded, and
        /// each reply carries its own first-byte code, chosen in ProcessData.
        /// </summary>
        enum UDPCOMMANDS
        {
            CONNECT = 0x0A,
            DISCONNECT = 0x0B,
            OPEN_VIEW = 0x0C,
            LOAD_CONFIG = 0x0D,
            LED_CALIBRATE = 0x0E,
            ALG_SELECT = 0x0F,
            READ = 0x00,       // READ_PERMISSION;
            WRITE = 0x01,      // WRITE_PERMISSION;
            PLAY = 0x02,
            STOP = 0x03,
            CLOCK_CALIBRATE = 0x04,
            OFFSETS_CALIBRATE = 0x05,
            STREAM_RAWDATA = 0x06,
            SEND_SEQUENCE_NUM = 0x07,
            GET_STATISTICS = 0x08,
            PINGPONG = 0x7F,

            GESTURE_EVENT = 0x1A,
        }

        //Instance
        private static readonly UDPTransferClass m_instance = new UDPTransferClass();
        public static UDPTransferClass Instance { get { return m_instance; } }
        
        /// <summary>
        /// Private, so Instance is the only object; the field initializers above run once, when the
        /// type is first used.
        /// </summary>
        UDPTransferClass()
        {
        }

        /// <summary>
        /// Reads Environment.MachineName and hands it to ExceptionPrint.PrintError; the Enable
        /// methods call it only for that output.
        /// </summary>
        void GetHostPCName(out string machinename)
        {
            machinename = Environment.MachineName;
            ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, machinename, false);
        }

        //Handling raw data transfer
        public bool EnableRawDataTransfer(int datasize) 
        {
            // datasize becomes the sample slot size. The buffer is allocated and PacketNumber
            // reset even if Connect throws, and UDPClientEnabled records whether it succeeded.
            bool result = true;
            UDP_SAMPLE_DATA_SIZE = datasize;

            string machinename = null; 
            //Get PC Name
            GetHostPCName(out machinename);

                try
                {
                    udpclient = new UdpClient();

                    // Port and address are taken from the options singleton now, so later option
                    // changes apply only after StopRawDataTransfer and a new enable.
                    m_rawdataPort = m_option.PortRawData;
                    // UdpClient.Connect only fixes the default destination; no datagram is
                    // exchanged here.
                    udpclient.Connect(m_option.GetRemoteIP, m_rawdataPort);
                }
                catch (Exception e)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                    result = false;
                }

            // Example: a datasize of 16 gives 1*16+5 = 21 bytes.
            UDPPackets = new byte[(UDP_PACKETS_MAX_CNT * UDP_SAMPLE_DATA_SIZE) + UDP_PACKET_HEADER_SIZE];
            PacketNumber = 0;

            UDPClientEnabled = result;
            return result;
        }

        /// <summary>
        /// Closes the client only while the stream is enabled. The flag is cleared first, so a
        /// Close that throws still leaves the stream marked off.
        /// </summary>
        public bool StopRawDataTransfer()
        {
            bool result = true;
            try
            {
                if (UDPClientEnabled)
                {
                    UDPClientEnabled = false;
                    udpclient.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Copies one sample into the pending datagram and sends the datagram once
        /// UDP_PACKETS_MAX_CNT samples are in. The first call fixes the sample size through
        /// EnableRawDataTransfer(sendBytes.Length). Later samples are expected to have the same
        /// length, because the buffer size and the header's length byte both come from it.
        /// </summary>
        public bool SendPacketThroughUDP(byte[] sendBytes)
        {
            bool result = true;

            if (!UDPClientEnabled)
            {
                EnableRawDataTransfer(sendBytes.Length);
            }
            if (UDPClientEnabled)
            {
                try
                {


                    // A header is written only at the start of a datagram; UDPPacketsBuffIndex
                    // then points past it.
                    if (PacketNumber == 0)
                    {
                        ushort mstime = (ushort)DateTime.Now.Millisecond;
                        UDPPacketsBuffIndex = 0;
                        UDPPackets[UDPPacketsBuffIndex++] = 0xF0;   // start byte
                        // Counts everything after the first two bytes: 5 - 2 + 1*8 = 11 for an
                        // 8-byte sample.
                        UDPPackets[UDPPacketsBuffIndex++] = (byte)(UDP_PACKET_HEADER_SIZE - 2 + (UDP_PACKETS_MAX_CNT * UDP_SAMPLE_DATA_SIZE));   // number of bytes
                        // Post-increment: the first datagram carries 0, the next 1, and so on.
                        UDPPackets[UDPPacketsBuffIndex++] = UDPSequenceNumber++;
                        UDPPackets[UDPPacketsBuffIndex++] = (byte)mstime;
                        UDPPackets[UDPPacketsBuffIndex++] = (byte)(mstime >> 8);
                    }

                    // Each 4-byte group is written in reverse order, so input 01 02 03 04 becomes
                    // 04 03 02 01. Lengths 4, 8, 16 and 32 are handled; any other length copies
                    // only this first group.
                    UDPPackets[UDPPacketsBuffIndex++] = sendBytes[3];
                    UDPPackets[UDPPacketsBuffIndex++] = sendBytes[2];
                    UDPPackets[UDPPacketsBuffIndex++] = sendBytes[1];
                    UDPPackets[UDPPacketsBuffIndex++] = sendBytes[0];

                    // An 8-byte sample adds the second group here and nothing more.
                    if (sendBytes.Length == 8)
                    {
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[7];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[6];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[5];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[4];
                    }

                    // The 16- and 32-byte branches repeat the second group inside their own
                    // bodies, because the 8-byte branch above does not run for them.
                    if (sendBytes.Length == 16)
                    {
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[7];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[6];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[5];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[4];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[11];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[10];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[9];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[8];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[15];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[14];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[13];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[12];
                    }
                    else if (sendBytes.Length == 32)
                    {
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[7];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[6];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[5];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[4];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[11];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[10];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[9];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[8];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[15];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[14];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[13];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[12];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[19];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[18];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[17];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[16];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[23];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[22];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[21];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[20];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[27];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[26];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[25];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[24];

                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[31];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[30];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[29];
                        UDPPackets[UDPPacketsBuffIndex++] = sendBytes[28];
                    }

                    byte[] sendBytesToCR = null;
                    // With encodeData (default true) the whole buffer goes out as uppercase hex
                    // text, high nibble first. Byte F0 becomes the characters "F0", so a 13-byte
                    // packet is sent as 26 ASCII bytes.
                    if (m_option.encodeData)
                    {
                        string hexStr = string.Empty;
                        foreach (byte x in UDPPackets)
                        {
                            byte t1 = (byte)(x & 0x0F);
                            byte t2 = (byte)(x >> 4);
                            hexStr += t2.ToString("X");
                            hexStr += t1.ToString("X");
                        }
                        sendBytesToCR = Encoding.ASCII.GetBytes(hexStr);
                    }
                    else
                    {
                        sendBytesToCR = UDPPackets;
                    }
                    
                    // With UDP_PACKETS_MAX_CNT at 1, this test is always true after the increment.
                    PacketNumber++;
                    if (PacketNumber >= UDP_PACKETS_MAX_CNT)
                    {
                        // Reset before the send, so a failed send also starts the next packet afresh.
                        PacketNumber = 0;
                        udpclient.Send(sendBytesToCR, sendBytesToCR.Length);
                    }
                }
                catch (Exception e)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the gesture client on PortGestureData and zeroes both sequence counters.
        /// GestureClientEnabled is set after the try in both outcomes, so the return value is the
        /// only report of a failed Connect.
        /// </summary>
        public bool EnableGestureDataTransfer()
        {
            bool result = true;
            string machinename = null;
            GetHostPCName(out machinename);
            try
            {
                udpgestureclient = new UdpClient();

                m_gesturedataPort = m_option.PortGestureData;
                udpgestureclient.Connect(m_option.GetRemoteIP, m_gesturedataPort);
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), true);
                result = false;
            }
            GestureClientEnabled = true;
            this.sequence_number = 0;
            sequence_number_previous = 0;

            return result;
        }

        /// <summary>
        /// Closes only an enabled client, then zeroes both counters in every case.
        /// </summary>
        public bool StopGestureDataTransfer()
        {
            bool result = true;
            try
            {
                if (GestureClientEnabled)
                {
                    GestureClientEnabled = false;
                    udpgestureclient.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                result = false;
            }
            this.sequence_number = 0;
            sequence_number_previous = 0;
            return result;
        }

        /// <summary>
        /// Sends "ab", a zero byte, the low byte of sequence_number and then the ASCII text, 4 +
        /// text length bytes in all. For example, "Up" gives the six bytes 61 62 00 ss 55 70, where
        /// ss is the sequence byte.
        /// </summary>
        public bool SendGestureData(string gesture)
        {
            bool result = true;
            if (!GestureClientEnabled)
            {
                EnableGestureDataTransfer();
            }
            try
            {
                // Records the current sequence value as already handled, which holds back
                // SendProximityData until sequence_number changes.
                sequence_number_previous = sequence_number;
                byte[] sendBytesToCR = Encoding.ASCII.GetBytes(gesture);
                int array_length = sendBytesToCR.Length;

                data_report[0] = 0x61; // a
                data_report[1] = 0x62; // b
                data_report[2] = 0x00;
                data_report[3] = (byte)(sequence_number & 0xFF);

                // Bytes from an earlier, longer report stay in data_report past the new end, but
                // the Send length below stops at 4 + text length.
                for (int i = 0; i < array_length; ++i)
                {
                    data_report[i + 4] = sendBytesToCR[i];
                }

                udpgestureclient.Send(data_report, 4 + array_length);
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Works like the gesture enable, but on PortProxData, which also defaults to 50009, and it
        /// also resets send_count.
        /// </summary>
        public bool EnableProximityDataTransfer()
        {
            bool result = true;
            string machinename = null;
            GetHostPCName(out machinename);
            try
            {
                udpproximityclient = new UdpClient();
                m_proxdataPort = m_option.PortProxData;
                udpproximityclient.Connect(m_option.GetRemoteIP, m_proxdataPort);
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), true);
                result = false;
            }
            ProximityClientEnabled = true;
            this.sequence_number = 0;
            sequence_number_previous = 0;
            send_count = 0;
            return result;
        }

        public bool StopProximityDataTransfer()
        {
            bool result = true;
            try
            {
                if (ProximityClientEnabled)
                {
                    ProximityClientEnabled = false;
                    udpproximityclient.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                result = false;
            }
            this.sequence_number = 0;
            sequence_number_previous = 0;
            send_count = 0;
            return result;
        }

        /// <summary>
        /// Sends the value as two bytes, high byte first (0x1234 gives 12 34), only while
        /// sequence_number is non-zero and differs from sequence_number_previous.
        /// </summary>
        public bool SendProximityData(ushort value_intensity)
        {
            bool result = true;
            if (!ProximityClientEnabled)
            {
                EnableProximityDataTransfer();
            }

            try
            {
                if (sequence_number_previous != sequence_number && sequence_number != 0)
                {
                    data_report[0] = (byte)((value_intensity >> 8) & 0xFF);
                    data_report[1] = (byte)(value_intensity & 0xFF);
                    udpproximityclient.Send(data_report, 2);

                    // send_count runs 0 to 20 over the first 21 sends. The 22nd send sees 21 > 20,
                    // marks the current sequence as handled and resets the count, so each new
                    // sequence value allows 22 sends.
                    if (send_count > 20)
                    {
                        sequence_number_previous = sequence_number;
                        send_count = 0;
                    }
                    else
                    {
                        send_count++;
                    }
                }


            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                result = false;
            }       
            return result;
        }
        //End of raw data transfer

        //Host Command Response Function
        //UDP - Async: Start Statistics Data Processing
        private bool EnableAsyncTransfer()
        {
            //Set Host Command and Response Ports
            m_portCommand = m_option.PortCommand;
            // Ports are read from the options singleton at every bind, including rebinds after an
            // error.
            m_portResponse = m_option.PortResponse;

            {
                try
                {
                    // After a receive failure the old listener still holds the command port, so it
                    // is closed first; otherwise the new bind would fail.
                    if ((remotePortError) && (recentClient != null))
                    {
                        recentClient.Close();
                        remotePortError = false;
                    }

                    // Binds locally to the command port; a port already in use raises the
                    // SocketException handled below.
                    UdpClient currentClient = new UdpClient(m_portCommand);
                    Console.WriteLine("Cmd Port Number: " + m_portCommand);
                    // Only a starting value; EndReceive replaces it with the sender's endpoint.
                    IPEndPoint currentClientIP = new IPEndPoint(IPAddress.Any, 4001);
                    SetCurrentClient(ref currentClient, ref currentClientIP);
                    UdpState state = new UdpState(currentClient, currentClientIP);
                    // Starts the receive loop; ProcessData re-arms it after each datagram with the
                    // same UdpState.
                    currentClient.BeginReceive(new AsyncCallback(ProcessData), state);
                    Console.WriteLine("UDP Asynchronous Receive Started");
                    stopAsyncTask = false;
                    clientEnabled = true;
                }
                catch (SocketException e)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                    MessageBox.Show("Only one usage of each socket address (protocol/network address/port) is normally permitted.", "UDP Error");
                }
                catch (Exception e)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                }
                // Returns true even when the bind failed. clientEnabled then stays false, so a
                // later Start tries again.
                return true;
            }
        }


        /// <summary>
        /// Binds only when no listener is running; always returns true.
        /// </summary>
        public bool Start()
        {
            bool result = true;
            if (!clientEnabled)
            {
                EnableAsyncTransfer();
            }

            return result;
        }

        /// <summary>
        /// Sets stopAsyncTask before closing the socket. The receive callback that the close
        /// completes then returns at its first line instead of treating the close as an error and
        /// rebinding.
        /// </summary>
        public void Shutdown()
        {
            if (clientEnabled)
            {
                clientEnabled = false;
                stopAsyncTask = true;
                if (recentClient != null)
                {
                    recentClient.Client.Close();
                    Console.WriteLine("UDP Asynchronous Receive Stopped and Closed");
                }
            }
        }

        private void ProcessData(IAsyncResult ar)
        {
            // Set by Shutdown; returning here keeps the error path below from reopening a closed
            // listener.
            if (stopAsyncTask) return;

            String result = String.Empty;
            bool status = false;

            ushort readValue = 0x0000;
            ushort displayIndex = 0x0000;

            UdpClient currentClient = ((UdpState)ar.AsyncState).c;
            IPEndPoint currentClientIP = ((UdpState)ar.AsyncState).e;
            try
            {
                // Do asynchronous activity
                Byte[] receiveBytes = currentClient.EndReceive(ar, ref currentClientIP);

                // Remembers the listener and sender for Shutdown and for the rebind path.
                recentClient = currentClient;
                recentclientIP = currentClientIP;
                if (receiveBytes != null)
                    PacketData = receiveBytes;
            }
            catch (SocketException e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                MessageBox.Show("An existing connection was forcibly closed by the remote host. Please make sure remote machine is connected then try again.", "UDP Error");
                remotePortError = true;
                // The error path closes this listener (remotePortError) and binds a new one. No
                // reply is sent for the failed datagram.
                EnableAsyncTransfer();
                return;
            }
            catch (Exception e)
            {
                ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                remotePortError = true;
                EnableAsyncTransfer();
                return;
            }

            // subcmd starts at 0xFF, which no UDPCOMMANDS value uses, so a packet shorter than two
            // bytes falls through to the default reply.
            byte command = 0x00, subcmd = 0xFF, data_len = 0x00;
            byte statusByte = 0x80;
            string cfgfilenames = "";
            {
                offsetcalibStatus = OffsetCalibStatus.Failure;
                clockcalibStatus = ClockCalibStatus.Failure;
                ledcalibStatus = LedCalibStatus.Failure;
                resultStatus = StatusByte.FAIL;

                // Layout: byte 0 is the command, byte 1 the payload length, and the payload starts
                // at byte 2. Each decoded case checks data_len against the real datagram length
                // before it reads the payload.
                if (PacketData.Length >= 2)
                {
                    command = PacketData[0];
                    data_len = PacketData[1];

                    // A set top bit skips decoding. No UDPCOMMANDS value is 0x80 or above, so such
                    // packets always get the default reply; 0x85 is answered with 85 0A 00.
                    statusByte = (byte)(command & 0x80);
                    subcmd = command;

                    if (statusByte == 0x00)
                    {
                        
                        // Recomputed for every packet from CurrentViewName.
                        if (CurrentViewName == "No View" || CurrentViewName == "EEPROM View")
                        {
                            IsViewAvailable = false;

                        }
                        else
                        {
                            IsViewAvailable = true;
                        }
                        //Decode PC Commands
                        switch ((UDPCOMMANDS)subcmd)
                        {
                            // Accepted only in the Stop state, in two forms. An empty payload
                            // lists the .dcfg files. A one-byte payload loads one of them by its
                            // 1-based position in the last listing.
                            case UDPCOMMANDS.LOAD_CONFIG:
                                {
                                    if (state == State.Stop)
                                    {
                                        if (PacketData.Length == 2 && data_len == 0x00)
                                        {
                                            if (LoadConfig != null)
                                            {
                                                string startPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\SampleCfgs\"; 
                                                // Looks in a SampleCfgs folder beside the
                                                // executable. A missing folder gives an empty list
                                                // and FAIL_CONFIGFILES; names are joined with CR LF
                                                // for the reply.
                                                CfgFiles = Directory.Exists(startPath) ? Directory.GetFiles(startPath, "*.dcfg").Select(path => Path.GetFileName(path)).ToArray() : new string[0];

                                       cfgfilenames = String.Join("\r\n", CfgFiles);
                                       if (cfgfilenames != "")
                                       {
                                           resultStatus = StatusByte.PASS_CONFIGFILES;
                                           status = true;
                                       }
                                       else
                                       {
                                           resultStatus = StatusByte.FAIL_CONFIGFILES;
                                           status = false;
                                       }
                                            }
                                            else
                                            {
                                                status = false;
                                                resultStatus = StatusByte.FAIL;
                                            }
                                        }
                                        else if (PacketData.Length == 3 && data_len == 0x01)
                                        {
                                            if (LoadConfig != null)
                                            {
                                                if (isconnected)
                                                {
                                                    // With no prior listing, the break leaves status
                                                    // false and resultStatus FAIL, so the answer is 97
                                                    // 01 00.
                                                    if (CfgFiles.Length == 0){
                                                        break;
                                                    }
                                                    // Example: after a listing of three files, index 3
                                                    // loads the third file, while 0 or 4 gives
                                                    // FAIL_INVALID_PARAM.
                                                    if((CfgFiles.Length >= PacketData[2]) && (PacketData[2] > 0))
                                                    {
                                                        IsLoadConfigAvailable = LoadConfig(CfgFiles[PacketData[2] - 1]);
                                                        if (IsLoadConfigAvailable)
                                                        {
                                                            resultStatus = StatusByte.PASS;
                                                            status = true;
                                                        }
                                                        else
                                                        {
                                                            resultStatus = StatusByte.FAIL_NOCONFIGFILE;
                                                            status = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        resultStatus = StatusByte.FAIL_INVALID_PARAM;
                                                        status = false;
                                                    }
                                                }
                                                else
                                                {
                                                    status = false;
                                                    resultStatus = StatusByte.FAIL_NOTCONNECTED;
                                                }
                                            }
                                            else
                                            {
                                                status = false;
                                                resultStatus = StatusByte.FAIL;
                                            }
                                        }
                                        else
                                        {
                                            status = false;
                                            resultStatus = StatusByte.FAIL_INVALID_CMD;
                                        }
                                    }
                                    else
                                    {
                                        status = false;
                                        resultStatus = StatusByte.FAIL_LOADCONFIG_PLAYMODE;
                                    }
                                    break;
                                }

                            // Opens only the graph view, and only from "No View"; with any view
                            // already open the reply is FAIL_OPENVIEW.
                            case UDPCOMMANDS.OPEN_VIEW:
                                {
                                    if (PacketData.Length == 2 && data_len == 0x00)
                                    {
                                        if (OpenView != null)
                                        {
                                            if (isconnected)
                                            {
                                                if (CurrentViewName == "No View")
                                                {
                                                    IsViewPluginAvailable = OpenView(graphview);
                                                    if (IsViewPluginAvailable)
                                                    {
                                                        resultStatus = StatusByte.PASS;
                                                        status = true;
                                                        CurrentViewName = graphview;
                                                    }
                                                    else
                                                    {
                                                        status = false;
                                                        resultStatus = StatusByte.FAIL_NOVIEWPLUGIN_AVAILABLE;
                                                    }
                                                }
                                                else
                                                {
                                                    status = false;
                                                    resultStatus = StatusByte.FAIL_OPENVIEW;
                                                }
                                            }
                                            else
                                            {
                                                status = false;
                                                resultStatus = StatusByte.FAIL_NOTCONNECTED;
                                            }
                                        }
                                        else
                                        {
                                            status = false;
                                            resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                                        }
                                    }
                                    else
                                    {
                                        status = false;
                                        resultStatus = StatusByte.FAIL_INVALID_CMD;
                                    }
                                }
                                break;

                            case UDPCOMMANDS.CONNECT:
                                {
                                    if (PacketData.Length == 2 && data_len == 0x00)
                                    {
                                        if (!isconnected)
                                        {
                                            if (Connect != null)
                                            {
                                                is_connecting = true;
                                                // The reply is left to GiveConnectionStatus on its
                                                // own thread, which waits for is_connecting to drop.
                                                // is_connectionthread_enabled tells the send step
                                                // below not to send a second reply.
                                                m_threadDelegate = new ThreadStart(() => GiveConnectionStatus(ref currentClient, ref currentClientIP));
                                                statusThread = new Thread(m_threadDelegate);
                                                statusThread.Start();
                                                is_connectionthread_enabled = true;
                                                // Connect runs on this thread after the status
                                                // thread has started.
                                                Connect();
                                                // The status thread sends the reply once is_connecting drops: let it finish first.
                                                if (!statusThread.Join(1000))
                                                    statusThread.Abort();
                                            }
                                            else
                                            {
                                                is_connectionthread_enabled = false;
                                                status = false;
                                                resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                                            }
                                        }
                                        else
                                        {
                                            is_connectionthread_enabled = false;
                                            status = false;
                                            resultStatus = StatusByte.FAIL_CONNECTION;
                                        }
                                    }
                                    else
                                    {
                                        is_connectionthread_enabled = false;
                                        status = false;
                                        resultStatus = StatusByte.FAIL_INVALID_CMD;
                                    }
                                }
                                break;

                            case UDPCOMMANDS.DISCONNECT:
                                {
                                    if (PacketData.Length == 2 && data_len == 0x00)
                                    {
                                        if (isconnected)
                                        {
                                            if (DisConnect != null)
                                            {
                                                // isconnected is cleared after the delegate returns.
                                                DisConnect();
                                                isconnected = false;
                                                resultStatus = StatusByte.PASS;
                                                status = true;
                                            }
                                            else
                                            {
                                                status = false;
                                                resultStatus = StatusByte.FAIL;
                                            }
                                        }
                                        else
                                        {
                                            status = false;
                                            resultStatus = StatusByte.FAIL_DISCONNECTION;
                                        }
                                    }
                                    else
                                    {
                                        status = false;
                                        resultStatus = StatusByte.FAIL_INVALID_CMD;
                                    }
                                }
                                break;

                            case UDPCOMMANDS.READ:
                                {
                                    if (isconnected)
                                    {
                                        if (PacketData.Length == 3 && data_len == 0x01)
                                        {
                                            // The register value is truncated to 16 bits and sent
                                            // high byte first.
                                            readValue = (ushort)ReadRegister(PacketData[2], out status);
                                        }
                                        else
                                        {
                                            resultStatus = StatusByte.FAIL_INVALID_CMD;
                                        }
                                    }
                                    else
                                    {
                                        resultStatus = StatusByte.FAIL_READ_WRITE;
                                        status = false;
                                    }
                                    break;
                                }

                            case UDPCOMMANDS.WRITE:
                                {
                                    int addr = 0, value = 0;
                                    if (isconnected)
                                    {
                                        // Three payload bytes are an address and a 16-bit value,
                                        // high byte first: 10 12 34 writes 0x1234 to address 0x10.
                                        // Two payload bytes write an 8-bit value.
                                        if ((data_len == 0x03) && (PacketData.Length == 5))
                                        {
                                            addr = PacketData[2];
                                            value = PacketData[3];
                                            value <<= 8;
                                            value |= PacketData[4];
                                            status = WriteRegister(addr, value);
                                            // The refresh callback runs after every write attempt,
                                            // whether it succeeded or not.
                                            if (updatehighlevel != null)
                                                updatehighlevel();
                                        }
                                        else if ((data_len == 0x02) && (PacketData.Length == 4))
                                        {
                                            addr = PacketData[2];
                                            value = PacketData[3];
                                            status = WriteRegister(addr, value);
                                            if (updatehighlevel != null)
                                                updatehighlevel();
                                        }
                                        else
                                        {
                                            resultStatus = StatusByte.FAIL_INVALID_CMD;
                                        }
                                    }
                                    else
                                    {
                                        resultStatus = StatusByte.FAIL_READ_WRITE;
                                        status = false;
                                    }
                                }
                                break;

                            case UDPCOMMANDS.PLAY:
                                {
                                    // PLAY and STOP never set status; their replies carry
                                    // resultStatus, which stays FAIL when no view is open or the
                                    // delegate is null.
                                    if (!(data_len == 0x00 && PacketData.Length == 2))
                                    {
                                        resultStatus = StatusByte.FAIL_INVALID_CMD;
                                        break;
                                    }
                                    if (IsViewAvailable)
                                    {
                                        if (state == State.Stop)
                                        {
                                            if (Play != null)
                                            {
                                                Play(null, new EventArgs());
                                                resultStatus = StatusByte.PASS;
                                            }
                                        }
                                        else
                                        {
                                            resultStatus = StatusByte.FAIL_ALREADY_PLAY_STATE;
                                        }
                                    }
                                }
                                break;

                            case UDPCOMMANDS.STOP:
                                {
                                    if (!(data_len == 0x00 && PacketData.Length == 2))
                                    {
                                        resultStatus = StatusByte.FAIL_INVALID_CMD;
                                        break;
                                    }
                                    if (IsViewAvailable)
                                    {
                                        if (state == State.Play || state == State.Pause)
                                        {
                                            if (Stop != null)
                                            {
                                                Stop(null, new EventArgs());
                                                resultStatus = StatusByte.PASS;
                                            }
                                        }
                                        else
                                        {
                                            resultStatus = StatusByte.FAIL_ALREADY_STOP_STATE;
                                        }
                                    }
                                }
                                break;

                            // The reply comes from GiveClockCalibStatus. It runs on a thread while
                            // the delegate works, or directly when there is no delegate or no
                            // view.
                            case UDPCOMMANDS.CLOCK_CALIBRATE:
                                {
                                    if (!(data_len == 0x00 && PacketData.Length == 2))
                                    {
                                        resultStatus = StatusByte.FAIL_INVALID_CMD;
                                        break;
                                    }
                                    if (IsViewAvailable)
                                    {
                                        if (state == State.Stop)
                                        {
                                            if (clockcalibStatus != ClockCalibStatus.InProgress)
                                            {
                                                if (ClockCalibrate != null)
                                                {
                                                    // Set before the thread starts, so the thread waits
                                                    // until ClockCalibrate sets a final status.
                                                    clockcalibStatus = ClockCalibStatus.InProgress;
                                                    m_threadDelegate = new ThreadStart(() => GiveClockCalibStatus(ref currentClient, ref currentClientIP));
                                                    statusThread = new Thread(m_threadDelegate);
                                                    statusThread.Start();
                                                    ClockCalibrate(null, new EventArgs());
                                                    // The status thread sends the reply once the calibration ends: let it finish first.
                                                    if (!statusThread.Join(1000))
                                                        statusThread.Abort();
                                                }
                                                else
                                                {
                                                    // No delegate: clockcalibStatus is still Failure
                                                    // from the reset above, so this sends 84 01 00 at
                                                    // once.
                                                    GiveClockCalibStatus(ref currentClient, ref currentClientIP);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            resultStatus = StatusByte.FAIL_NOT_IN_STOP_STATE;
                                        }
                                    }
                                    else
                                    {
                                        // No view: the helper sends 84 04 00, the status being
                                        // FAIL_NOVIEW_AVAILABLE.
                                        clockcalibStatus = ClockCalibStatus.Failure;
                                        GiveClockCalibStatus(ref currentClient, ref currentClientIP);
                                    }
                                }
                                break;

                            case UDPCOMMANDS.STREAM_RAWDATA:
                                {
                                    if (IsViewAvailable)
                                    {

                                        if (CurrentViewName == "Graph View" && CurrentTabNameXYI == "Time View")
                                        {
                                            // The payload byte must be 0 or 1 and is passed
                                            // unchanged to StreamData.
                                            if (PacketData.Length == 3 && data_len == 0x01 && PacketData[2] < 2)
                                            {
                                                if (StreamData != null)
                                                {
                                                    StreamData(PacketData[2]);
                                                    resultStatus = StatusByte.PASS;
                                                }
                                            }
                                            else
                                            {
                                                status = false;
                                                resultStatus = StatusByte.FAIL_INVALID_CMD;
                                            }
                                        }
                                        else
                                        {
                                            resultStatus = StatusByte.FAIL_NOT_APPLICABLE;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // Packets under two bytes: command keeps the first byte if there is one, so
                    // the default reply echoes it with the top bit set. An empty datagram is
                    // answered with 80 0A 00.
                    if (PacketData != null && PacketData.Length > 0)
                        command = PacketData[0];
                    resultStatus = StatusByte.FAIL_INVALID_CMD;
                }

                // Replies go to the sender's address but at m_portResponse (50002 by default), not
                // to the port the datagram came from.
                currentClientIP.Port = m_portResponse;
                // Builds the reply. Codes come from this switch, for example READ 80, WRITE 81,
                // CONNECT 99, DISCONNECT 91, OPEN_VIEW 98, listing 95 and load 97.
                switch ((UDPCOMMANDS)subcmd)
                {
                    case UDPCOMMANDS.CONNECT:
                        // While the connection thread owns the reply, no ResultData is built here.
                        if (!is_connectionthread_enabled)
                        {
                            if (status)
                            {
                                ResultData = new byte[3];
                                ResultData[0] = 0x99;
                                ResultData[1] = 0x00;
                                ResultData[2] = 0x00;
                                result = "CONNECT";
                            }
                            else
                            {
                                ResultData = new byte[3];
                                ResultData[0] = 0x99;
                                ResultData[1] = (byte)(resultStatus);
                                ResultData[2] = 0x00;
                            }
                        }
                        result = "CONNECT";
                        break;

                    case UDPCOMMANDS.DISCONNECT:
                        if (status)
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x91;
                            ResultData[1] = 0x00;
                            ResultData[2] = 0x00;
                            result = "DISCONNECT";
                        }
                        else
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x91;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x00;
                        }
                        break;

                    case UDPCOMMANDS.OPEN_VIEW:
                        if (status)
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x98;
                            ResultData[1] = 0x00;
                            ResultData[2] = 0x00;
                            result = "OPEN_VIEW";
                        }
                        else
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x98;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x00;
                        }
                        break;

                    case UDPCOMMANDS.LOAD_CONFIG:
                        if (status)
                        {
                            if (data_len == 0x00)
                            {
                                byte[] configFileNames = Encoding.ASCII.GetBytes(cfgfilenames);
                                ResultData = new byte[configFileNames.Length + 3];
                                ResultData[0] = 0x95;
                                ResultData[1] = (byte)resultStatus;
                                // The length byte holds only the low eight bits of the name text
                                // length, while every byte of the text is still copied; 300 bytes
                                // of names give 44.
                                ResultData[2] = (byte)(configFileNames.Length & 0xFF);
                            
                                for (int i = 0; (i < configFileNames.Length) && (i < (ResultData.Length - 3)); i++)
                                {
                                    ResultData[i+3] = configFileNames[i];
                                }
                            }
                            else if (data_len == 0x01)
                            {
                                ResultData = new byte[3];
                                ResultData[0] = 0x97;
                                ResultData[1] = (byte)resultStatus;
                                ResultData[2] = 0x00;
                            }
                            result = "LOAD_CONFIG";
                        }
                        else
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x97;
                            ResultData[1] = (byte)resultStatus;
                            ResultData[2] = 0x00;
                        }
                        break;

                    // ALG_SELECT, SEND_SEQUENCE_NUM and GESTURE_EVENT have no case in the decode
                    // switch. Their status stays false, so they are answered with their code and
                    // resultStatus, for example 96 01 00.
                    case UDPCOMMANDS.ALG_SELECT:
                        if (status)
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x96;
                            ResultData[1] = 0x00;
                            ResultData[2] = 0x00;
                            result = "LOAD_CONFIG";
                        }
                        else
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x96;
                            ResultData[1] = (byte)resultStatus;
                            ResultData[2] = 0x00;
                        }
                        break;

                    case UDPCOMMANDS.SEND_SEQUENCE_NUM:
                        if (status)
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x87;
                            ResultData[1] = 0x00;
                            ResultData[2] = 0x00;
                            result = "SEND_SEQUENCE_NUM";
                        }
                        else
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x87;
                            ResultData[1] = (byte)resultStatus;
                            ResultData[2] = 0x00;
                        }
                        break;

                    case UDPCOMMANDS.READ:
                        if (status)
                        {
                            ResultData = new byte[5];
                            ResultData[0] = 0x80;
                            ResultData[1] = 0x00;       // status byte;
                            ResultData[2] = 0x02;
                            ResultData[3] = (byte)((readValue & 0xFF00) >> 8);
                            ResultData[4] = (byte)(readValue & 0x00FF);
                            result = "READ";
                        }
                        else
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x80;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x00;
                        }
                        break;

                    case UDPCOMMANDS.WRITE:
                        if (status)
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x81;
                            ResultData[1] = 0x00;       // status byte;
                            ResultData[2] = 0x00;
                            result = "WRITE";
                        }
                        else
                        {
                            ResultData = new byte[3];
                            ResultData[0] = 0x81;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x00;
                        }
                        break;

                    case UDPCOMMANDS.PLAY:
                        {
                            if (!IsViewAvailable)
                            {
                                resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                            }
                            ResultData = new byte[3];
                            ResultData[0] = 0x82;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x00;
                            result = "PLAY";
                        }
                        break;

                    case UDPCOMMANDS.STOP:
                        {
                            if (!IsViewAvailable)
                            {
                                resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                            }
                            ResultData = new byte[3];
                            ResultData[0] = 0x83;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x00;
                            result = "STOP";
                        }
                        break;

                    // displayIndex is never changed in this method, so the payload byte is 0.
                    case UDPCOMMANDS.GESTURE_EVENT:
                        {
                            
                            if (!IsViewAvailable)
                            {
                                resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                            }
                            ResultData = new byte[4];
                            ResultData[0] = 0x8C;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x01;
                            ResultData[3] = (byte)(displayIndex);
                            result = "GESTURE_EVENT";
                        }
                        break;

                    // In the Stop state nothing is built or sent here, because the status helper
                    // sends the reply.
                    case UDPCOMMANDS.CLOCK_CALIBRATE:
                        {
                            if (state != State.Stop)
                            {
                                resultStatus = StatusByte.FAIL_NOT_IN_STOP_STATE;
                                ResultData = new byte[3];
                                ResultData[0] = 0x84;
                                ResultData[1] = (byte)(resultStatus);
                                ResultData[2] = 0x00;
                            }
                            result = "CLOCK_CALIBRATE";
                        }
                        break;

                    case UDPCOMMANDS.STREAM_RAWDATA:
                        {
                            if (!IsViewAvailable)
                            {
                                resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                            }
                            ResultData = new byte[3];
                            ResultData[0] = 0x86;
                            ResultData[1] = (byte)(resultStatus);
                            ResultData[2] = 0x00;
                            result = "STREAM_RAWDATA";
                        }
                        break;

                    // Answered with FF 00 00, whatever the state or payload.
                    case UDPCOMMANDS.PINGPONG:
                        ResultData = new byte[3];
                        ResultData[0] = 0xFF;
                        ResultData[1] = 0x00;
                        ResultData[2] = 0x00;
                        result = "PING-PONG";
                        break;

                    // Also reached by command values the decode switch does not handle;
                    // GET_STATISTICS 08 is answered with 88 0A 00.
                    default:
                        ResultData = new byte[3];
                        command |= 0x80;
                        ResultData[0] = command;
                        ResultData[1] = (byte)StatusByte.FAIL_INVALID_CMD;
                        ResultData[2] = 0x00;
                        result = "INVALID or UNKNOWN";

                        break;
                }
                try
                {
                    // CLOCK_CALIBRATE is sent from here only outside Stop, and CONNECT only when
                    // no connection thread was started; every other reply is always sent.
                    if ((state != State.Stop) && ((result == "CLOCK_CALIBRATE")))
                    {
                        currentClient.Send(ResultData, ResultData.Length, currentClientIP);
                    }
                    else if ((result != "CLOCK_CALIBRATE") && (result != "CONNECT"))
                    {
                        currentClient.Send(ResultData, ResultData.Length, currentClientIP);
                    }
                    else if ((result == "CONNECT") && !is_connectionthread_enabled)
                    {
                        currentClient.Send(ResultData, ResultData.Length, currentClientIP);
                    }
                }
                catch (Exception e)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                }

                // Restores the command port on the shared endpoint before re-arming the receive.
                currentClientIP.Port = m_portCommand;
                try
                {
                    // Re-arms with the original UdpState. If this call fails, the failure is only
                    // logged and no further datagrams are processed on this listener.
                    currentClient.BeginReceive(new AsyncCallback(ProcessData), ar.AsyncState);
                    SetCurrentClient(ref currentClient, ref currentClientIP);
                }
                catch (SocketException e)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                    MessageBox.Show("An existing connection was forcibly closed by the remote host. Please make sure remote machine is connected then try again.", "UDP Error");
                }
                catch (Exception e)
                {
                    ExceptionPrint.PrintError(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, e.ToString(), false);
                }
            }
        }

        //Get Ip and port
        public void SetCurrentClient(ref UdpClient c, ref IPEndPoint clientIP)
        {
            // Stores the listener and endpoint that Shutdown and the rebind in EnableAsyncTransfer
            // use.
            recentClient = c;
            recentclientIP = clientIP;
        }
        //End of Async

        //UDP Command Response Handling
        // Read Register //
        private int ReadRegister(byte regAddress, out bool status)
        {
            // The address is mapped to a register name through RegisterClass. An unknown address
            // (null name) gives status false and 0, without calling I2CGetRegisterValue.
            string registerName = m_rc.AddresstoRegName(regAddress);
            if (registerName != null)
            {
                status = true;
                return m_rc.I2CGetRegisterValue(registerName, false);
            }
            else
            {
                status = false;
                return 0;
            }
        }

        // Write Register //
        private bool WriteRegister(int regAddress, int regValue)
        {
            // Short-circuit: I2CSetRegisterValue is called only for a known address, and its
            // result is the return value.
            string registerName = m_rc.AddresstoRegName(regAddress);
            return ((registerName != null) && (m_rc.I2CSetRegisterValue(registerName, regValue)));
        }

        //Get Status of Configuration
        private void GiveOffsetCalibStatus(ref UdpClient client, ref IPEndPoint clientIP)
        {
            // Sends one reply coded 84 once offsetcalibStatus leaves InProgress or Elapsed.Seconds
            // passes 20. The reply carries PASS on Success, or resultStatus on Failure
            // (FAIL_NOVIEW_AVAILABLE without a view).
            clientIP.Port = m_portResponse;
            sw.Reset();
            sw.Start();
            // The loop polls without sleeping, so only another thread changing the field ends it
            // before the time limit.
            while (offsetcalibStatus == OffsetCalibStatus.InProgress)
            {
                if (sw.Elapsed.Seconds > 20)
                    break;
            }
            if (offsetcalibStatus == OffsetCalibStatus.Failure)
            {
                if (!IsViewAvailable)
                {
                    resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                }
                ResultData = new byte[3];
                ResultData[0] = 0x84;
                ResultData[1] = (byte)(resultStatus);
                ResultData[2] = 0x00;
            }
            else if (offsetcalibStatus == OffsetCalibStatus.Success)
            {
                ResultData = new byte[3];
                ResultData[0] = 0x84;
                ResultData[1] = (byte)StatusByte.PASS;
                ResultData[2] = 0x00;
            }

            client.Send(ResultData, ResultData.Length, clientIP);
            Console.WriteLine("Offset Calibration in progress..");
            // Leaves the shared stopwatch stopped near zero for the next helper.
            sw.Restart();
            sw.Stop();

        }
        private void GiveLEDCalibStatus(ref UdpClient client, ref IPEndPoint clientIP)
        {
            // Follows the offset helper with code 81. The loop body rebuilds a PASS reply on each
            // pass, and a final Success or Failure then replaces it.
            clientIP.Port = m_portResponse;
            sw.Reset();
            sw.Start();
            while (ledcalibStatus == LedCalibStatus.InProgress)
            {
                ResultData = new byte[3];
                ResultData[0] = 0x81;
                ResultData[1] = (byte)StatusByte.PASS;
                ResultData[2] = 0x00;

                if (sw.Elapsed.Seconds > 20)
                    break;
            }
            if (ledcalibStatus == LedCalibStatus.Failure)
            {
                if (!IsViewAvailable)
                {
                    resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                }
                ResultData = new byte[3];
                ResultData[0] = 0x81;
                ResultData[1] = (byte)(resultStatus);
                ResultData[2] = 0x00;
            }
            else if (ledcalibStatus == LedCalibStatus.Success)
            {
                ResultData = new byte[3];
                ResultData[0] = 0x81;
                ResultData[1] = (byte)StatusByte.PASS;
                ResultData[2] = 0x00;
            }
            client.Send(ResultData, ResultData.Length, clientIP);
            Console.WriteLine("LedCalibration in progress..");
            sw.Restart();
            sw.Stop();

        }

        private void GiveClockCalibStatus(ref UdpClient client, ref IPEndPoint clientIP)
        {
            // Waits while clockcalibStatus is InProgress, up to the point where Elapsed.Seconds
            // exceeds 20 (21 whole seconds). It then sends 84 00 00 on Success, or 84 with
            // resultStatus on Failure.
            clientIP.Port = m_portResponse;
            sw.Reset();
            sw.Start();
            while (clockcalibStatus == ClockCalibStatus.InProgress)
            {
                if (sw.Elapsed.Seconds > 20)
                    break;
            }
            if (clockcalibStatus == ClockCalibStatus.Failure)
            {
                if (!IsViewAvailable)
                {
                    resultStatus = StatusByte.FAIL_NOVIEW_AVAILABLE;
                }
                ResultData = new byte[3];
                ResultData[0] = 0x84;
                ResultData[1] = (byte)(resultStatus);
                ResultData[2] = 0x00;
            }
            else if (clockcalibStatus == ClockCalibStatus.Success)
            {
                ResultData = new byte[3];
                ResultData[0] = 0x84;
                ResultData[1] = (byte)StatusByte.PASS;
                ResultData[2] = 0x00;
            }
            client.Send(ResultData, ResultData.Length, clientIP);
            Console.WriteLine("Calibration in progress..");
            sw.Restart();
            sw.Stop();

        }
        /// <summary>
        /// Written outside this class; read by PLAY, STOP, LOAD_CONFIG and clock calibration.
        /// </summary>
        public State state;
        /// <summary>
        /// Runs on the status thread started for CONNECT and sends one reply coded 99. The status
        /// is FAIL_NOTCONNECTED when is_TargetConnected is false, PASS when isconnected is true,
        /// and FAIL otherwise.
        /// </summary>
        private void GiveConnectionStatus(ref UdpClient client, ref IPEndPoint clientIP)
        {
            clientIP.Port = m_portResponse;


            sw.Reset();
            sw.Start();
            // Spins with no time limit. The stopwatch is started but not checked, so only
            // is_connecting turning false or the Abort in ProcessData ends the wait.
            while (is_connecting)
            {
                
            }
            // wait here for connection status;

            if (!is_TargetConnected)
            {
                ResultData = new byte[3];
                ResultData[0] = 0x99;
                ResultData[1] = (byte)StatusByte.FAIL_NOTCONNECTED;
                ResultData[2] = 0x00;
            }
            else if(isconnected)
            {
                ResultData = new byte[3];
                ResultData[0] = 0x99;
                ResultData[1] = (byte)StatusByte.PASS;
                ResultData[2] = 0x00;
            }
            else
            {
                ResultData = new byte[3];
                ResultData[0] = 0x99;
                ResultData[1] = (byte)StatusByte.FAIL;
                ResultData[2] = 0x00;
            }
            client.Send(ResultData, ResultData.Length, clientIP);
            Console.WriteLine("Calibration in progress..");
            sw.Restart();
            sw.Stop();

        }


        public void update_UDPStatus()
        {

        }
    }
}
