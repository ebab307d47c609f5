/*
 * Console entry point. It prints a banner, asks for the host IP and binds the UDP listener. On
 * success it hands control to the receive loop, which keeps logging packets to files until the
 * process is ended. If the bind fails, it prints a message and exits.
 */
using System;

namespace UDPTransferTool
{
    class Program
    {
        static void Main(string[] args)
        {
            // The shared instance holds the socket and the typed address, so the calls below must
            // run on it in this order.
            UDPTransferClass receivedata = UDPTransferClass.Instance;
            bool status = false;
            
           

            Console.Title = "UDPTransfertool";
            
            Console.WriteLine("********************************************************************************");
            Console.WriteLine("                             UDP TRANSFER TOOL                                  ");
            Console.WriteLine("UDP PORT NUMBER : 50007                                                         ");
            Console.WriteLine("VERSION         : 0.3                                                           ");
            Console.WriteLine("********************************************************************************");
            // Keeps prompting until the input has four dot-separated parts; Enable parses the
            // stored text next.
            receivedata.getIP_Address();

            /**************************enabling udp transfer connection****************************/

            status = receivedata.Enable();
            
            /**************************************************************************************/
            /*if udp established store data sent by PC and COP to this IP */

            if (status == true)
            {

               // Its session loop is unconditional, so Main does not end normally on this path.
               receivedata.ReceiveData();

            }

            else
            {
                Console.WriteLine("Unable to connect");
            }
        }
    }
}
