using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Console.In is one for the whole test process, and the Graph View's streaming test sets it as these
// tests do (and binds 50007): test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The two UDP console programs (UDPControl, UDPTransferTool) against a peer on 127.0.0.1.
    /// Their ports (50001, 50002, 50007) are fixed: every test that binds one of them belongs to this collection.
    /// </summary>
    [Collection("UDP ports")]
    public class UdpConsoleTests
    {
        [Fact]
        public void UdpControl_SendsEachTypedCommandAndPrintsTheReplyStatus()
        {
            var sent = new List<string>();
            var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 50001));
            new Thread(() => AnswerAsTool(peer, sent)) { IsBackground = true }.Start();
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader("1.2.3\n1.2.3.x\n127.0.0.1\n00 01 40\n0A 00\n01 03 41 00 01\n00 01 41\n0D 00\n0A\n0G 00\n02 00\n0A 00\n"));
            Console.SetOut(output);
            try
            {
                // Main as the exe runs it; at the end of input ReadLine gives null and SendCommand stops with an exception.
                var main = new Thread(() =>
                {
                    try { typeof(UDPControl.UDPClass).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }); }
                    catch (Exception) { }
                }) { IsBackground = true };
                main.Start();
                // The reply to 02 00 is lost: the program waits for it 30 s.
                if (!main.Join(60000))
                {
                    UDPControl.UDPClass.Instance.Disable();
                    main.Join(5000);
                }
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                UDPControl.UDPClass.Instance.Disable();
                peer.Close();
            }
            string text = output.ToString();
            Assert.Equal(new[] { "00 01 40", "0A 00", "01 03 41 00 01", "00 01 41", "0D 00", "02 00", "0A 00" }, sent.ToArray());
            AssertInOrder(text, "Enter valid Host IP Address: ", "Enter valid Host IP Address: ",
                "Failed..Connect device to Write/Read Register", "Success", "Success", "Success",
                "Response Data      : 95 D0 0E", "1 )a.dcfg", "2 )b.dcfg", "Enter load config command",
                "Invalid command", "Invalid command", "response not received", "Already Connected");
        }

        [Fact]
        public void UdpTransferTool_RecordsEachRawDataPacketAsOneLineUntilEscape()
        {
            string dir = Path.Combine(Path.GetTempPath(), "udptt" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string exe = typeof(UDPTransferTool.UDPTransferClass).Assembly.Location;
            // Console.KeyAvailable needs a terminal: the exe runs in a detached tmux session that a user would type into.
            string server = "udptt" + Process.GetCurrentProcess().Id;
            try
            {
                Tmux(server, "new-session -d -s t -x 220 -y 50 -c \"" + dir + "\" \"env TERM=xterm MONO_IOMAP=all mono '" + exe + "'\" ; set-option -t t remain-on-exit on");
                Type(server, "Enter your Host IP Address:", 1, "1.2");
                Type(server, "Enter valid Host IP Address:", 1, "127.0.0.1");
                Type(server, "Enter the File Name", 1, "bad/name");
                Type(server, "Enter a valid filename", 1, "");
                Type(server, "Enter a valid filename", 2, new string('a', 169));
                Type(server, "Enter a valid filename", 3, "run 1");
                Type(server, "Press ENTER KEY", 1, "");
                WaitFor(server, "Press ESCAPE KEY", 1);
                using (var host = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    // First the raw bytes the tool streams when it does not encode as text: dropped.
                    host.Send(new byte[] { 0xF0, 0x1A, 0, 0, 0, 0, 0, 0x01, 0x2C }, 9, new IPEndPoint(IPAddress.Loopback, 50007));
                    foreach (string p in new[] { Packet(300), Packet(1, 0xFFFFFFFF), Packet(1, 2, 3, 4), Packet(8, 7, 6, 5, 4, 3, 2, 0x7FFFFFFF) })
                    {
                        byte[] b = System.Text.Encoding.ASCII.GetBytes(p);
                        host.Send(b, b.Length, new IPEndPoint(IPAddress.Loopback, 50007));
                    }
                }
                WaitFor(server, "Received Packet Count: 4", 1);
                Tmux(server, "send-keys -t t Escape");
                WaitFor(server, "Current file closed", 1);
            }
            finally
            {
                Tmux(server, "kill-server");
            }
            string[] files = Directory.GetFiles(dir, "run 1 *");
            string[] lines = File.ReadAllLines(files.Single());
            Directory.Delete(dir, true);
            Assert.Equal(new[] { "300\tT", "1\t-1\t\tT", "1\t2\t3\t4\tT", "8\t7\t6\t5\t4\t3\t2\t2147483647\tT" },
                lines.Select(l => Regex.Replace(l, @"\d\d:\d\d:\d\d.*$", "T")).ToArray());
        }

        /// <summary>Raw-data datagram as the Graph View streams it: "F0", 4 header bytes, then 4 bytes per sample, in hex text.</summary>
        static string Packet(params uint[] samples)
        {
            return "F0" + "1A000000" + string.Concat(samples.Select(s => s.ToString("X8")));
        }

        /// <summary>Plays the tool's UDP server (the Analog library's UDPTransferClass): replies to port 50002 of the sender.</summary>
        static void AnswerAsTool(UdpClient peer, List<string> sent)
        {
            bool connected = false;
            var regs = new Dictionary<byte, int>();
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] c = peer.Receive(ref from);
                    lock (sent) sent.Add(BitConverter.ToString(c).Replace("-", " "));
                    if (c[0] == 0x02)
                        continue;   // a reply lost on the way
                    byte[] reply = { (byte)(c[0] | 0x80), 0xF0, 0x00 };   // FAIL_READ_WRITE
                    if (c[0] == 0x0A)
                    {
                        reply = new byte[] { 0x99, (byte)(connected ? 0x0B : 0x00), 0x00 };
                        connected = true;
                    }
                    else if (c[0] == 0x01 && connected)
                    {
                        regs[c[2]] = (c[3] << 8) | c[4];
                        reply = new byte[] { 0x81, 0x00, 0x00 };
                    }
                    else if (c[0] == 0x00 && connected)
                    {
                        int v;
                        regs.TryGetValue(c[2], out v);
                        reply = new byte[] { 0x80, 0x00, 0x02, (byte)(v >> 8), (byte)v };
                    }
                    else if (c[0] == 0x0D)
                    {
                        byte[] names = System.Text.Encoding.ASCII.GetBytes("a.dcfg\r\nb.dcfg");
                        reply = new byte[] { 0x95, 0xD0, (byte)names.Length }.Concat(names).ToArray();
                    }
                    from.Port = 50002;
                    peer.Send(reply, reply.Length, from);
                }
            }
            catch (Exception) { }   // closed at the end of the test
        }

        static void AssertInOrder(string text, params string[] parts)
        {
            int at = 0;
            foreach (string p in parts)
            {
                int i = text.IndexOf(p, at, StringComparison.Ordinal);
                Assert.True(i >= 0, "missing \"" + p + "\" after position " + at + " in:\n" + text);
                at = i + p.Length;
            }
        }

        static string Tmux(string server, string args)
        {
            var psi = new ProcessStartInfo("tmux", "-L " + server + " " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["TERM"] = "xterm";
            using (Process p = Process.Start(psi))
            {
                string o = p.StandardOutput.ReadToEnd();
                p.WaitForExit(10000);
                return o;
            }
        }

        /// <summary>Waits until the pane shows <paramref name="text"/> for the n-th time (20 s at most).</summary>
        static void WaitFor(string server, string text, int n)
        {
            string pane = "";
            for (int t = 0; t < 200; t++)
            {
                pane = Tmux(server, "capture-pane -p -J -S -200 -t t");
                if (Regex.Matches(pane, Regex.Escape(text)).Count >= n)
                    return;
                Thread.Sleep(100);
            }
            Assert.Fail("no \"" + text + "\" (" + n + ") in:\n" + pane);
        }

        static void Type(string server, string prompt, int n, string line)
        {
            WaitFor(server, prompt, n);
            if (line != "")
                Tmux(server, "send-keys -t t -l \"" + line + "\"");
            Tmux(server, "send-keys -t t Enter");
        }
    }
}
