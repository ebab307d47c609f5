// Remote control end to end: the real tool (Program.Main on its own STA thread, as MainWindowTests
// starts it) with its UDP checkbox on and the UDP Transfer Tool address set to 127.0.0.1 in
// Options, driven with UDPControl's datagrams against the board stand-in; the raw data it streams
// is decoded by UDPTransferTool's class. The tool's default ports (50001, 50002, 50007) are used,
// so this collection runs alone, after the parallel ones ("UDP ports" binds them too); test.sh
// runs it in a test process of its own (the tool starts once per process).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ADUX1020_Tool;
using Analog.Generic;
using Xunit;

namespace Tests
{
    [CollectionDefinition("Remote control", DisableParallelization = true)]
    public class RemoteControlCollection : ICollectionFixture<BoardFixture>
    {
    }

    [Collection("Remote control")]
    public class RemoteControlTests
    {
        /// <summary>
        /// Reflection flags for the main window's private controls and menu items, which the test
        /// clicks as a user would.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly BoardFixture m_board;

        public RemoteControlTests(BoardFixture board)
        {
            m_board = board;
        }

        [Fact]
        public void UdpCommandsDriveTheToolAndItsRawDataIsDecodedByTheTransferTool()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Only when the base directory has no trailing slash does plain concatenation name a
            // folder other than the one Path.Combine finds, so only then are the configs copied.
            if (!bin.EndsWith("/"))
            {
                // As in MainWindowTests: the tool names "<base directory>SampleCfgs\".
                Directory.CreateDirectory(bin + "SampleCfgs");
                // Copies every file of the real SampleCfgs folder into the concatenated path,
                // overwriting copies left by an earlier run.
                foreach (string cfg in Directory.GetFiles(Path.Combine(bin, "SampleCfgs")))
                {
                    File.Copy(cfg, bin + "SampleCfgs/" + Path.GetFileName(cfg), true);
                }
            }
            // Turned off before the entry point is invoked so it is already in force when the tool
            // starts.
            ADPD103_Tool.Properties.Options.Default.AutoUpdate = false;
            // The entry point gets an empty argument array on a thread of its own; WinForms needs
            // a single-threaded apartment, which must be set before Start.
            Thread program = new Thread(() => typeof(MainWindows).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            MainWindows main = null;
            // Polls every 20 ms for up to 3000 tries, about 60 s, until a visible main window
            // appears; OpenForms can throw InvalidOperationException while the UI thread changes
            // it, and that poll is simply retried.
            for (int t = 0; main == null && t < 3000; t++)
            {
                Thread.Sleep(20);
                try
                {
                    main = Application.OpenForms.OfType<MainWindows>().FirstOrDefault(f => f.Visible);
                }
                catch (InvalidOperationException)
                {
                }
            }
            Assert.NotNull(main);

            // The control socket is bound to port 50002, where replies come back; the 60 s receive
            // timeout makes a missing reply throw instead of hanging the test.
            UdpClient control = new UdpClient(new IPEndPoint(IPAddress.Loopback, 50002));
            control.Client.ReceiveTimeout = 60000;
            // Saved because the transfer tool reads its address from standard input; it is put
            // back in finally.
            TextReader oldIn = Console.In;
            UDPTransferTool.UDPTransferClass transfer = UDPTransferTool.UDPTransferClass.Instance;
            try
            {
                // Tools > Options: the UDP Transfer Tool address, OK; then the UDP checkbox.
                ToolStripMenuItem item = (ToolStripMenuItem)typeof(MainWindows).GetField("optionsToolStripMenuItem", Any).GetValue(main);
                // The click is posted with BeginInvoke because the Options dialog is modal; the
                // loop below fills in the address and presses OK from this thread, and that is
                // what ends the posted call.
                IAsyncResult dialog = main.BeginInvoke(new Action(() => item.PerformClick()));
                OptionsWindowClass options = OptionsWindowClass.Instance;
                for (int t = 0; !dialog.IsCompleted && t < 500; t++)
                {
                    Thread.Sleep(20);
                    if (options.Visible)
                    {
                        options.Invoke(new Action(() =>
                        {
                            options.Controls.Find("tb_IpAddress", true)[0].Text = "127.0.0.1";
                            ((Button)options.Controls.Find("btnOk", true)[0]).PerformClick();
                        }));
                    }
                }
                // EndInvoke rethrows any exception raised by the click on the UI thread.
                main.EndInvoke(dialog);
                main.Invoke(new Action(() => ((CheckBox)typeof(MainWindows).GetField("cb_enableUDP", Any).GetValue(main)).Checked = true));
                Assert.Equal(new byte[] { 0x99, 0x00, 0x00 }, Send(control, 0x0A, 0x00));

                // Only log entries after this mark are searched. Worked example: command 0x01 with
                // count 0x03 writes 0x1234 to register 0x1D, which the log shows as "w 1d 1234".
                // Command 0x00 with count 0x01 reads 0x1D back, and its reply carries 0x02 and
                // then the two data bytes 0x12 0x34.
                int mark = m_board.Log().Length;
                Assert.Equal(new byte[] { 0x81, 0x00, 0x00 }, Send(control, 0x01, 0x03, 0x1D, 0x12, 0x34));
                Assert.Contains("> w 1d 1234 < PASS", m_board.Log().Substring(mark));
                Assert.Equal(new byte[] { 0x80, 0x00, 0x02, 0x12, 0x34 }, Send(control, 0x00, 0x01, 0x1D));

                // getIP_Address reads one line from Console.In, so the address is fed through a
                // StringReader.
                Console.SetIn(new StringReader("127.0.0.1\n"));
                transfer.getIP_Address();
                Assert.True(transfer.Enable());
                Assert.Equal(new byte[] { 0x98, 0x00, 0x00 }, Send(control, 0x0C, 0x00));
                Assert.Equal(new byte[] { 0x82, 0x00, 0x00 }, Send(control, 0x02, 0x00));
                // Command 0x06 with argument 0x01 starts the raw-data stream; the same command
                // with 0x00 stops it after the packets are collected.
                Assert.Equal(new byte[] { 0x86, 0x00, 0x00 }, Send(control, 0x06, 0x01, 0x01));
                FieldInfo samples = typeof(UDPTransferTool.UDPTransferClass).GetField("samples", Any);
                List<int[]> packets = new List<int[]>();
                Stopwatch sw = Stopwatch.StartNew();
                // Collects up to five packets within 20 s, polling every 5 ms. Each ReceiveRawData
                // overwrites the private samples array, so it is read right after.
                while (packets.Count < 5 && sw.ElapsedMilliseconds < 20000)
                {
                    if (transfer.RawDataClientIsAvailable() > 0)
                    {
                        transfer.ReceiveRawData();
                        packets.Add((int[])samples.GetValue(transfer));
                    }
                    Thread.Sleep(5);
                }
                Assert.Equal(new byte[] { 0x86, 0x00, 0x00 }, Send(control, 0x06, 0x01, 0x00));
                Assert.Equal(new byte[] { 0x83, 0x00, 0x00 }, Send(control, 0x03, 0x00));
                Assert.Equal(new byte[] { 0x91, 0x00, 0x00 }, Send(control, 0x0B, 0x00));
                // Finger_PPG_default.dcfg (loaded on connect) samples one slot: 4 channel values a packet.
                Assert.Equal(5, packets.Count);
                // Every packet must hold four positive values; a failure message lists them.
                Assert.All(packets, p => Assert.True(p.Length == 4 && p.All(v => v > 0), string.Join(" ", p)));
            }
            finally
            {
                // Runs even after a failed assertion: stdin is restored, the receiver stopped and
                // port 50002 freed. The tool is closed through its Exit menu item, and its thread
                // gets 30 s to end.
                Console.SetIn(oldIn);
                transfer.Disable();
                control.Close();
                ToolStripMenuItem exit = (ToolStripMenuItem)typeof(MainWindows).GetField("exitToolStripMenuItem", Any).GetValue(main);
                main.BeginInvoke(new Action(() => exit.PerformClick()));
                program.Join(30000);
            }
        }

        /// <summary>
        /// Sends one command to port 50001 and blocks for the next datagram on the control socket,
        /// whatever its sender; the socket's receive timeout bounds the wait.
        /// </summary>
        static byte[] Send(UdpClient control, params byte[] command)
        {
            control.Send(command, command.Length, new IPEndPoint(IPAddress.Loopback, 50001));
            IPEndPoint from = null;
            return control.Receive(ref from);
        }
    }
}
