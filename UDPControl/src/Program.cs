/*
 * Prints a banner and a reference of hex command formats for a console tool that sends byte
 * commands over UDP, then asks for the host IPv4 address and opens the sockets. If the sockets
 * open, it hands control to an endless command loop; otherwise it prints a failure message and
 * exits.
 */
using System;
using System.Net.Sockets;


namespace UDPControl
{
    internal class MainClass
    {
        private static void Main(string[] args)
        {
            Console.Title = "UDPControllertool";
            // All socket and address state lives in this one shared instance, and the calls below
            // must run in this order on it.
            UDPClass udpclient = UDPClass.Instance;
            Console.WriteLine("********************************************************************************");
            Console.WriteLine("                             UDP CONTROLLER TOOL                                \n");
            Console.WriteLine("COMMAND PORT NUMBER  : 50001                                                    ");
            Console.WriteLine("RESPONSE PORT NUMBER : 50002                                                    ");
            Console.WriteLine("VERSION              : 0.2                                                      ");
            Console.WriteLine("********************************************************************************");
            Console.WriteLine("CONNECT :        0A 00                        Ex:0A 00 \n");
            Console.WriteLine("DISCONNECT :     0B 00                        Ex:0B 00 \n");
            Console.WriteLine("OPENVIEW:        0C 00                        Ex:0C 00 \n");
            Console.WriteLine("LOADCONFIG:      0D 00                        Ex:0D 00 \n");
            Console.WriteLine("READ :           00 01 <reg address>          Ex:00 01 40 \n");
            Console.WriteLine("WRITE:           01 03 <reg address> <Value>  Ex:01 03 41 00 01 \n");
            Console.WriteLine("RUN:             02 00                        Ex:02 00 \n");
            Console.WriteLine("STOP:            03 00                        Ex:03 00 \n");
            Console.WriteLine("RAW DATA:        06 01 <ON/OFF>               Ex:06 01 01 (or) 06 01 00 \n");
            Console.WriteLine("********************************************************************************");
            // This must run before Enable, because Enable parses the address string that this call
            // stores.
            udpclient.Get_IpAddress();
            bool connection = udpclient.Enable();
            // SendCommand loops forever and only ends with the process.
            if (connection)
                udpclient.SendCommand();
            else
                Console.WriteLine("Unable to connect");
            
        }
    }
}
