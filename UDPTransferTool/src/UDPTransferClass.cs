/*
 * Receives ASCII-hex sample packets on UDP port 50007 and writes each decoded packet, with a time
 * stamp, as a tab-separated line in a text file the user names. One shared instance keeps the
 * socket, the host address and the latest decoded samples in fields. getIP_Address stores the
 * typed address, Enable binds the port and connects to that address, and ReceiveData then runs
 * sessions forever. In each session ReceiveData polls the queued byte count and calls
 * ReceiveRawData to decode one datagram into the samples field, then formats it. Escape closes the
 * socket and the file, and the next session binds again.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text.RegularExpressions;

namespace UDPTransferTool
{
    class UDPTransferClass
    {
        private Thread mReceiverThread = null;    // udp receiver thread
        private ThreadStart m_threadDelegate = null;        // c# thread delagate for receiver thread   
        private bool status = true;                 //check whether object 
        private bool ipstatus = true;
        /// <summary>
        /// The last datagram taken from the socket; each ReceiveRawData call overwrites it.
        /// </summary>
        byte[] receivedBytes = null;
        string packetsize = null;
        string path = null;
        string filename = null;
        private int bytesAvailable;
        /// <summary>
        /// Text typed in getIP_Address; that method only counts its dot-separated parts, and Enable
        /// parses it as an address.
        /// </summary>
        private string clientIPString;

        /// <summary>
        /// Decoded values of the latest packet, written by ReceiveRawData and read by ReceiveData
        /// right after; null means the packet did not decode.
        /// </summary>
        private int[] samples=null;

        /// <summary>
        /// True between Enable and Disable; ReceiveData rebinds only when it is false, and Disable
        /// closes only when it is true, so a second Disable does nothing.
        /// </summary>
        public bool UDPClientEnabled = false;
        private UdpClient udprawdataClient = null;
        /// <summary>
        /// Starts as any address on port 4001; Enable replaces it with the typed address and port
        /// 0, and each Receive overwrites it with the sender's endpoint.
        /// </summary>
        System.Net.IPEndPoint clientIP = new System.Net.IPEndPoint(IPAddress.Any, 4001);
        private int m_rawdataPort = 50007;

        /// <summary>
        /// Built once when the class is first used; every caller shares its fields, the socket
        /// included.
        /// </summary>
        static readonly UDPTransferClass m_instance = new UDPTransferClass();
        public static UDPTransferClass Instance {
            get { return m_instance; }
        }
        
        public void getIP_Address()
        {
            // After the first rejected input ipstatus stays false, so every later prompt,
            // including those from Enable, asks for a valid address.
            if (ipstatus)
            {
                Console.Write("Enter your Host IP Address: ");
            }
            else
            {
                Console.Write("Enter valid Host IP Address: ");
            }
            clientIPString = Console.ReadLine();
            /****************Split IP Address If number of parts is not 4 then its wrong IP****************/

            string[] split = clientIPString.Split('.');
            // For example "10.0.0" splits into three parts and asks again, while "a.b.c.d" passes
            // here and is rejected later by Enable; each retry recurses instead of looping.
            if (split.Length != 4)
            {
                ipstatus = false;
                getIP_Address();
            }
        }

        /*************************************************************************************/

        //Initializes the connection and binds the UDP 

        public bool Enable()
        {
            // The flag is set before the bind, so Disable on the retry path below, or after a
            // session, closes the socket made here.
            UDPClientEnabled = true;
            status = true;
            try
            {

                // Binds local port 50007 on all interfaces; if the port is already taken the
                // constructor throws and the catch makes Enable return false.
                udprawdataClient = new UdpClient(m_rawdataPort);
                IPAddress testClientIP = IPAddress.Any;
                bool testIPisvalid = IPAddress.TryParse(clientIPString, out testClientIP);
                if (testIPisvalid == true)
                {
                    // Connect records this address, with port 0, as the client's default remote
                    // host.
                    clientIP = new IPEndPoint(testClientIP, 0);

                    udprawdataClient.Connect(clientIP);

                                  
                }
                else
                {
                    // An unparsable address prompts again, closes the socket just bound so the
                    // port is free, and recurses. Because status is a field, the inner call's
                    // result is what this call returns.
                    ipstatus = false;
                    getIP_Address();
                    Disable();
                    Enable();
                }
                
            }
            catch (Exception e)
            {
                // Any failure here, the bind included, is printed with the method name and turns
                // the result false; called from Main, the program then prints "Unable to connect"
                // and ends.
                Console.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "Exception Msg:" + e.ToString());
                status = false;
            }
            return status;
        }


        /*************************************************************************************/

        //Closes the UDP connection
        public void Disable()
        {
            try
            {
                if (UDPClientEnabled == true)
                {
                    // The flag is cleared before Close, so even if Close throws, the next
                    // ReceiveData session still calls Enable again.
                    UDPClientEnabled = false;

                    udprawdataClient.Close();
                    
                }
            }
            catch (Exception)
            {
                System.Console.Write("\nUDP Connection is not properly closed");
            }

        }

        /*************************************************************************************/
        public void ReceiveData()
        {

            int cnt = 0;

            // Each pass is one session with its own file; nothing leaves this loop, so the program
            // runs until the process is ended.
            while (true)
            {
                /*********************************************************************************/

                path = Directory.GetCurrentDirectory();
                // The count restarts at zero for each new file.
                cnt = 0;

                Console.Write("\nEnter the File Name to store the Data received : ");
                filename = Console.ReadLine();

                // Only ASCII letters, digits and spaces match, and the length checks below keep
                // names between 1 and 168 characters, so no separator or dot reaches the path.
                Regex r = new Regex(@"^[a-zA-Z0-9 ]*$");

                while (!r.IsMatch(filename) || filename.Length>168 || filename.Length<1)
                {
                    Console.Write("Enter a valid filename : ");
                    filename = Console.ReadLine();
                }

                // The start time is appended to the name. For example, "run1" started at 14:05:09
                // becomes the file "run1 14 05 09 PM" (HH is the 24-hour clock), with no extension.
                string name = filename + " " + DateTime.Now.ToString("HH mm ss tt");
                // Creates or overwrites the file in the working directory before Enter is pressed,
                // so a session that receives nothing still leaves an empty file.
                StreamWriter writer = new StreamWriter(path + "\\" + name);
                
                /**********************************************************************************/

                System.Console.WriteLine("\nPress ENTER KEY to receive data and write in a current file");
                while(!(Console.KeyAvailable && Console.ReadKey(true).Key == ConsoleKey.Enter));
                // The wait above spins on KeyAvailable and drops other keys. In the first session
                // the socket is already bound, so datagrams sent meanwhile may queue and be
                // counted.
                System.Console.WriteLine("\nPress ESCAPE KEY to Stop and Close current file\n");

                // The first session reuses the socket bound in Main; later sessions find it closed
                // by the previous Disable and bind it again.
                if (UDPClientEnabled == false && Enable() == false)
                {
                    // The port could not be bound again, for example because another program holds
                    // it: this session ends with an empty file and the next one tries again.
                    Disable();
                    System.Console.WriteLine("Unable to connect");
                    writer.Close();
                    continue;
                }

                // The loop polls instead of blocking in Receive, so Escape is checked between
                // packets; with no data it just spins and reprints the count.
                while (!(Console.KeyAvailable && Console.ReadKey(true).Key == ConsoleKey.Escape))
                {
                    string record=null;

                    // ReceiveRawData is called only when bytes are queued, so its Receive does not
                    // block the key check.
                    bytesAvailable = RawDataClientIsAvailable();
                    if (bytesAvailable > 0)
                    {
                        ReceiveRawData();
                        // A packet that did not decode is neither counted nor written.
                        if (samples == null)
                            continue;
                        cnt++;

                        // samples holds this packet's values. Its length (1, 2, 4 or 8) selects the
                        // column layout.
                        if (samples.Length == 1)
                        {
                             // For example, one sample of 300 received at 14:05:09 writes "300", a
                             // tab and "14:05:09 PM".
                             record = samples[0]+"\t"+ DateTime.Now.ToString("HH:mm:ss tt");
                        }

                        if (samples.Length == 2)
                        {
                             // Two samples are followed by two tabs before the time.
                             record = samples[0] + "\t" + samples[1] + "\t\t" + DateTime.Now.ToString("HH:mm:ss tt");
                        }

                        if (samples.Length == 4)
                        {
                             record = samples[0] + "\t" + samples[1] + "\t" + 
                                samples[2] + "\t" + samples[3] + "\t" + DateTime.Now.ToString("HH:mm:ss tt");
                        }

                        if (samples.Length == 8)
                        {
                             record = samples[0] + "\t" + samples[1] + "\t" + samples[2] + "\t" + samples[3] + "\t" +
                                        samples[4] + "\t" + samples[5] + "\t" + samples[6] + "\t" + samples[7] + "\t" +
                                        DateTime.Now.ToString("HH:mm:ss tt");
                        }
                        // The carriage return rewrites the same console line with the running
                        // count.
                        System.Console.Write("\rReceived Packet Count: " + cnt.ToString());
                        writer.WriteLine(record);
                    }
                    else
                    {
                        System.Console.Write("\rReceived Packet Count: " + cnt.ToString());
                    }
                }

                // Closing the socket means datagrams sent between sessions are not queued; the
                // next session binds the port again.
                Disable();
                System.Console.Write("\nCurrent file closed \n");
                // Closing flushes the buffered lines into the file.
                writer.Close();


                /*********************************************************************************/
            }
        }

        /****************************************************************************************/
       
        //Indicates whether data is available on the networkstream
        
        public int RawDataClientIsAvailable()
        {
            // Bytes waiting in the socket's receive buffer; zero means a Receive call would wait.
            return udprawdataClient.Available;
        }


        /*************************************************************************************/

        //Receive Raw data from HOST on the network stream.
       
            public void ReceiveRawData()
        {       
            byte[] hexvalue=null;
            // Cleared first, so any path that does not decode, the catch included, leaves null for
            // ReceiveData.
            samples = null;
            try
            {
                // Takes one whole datagram and overwrites clientIP with its sender.
                receivedBytes = udprawdataClient.Receive(ref clientIP);
                packetsize = Convert.ToString(receivedBytes.Length);
                if (receivedBytes.Length != 0)
                {
                    // Each byte becomes one character; bytes above 127 come out as '?', which then
                    // fails hex parsing.
                    string receivedData = Encoding.ASCII.GetString(receivedBytes);
                    // Only packets starting with "F0" are decoded, and characters 2 to 9 of the
                    // header are not read. A one-byte datagram makes Substring throw, which the
                    // catch turns into a null result.
                    if (receivedData.Substring(0,2) == "F0")
                    {
                    // The packet length encodes the sample count. There is a 10-character header,
                    // then 8 hex characters per sample, so 10 + 8n gives 18, 26, 42 and 74 for n =
                    // 1, 2, 4 and 8. Any other length leaves samples null.
                    if (receivedBytes.Length == 18)
                    {
                        hexvalue = new byte[4];
                        samples = new int[1];
                        hexvalue[0] = Convert.ToByte(receivedData.Substring(10, 2), 16);
                        hexvalue[1] = Convert.ToByte(receivedData.Substring(12, 2), 16);
                        hexvalue[2] = Convert.ToByte(receivedData.Substring(14, 2), 16);
                        hexvalue[3] = Convert.ToByte(receivedData.Substring(16, 2), 16);
                        // The four bytes are packed big-endian into one int. For example, hex
                        // "0000012C" gives bytes 00 00 01 2C, so 1×256 + 44 = 300. A first byte of
                        // 0x80 or more sets the sign bit, so "FFFFFFFF" gives -1.
                        samples[0] = (hexvalue[0] << 24) + (hexvalue[1] << 16) + (hexvalue[2] << 8) + hexvalue[3];
                    }
                    if (receivedBytes.Length == 26)
                    {
                        hexvalue = new byte[8];
                        samples = new int[2];
                        hexvalue[0] = Convert.ToByte(receivedData.Substring(10, 2), 16);
                        hexvalue[1] = Convert.ToByte(receivedData.Substring(12, 2), 16);
                        hexvalue[2] = Convert.ToByte(receivedData.Substring(14, 2), 16);
                        hexvalue[3] = Convert.ToByte(receivedData.Substring(16, 2), 16);
                        hexvalue[4] = Convert.ToByte(receivedData.Substring(18, 2), 16);
                        hexvalue[5] = Convert.ToByte(receivedData.Substring(20, 2), 16);
                        hexvalue[6] = Convert.ToByte(receivedData.Substring(22, 2), 16);
                        hexvalue[7] = Convert.ToByte(receivedData.Substring(24, 2), 16);
                        // Sample k comes from characters 10 + 8k to 17 + 8k, packed the same way
                        // as in the single-sample case.
                        samples[0] = (hexvalue[0] << 24) + (hexvalue[1] << 16) + (hexvalue[2] << 8) + hexvalue[3];
                        samples[1] = (hexvalue[4] << 24) + (hexvalue[5] << 16) + (hexvalue[6] << 8) + hexvalue[7];
                    }
                    if (receivedBytes.Length == 42)
                    {
                        hexvalue = new byte[16];
                        samples = new int[4];
                        hexvalue[0] = Convert.ToByte(receivedData.Substring(10, 2), 16);
                        hexvalue[1] = Convert.ToByte(receivedData.Substring(12, 2), 16);
                        hexvalue[2] = Convert.ToByte(receivedData.Substring(14, 2), 16);
                        hexvalue[3] = Convert.ToByte(receivedData.Substring(16, 2), 16);
                        hexvalue[4] = Convert.ToByte(receivedData.Substring(18, 2), 16);
                        hexvalue[5] = Convert.ToByte(receivedData.Substring(20, 2), 16);
                        hexvalue[6] = Convert.ToByte(receivedData.Substring(22, 2), 16);
                        hexvalue[7] = Convert.ToByte(receivedData.Substring(24, 2), 16);
                        hexvalue[8] = Convert.ToByte(receivedData.Substring(26, 2), 16);
                        hexvalue[9] = Convert.ToByte(receivedData.Substring(28, 2), 16);
                        hexvalue[10] = Convert.ToByte(receivedData.Substring(30, 2), 16);
                        hexvalue[11] = Convert.ToByte(receivedData.Substring(32, 2), 16);
                        hexvalue[12] = Convert.ToByte(receivedData.Substring(34, 2), 16);
                        hexvalue[13] = Convert.ToByte(receivedData.Substring(36, 2), 16);
                        hexvalue[14] = Convert.ToByte(receivedData.Substring(38, 2), 16);
                        hexvalue[15] = Convert.ToByte(receivedData.Substring(40, 2), 16);
                        samples[0] = (hexvalue[0] << 24) + (hexvalue[1] << 16) + (hexvalue[2] << 8) + hexvalue[3];
                        samples[1] = (hexvalue[4] << 24) + (hexvalue[5] << 16) + (hexvalue[6] << 8) + hexvalue[7];
                        samples[2] = (hexvalue[8] << 24) + (hexvalue[9] << 16) + (hexvalue[10] << 8) + hexvalue[11];
                        samples[3] = (hexvalue[12] << 24) + (hexvalue[13] << 16) + (hexvalue[14] << 8) + hexvalue[15];
                 
                    }
                    if (receivedBytes.Length == 74)
                    {
                        hexvalue = new byte[32];
                        samples = new int[8];
                        hexvalue[0] = Convert.ToByte(receivedData.Substring(10, 2), 16);
                        hexvalue[1] = Convert.ToByte(receivedData.Substring(12, 2), 16);
                        hexvalue[2] = Convert.ToByte(receivedData.Substring(14, 2), 16);
                        hexvalue[3] = Convert.ToByte(receivedData.Substring(16, 2), 16);
                        hexvalue[4] = Convert.ToByte(receivedData.Substring(18, 2), 16);
                        hexvalue[5] = Convert.ToByte(receivedData.Substring(20, 2), 16);
                        hexvalue[6] = Convert.ToByte(receivedData.Substring(22, 2), 16);
                        hexvalue[7] = Convert.ToByte(receivedData.Substring(24, 2), 16);
                        hexvalue[8] = Convert.ToByte(receivedData.Substring(26, 2), 16);
                        hexvalue[9] = Convert.ToByte(receivedData.Substring(28, 2), 16);
                        hexvalue[10] = Convert.ToByte(receivedData.Substring(30, 2), 16);
                        hexvalue[11] = Convert.ToByte(receivedData.Substring(32, 2), 16);
                        hexvalue[12] = Convert.ToByte(receivedData.Substring(34, 2), 16);
                        hexvalue[13] = Convert.ToByte(receivedData.Substring(36, 2), 16);
                        hexvalue[14] = Convert.ToByte(receivedData.Substring(38, 2), 16);
                        hexvalue[15] = Convert.ToByte(receivedData.Substring(40, 2), 16);
                        hexvalue[16] = Convert.ToByte(receivedData.Substring(42, 2), 16);
                        hexvalue[17] = Convert.ToByte(receivedData.Substring(44, 2), 16);
                        hexvalue[18] = Convert.ToByte(receivedData.Substring(46, 2), 16);
                        hexvalue[19] = Convert.ToByte(receivedData.Substring(48, 2), 16);
                        hexvalue[20] = Convert.ToByte(receivedData.Substring(50, 2), 16);
                        hexvalue[21] = Convert.ToByte(receivedData.Substring(52, 2), 16);
                        hexvalue[22] = Convert.ToByte(receivedData.Substring(54, 2), 16);
                        hexvalue[23] = Convert.ToByte(receivedData.Substring(56, 2), 16);
                        hexvalue[24] = Convert.ToByte(receivedData.Substring(58, 2), 16);
                        hexvalue[25] = Convert.ToByte(receivedData.Substring(60, 2), 16);
                        hexvalue[26] = Convert.ToByte(receivedData.Substring(62, 2), 16);
                        hexvalue[27] = Convert.ToByte(receivedData.Substring(64, 2), 16);
                        hexvalue[28] = Convert.ToByte(receivedData.Substring(66, 2), 16);
                        hexvalue[29] = Convert.ToByte(receivedData.Substring(68, 2), 16);
                        hexvalue[30] = Convert.ToByte(receivedData.Substring(70, 2), 16);
                        hexvalue[31] = Convert.ToByte(receivedData.Substring(72, 2), 16);
                        samples[0] = (hexvalue[0] << 24) + (hexvalue[1] << 16) + (hexvalue[2] << 8) + hexvalue[3];
                        samples[1] = (hexvalue[4] << 24) + (hexvalue[5] << 16) + (hexvalue[6] << 8) + hexvalue[7];
                        samples[2] = (hexvalue[8] << 24) + (hexvalue[9] << 16) + (hexvalue[10] << 8) + hexvalue[11];
                        samples[3] = (hexvalue[12] << 24) + (hexvalue[13] << 16) + (hexvalue[14] << 8) + hexvalue[15];
                        samples[4] = (hexvalue[16] << 24) + (hexvalue[17] << 16) + (hexvalue[18] << 8) + hexvalue[19];
                        samples[5] = (hexvalue[20] << 24) + (hexvalue[21] << 16) + (hexvalue[22] << 8) + hexvalue[23];
                        samples[6] = (hexvalue[24] << 24) + (hexvalue[25] << 16) + (hexvalue[26] << 8) + hexvalue[27];
                        samples[7] = (hexvalue[28] << 24) + (hexvalue[29] << 16) + (hexvalue[30] << 8) + hexvalue[31];
                    }

                    }

                }
            }
            catch (Exception e)
            {
                // A non-hex character makes Convert.ToByte throw; the message is printed and the
                // packet is dropped with samples null.
                Console.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "Exception Msg:" + e.ToString());
                samples = null;
            }
        }


    }    
}
