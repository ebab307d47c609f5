/*
 * Holds one shared pair of UDP sockets that talk to a single host: commands go out to the host's
 * port 50001 and replies arrive on local port 50002. Get_IpAddress reads the host address from the
 * console, and Enable parses it, binds the receiver and connects the sender, asking again until
 * the address parses. SendCommand then repeats a cycle: it turns a typed line of two-digit hex
 * bytes into one datagram, sends it, waits for a single reply, prints any list of configuration
 * file names the reply carries, and prints a status message chosen by the reply's second byte.
 * Disable closes both sockets.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;

namespace UDPControl
{
    class UDPClass
    {
        public static UDPClass Instance
        {
            get { return m_instance; }
        }
        /// <summary>
        /// Only the number of dot-separated parts is checked here; "10.0.1" has three parts and
        /// prompts again recursively, while the content of each part is checked later by Enable's
        /// TryParse. After the first failure, ipstatus stays false, so later prompts use the
        /// "valid" wording.
        /// </summary>
        public void Get_IpAddress()
        {
            // Set at each prompt so that Disable will close the sockets Enable makes next.
            UDPClientEnabled = true;
            string[] ipstring;
            if (ipstatus == true )
                Console.Write("Enter your Host IP Address: ");
            else
                Console.Write("Enter valid Host IP Address: ");
            clientIPString = Console.ReadLine();
           ipstring = clientIPString.Split('.');
           if (ipstring.Length != 4)
           {
               ipstatus = false;
               Get_IpAddress();
           }
        }
        /// <summary>
        /// Returns is_connected. When the address does not parse, it asks again, closes the sockets
        /// it just made, and calls itself; the outer call then returns whatever the inner call left
        /// in is_connected.
        /// </summary>
        public bool Enable()
        {
            try
            {
                udpSender = new UdpClient();
                // If another socket already holds local port 50002, binding throws, and the catch
                // below prints the error and returns false.
                udpReceiver = new UdpClient(m_receivePort);
                // The tool answers a calibration command after up to 20 seconds; a reply that takes
                // longer than this counts as not received.
                udpReceiver.Client.ReceiveTimeout = 30000;
                IPAddress ip = IPAddress.Any;
                bool valid_ip = IPAddress.TryParse(clientIPString, out ip);
                if (valid_ip)
                {
                    gestsendIP = new IPEndPoint(IPAddress.Parse(clientIPString), m_cmdPort);
                    udpSender.Connect(gestsendIP);
                    gestreceiveIP = new IPEndPoint(IPAddress.Parse(clientIPString), 0);
                    udpReceiver.Connect(gestreceiveIP);
                    is_connected = true;
                }
                else
                {
                    ipstatus = false;
                    Get_IpAddress();
                    // UDPClientEnabled was set to true again by the prompt above, so this closes
                    // the two sockets made earlier in this call before the retry creates new ones.
                    Disable();
                    Enable();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().Name + "Exception Msg:" + e.ToString());
                is_connected = false;
            }
            return is_connected;
        }
        /// <summary>
        /// The flag check means the sockets are closed at most once after each Get_IpAddress call.
        /// An exception from Close is reported on the console and not rethrown.
        /// </summary>
        public void Disable()
        {
            try
            {
                if (UDPClientEnabled)
                {
                    UDPClientEnabled = false;
                    udpSender.Close();
                    udpReceiver.Close();
                }
            }
            catch (Exception)
            {
                Console.Write("\nUDP Connection is not properly closed \n" );
            }

        }
        /// <summary>
        /// Each value is the character length of n hex pairs with one separator between pairs, 3n-1
        /// characters: two pairs give 5, and five pairs such as "01 03 41 00 01" give 14.
        /// </summary>
        public enum StringLength
        {
            None = 0,
            Five = 5,
            Eight = 8,
            Eleven = 11,
            Fourteen = 14
        }

        /// <summary>
        /// Replaced with a new array for each line that parses, then sent as a whole.
        /// </summary>
        private byte[] Command = null;
        /// <summary>
        /// Selects which prompt wording Get_IpAddress prints.
        /// </summary>
        private bool ipstatus = true;
        private bool is_connected = false;
        /// <summary>
        /// Set by Get_IpAddress and cleared by Disable, so that Disable closes only sockets that
        /// Enable created after the last prompt.
        /// </summary>
        public bool UDPClientEnabled = false;
        public StringLength len = StringLength.None;
        UdpClient udpSender = null;
        /// <summary>
        /// This initial endpoint is replaced in Enable before any send.
        /// </summary>
        IPEndPoint gestsendIP = new IPEndPoint(IPAddress.Any, 4001);
        private int m_cmdPort = 50001; // cmd/response sends to port 50001
        UdpClient udpReceiver = null;
        IPEndPoint gestreceiveIP = new IPEndPoint(IPAddress.Any, 50002);
        private int m_receivePort = 50002; // cmd/response receives on port 50002
        private string clientIPString = "";

        /// <summary>
        /// Needs a successful Enable first, because it uses both sockets directly. Empty lines,
        /// unknown lengths, bad hex and missed replies all go back to the prompt without sending or
        /// printing a status.
        /// </summary>
        public void SendCommand()
        {
            while (true)
            {
                string commandbyte;
                string hex;
                string[] stringSeparators;
              
                Console.Write("\nEnter your command : ");
                commandbyte = Console.ReadLine();
                if (commandbyte != "")
                {
                    // Only the length is checked, so any separator character is accepted between
                    // byte pairs; non-hex digits make Convert.ToByte throw, and the command is
                    // rejected.
                    try
                    {
                        // Byte k is read from characters 3k and 3k+1, so "0A 00" yields 0x0A and
                        // 0x00.
                        switch (commandbyte.Length)
                        {
                            case (int)StringLength.Five:
                                Command = new byte[2];
                                Command[0] = Convert.ToByte(commandbyte.Substring(0, 2),16);
                                Command[1] = Convert.ToByte(commandbyte.Substring(3, 2),16);
                                break;
                            case (int)StringLength.Eight:
                                Command = new byte[3];
                                Command[0] = Convert.ToByte(commandbyte.Substring(0, 2),16);
                                Command[1] = Convert.ToByte(commandbyte.Substring(3, 2),16);
                                Command[2] = Convert.ToByte(commandbyte.Substring(6, 2),16);
                                break;
                            case (int)StringLength.Eleven:
                                Command = new byte[4];
                                Command[0] = Convert.ToByte(commandbyte.Substring(0, 2),16);
                                Command[1] = Convert.ToByte(commandbyte.Substring(3, 2),16);
                                Command[2] = Convert.ToByte(commandbyte.Substring(6, 2),16);
                                Command[3] = Convert.ToByte(commandbyte.Substring(9, 2),16);
                                break;
                            case (int)StringLength.Fourteen:
                                Command = new byte[5];
                                Command[0] = Convert.ToByte(commandbyte.Substring(0, 2),16);
                                Command[1] = Convert.ToByte(commandbyte.Substring(3, 2),16);
                                Command[2] = Convert.ToByte(commandbyte.Substring(6, 2),16);
                                Command[3] = Convert.ToByte(commandbyte.Substring(9, 2),16);
                                Command[4] = Convert.ToByte(commandbyte.Substring(12, 2),16);
                                break;
                            default:
                                Console.WriteLine("Invalid command");
                                continue;
                        }
                    }
                    catch (Exception e) when (e is FormatException || e is ArgumentException)
                    {
                        // A pair that is not two hex digits, such as "0G" or "-1".
                        Console.WriteLine("Invalid command");
                        continue;
                    }
                    // The sender is connected, so the datagram goes to the host's port 50001.
                    udpSender.Send(Command, Command.Length);
                    // This array is only a placeholder; a successful Receive replaces it with the
                    // datagram it read.
                    byte[] Reponse = new byte[5];
                    try
                    {
                        // Receive also overwrites gestreceiveIP with the address and port that the
                        // reply came from.
                        Reponse = udpReceiver.Receive(ref gestreceiveIP);
                    } 
                    catch
                    {
                        // A timeout after the 30-second ReceiveTimeout raises an exception; this
                        // and any other receive failure skip the status output for this command.
                        Console.WriteLine("response not received");
                        continue;
                    }
                    // BitConverter writes uppercase pairs joined by '-', which become spaces, so
                    // byte i starts at character 3i. For example, bytes 95 00 01 become "95 00
                    // 01", where the first byte is at 0 and the second at 3.
                    hex = BitConverter.ToString(Reponse).Replace("-", " ");

                    string result = hex.Substring(0, 2);
                    if (result == "95")
                    {
                        Console.WriteLine("Response Data      : " + hex);
                       
                    }
                    stringSeparators = new string[] { "\r\n" };

                    if (result == "95")
                    {
                        // The file names start after the first three bytes. For example, a reply
                        // of 95 00 xx followed by the text "a\r\nb" lists "a" and "b"; text ending
                        // in "\r\n" adds an empty last entry.
                        byte[] fileData = new byte[Reponse.Length - 3 ];

                        for (int j = 0; j < Reponse.Length - 3; j++)
                        {
                            fileData[j] = Reponse[j + 3];
                        }
                        string onlyFileName = System.Text.Encoding.UTF8.GetString(fileData);
                        String[] printfile = onlyFileName.Split(stringSeparators, System.StringSplitOptions.None);

                        Console.WriteLine("\n\nList of Configuration Files : \n\n");
                        for (int m = 0; m < printfile.Length; m++)
                        {
                            Console.WriteLine((m + 1) + " )" + printfile[m]);
                        }
                        

                    }
                    // The second reply byte is the status code. Codes that match none of the
                    // checks below print nothing.
                    string res = hex.Substring(3, 2);
                    if (res == "00")
                        Console.WriteLine("Success");
                    else if (res == "01")
                        Console.WriteLine("Failure");
                    else if (res == "02")
                        Console.WriteLine("Calibration Failed");
                    else if (res == "03")
                        Console.WriteLine("Calibration Failed");

                    if (res == "04")
                        Console.WriteLine("No View is available");

                    if (res == "05")
                        Console.WriteLine("Cannot Play, Already in Play state");

                    if (res == "06")
                        Console.WriteLine("Cannot Stop, Already in Stop state");

                    if (res == "07")
                        Console.WriteLine("Cannot Calibrate, Not in Stop state");

                    if (res == "08")
                        Console.WriteLine("Reset is must for clock calibration");

                    if (res == "09")
                        Console.WriteLine("Not Applicable");

                    // These comparisons use uppercase letters because BitConverter.ToString emits
                    // uppercase hex digits.
                    if (res == "0A")
                        Console.WriteLine("Invalid Command");

                    if (res == "0B")
                        Console.WriteLine("Already Connected");

                    if (res == "1A")
                        Console.WriteLine("Already DisConnected");

                    if (res == "0C")
                        Console.WriteLine("Open Failed or View Already Opened");

                    if (res == "0D")
                        Console.WriteLine("Load Configuration Failed");

                    if (res == "0E")
                        Console.WriteLine("Invalid Parameter");

                    if (res == "0F")
                        Console.WriteLine("Gesture Algorithm Plugin removed or not found");

                    if (res == "A0")
                        Console.WriteLine("Views Plugin removed or not found");

                    if (res == "B0")
                        Console.WriteLine("Load Configuration file not found or Invalid");

                    if (res == "C0")
                        Console.WriteLine("Failed..Please Connect the device.");

                    // This status only asks the user to send a load-config command that picks one
                    // of the files listed above.
                    if (res == "D0")
                        Console.WriteLine("\n\nEnter load config command with any of above choice as shown below..\n\n  Eg.,0D 01 (01/02/03...)choice ");

                    if (res == "E0")
                        Console.WriteLine("Failed..No Config files available");

                    if (res == "F0")
                        Console.WriteLine("Failed..Connect device to Write/Read Register");

                    if (res == "1B")
                        Console.WriteLine("Load Configuration Failed, Not in Stop State");

                    if (res == "1C")
                        Console.WriteLine("Connection Failed, Target Hardware Not Found");
                }
                hex = "";
                commandbyte = "";
                continue;
            }
        }
        /// <summary>
        /// Created once, when the class is first used, and returned by Instance.
        /// </summary>
        static readonly UDPClass m_instance = new UDPClass();

    }
}
