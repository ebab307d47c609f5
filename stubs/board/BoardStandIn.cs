// Stands in for the evaluation board's UART firmware (the board that carries the ADPD103 /
// ADUX1020 sensor and talks to the tool over a USB serial line). It serves the board's side of
// the text protocol that Analog/src/Analog/NetworkTransferClass/UARTTransferClass.cs speaks, on one
// end of a socat pty pair (see start.sh). Every reply is computed from its own state: a 16-bit
// register file loaded from the tool's register map XML, the selected slot mode, the streaming
// flags and time. Commands end in LF (":@quit" in CR LF); replies end in CR LF, one write each.
// Usage: mono BoardStandIn.exe [--map <register map xml>] [--chipid <hex>] [--mute <command>]...
//        [--split-regs] <serial device>
// --mute: commands (a name such as "w", or a whole line such as "r 1d") it runs but does not answer;
// --split-regs: each register read reply (":REGS ...") is written in two parts, 50 ms apart.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;

namespace BoardStandIn
{
    public class Board
    {
        const int CHIP_ID_ADDR = 0x08;
        /// <summary>ADC code with no light and no channel offset subtracted.</summary>
        const double DARK_CODE = 16384;
        /// <summary>ADC counts per mA of LED current at TIA gain index 0 on CH1.</summary>
        const double COUNTS_PER_MA = 100;
        /// <summary>Pulse (heart-beat like) modulation of the light: frequency and depth.</summary>
        const double PULSE_HZ = 1.25, PULSE_DEPTH = 0.02;
        /// <summary>Light each LED gives on CH1 after LED calibration (c3).</summary>
        const double LED_CAL_TARGET = 8192;
        /// <summary>Manufacturing errors of this chip's oscillators and the trim step per code.</summary>
        const double ERR_32K = 0.021, STEP_32K = 0.003, ERR_32M = -0.011, STEP_32M = 0.001;
        const int SAMPLE_PERIOD_MS = 10;
        static readonly double[] ChannelWeight = { 1.0, 0.85, 0.7, 0.55 };
        static readonly int[] FineShift = { 0, 6, 11 };
        static readonly Dictionary<int, int> SlotWidth = new Dictionary<int, int>
        {
            { 1, 4 }, { 2, 4 }, { 3, 8 }, { 5, 4 }, { 6, 4 }, { 7, 8 },
            { 11, 1 }, { 12, 1 }, { 13, 2 }, { 15, 1 }, { 16, 1 }, { 17, 2 },
            { 41, 1 }, { 42, 1 }, { 43, 2 }, { 45, 1 }, { 46, 1 }, { 47, 2 },
            { 81, 2 }, { 82, 2 }, { 83, 4 }, { 85, 2 }, { 86, 2 }, { 87, 4 }
        };

        readonly ushort[] m_regs = new ushort[256];
        readonly ushort[] m_defaults = new ushort[256];
        readonly Dictionary<string, int> m_addr = new Dictionary<string, int>();
        readonly object m_lock = new object();
        readonly Stopwatch m_clock = Stopwatch.StartNew();
        readonly string m_device;
        Stream m_out;
        bool m_started, m_paused;
        int m_slotCode = 1;
        uint m_sampleCount;
        public readonly List<string> Mute = new List<string>();
        public bool SplitRegs;

        public Board(string mapFile, ushort chipid)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(mapFile);
            m_device = doc.DocumentElement.GetAttribute("device");
            foreach (XmlElement reg in doc.GetElementsByTagName("Register"))
            {
                int addr = ParseNumber(reg.GetAttribute("address")) & 0xFF;
                m_addr[reg.GetAttribute("name")] = addr;
                string def = reg.GetAttribute("default");
                m_defaults[addr] = (ushort)(def.Length > 0 ? ParseNumber(def) : 0);
            }
            m_defaults[Addr("CHIP_ID", CHIP_ID_ADDR)] = chipid;
            Array.Copy(m_defaults, m_regs, m_regs.Length);
        }

        static int ParseNumber(string s)
        {
            s = s.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.Parse(s.Substring(2), NumberStyles.HexNumber);
            return int.Parse(s);
        }

        int Addr(string name, int fallback = -1)
        {
            int a;
            return m_addr.TryGetValue(name, out a) ? a : fallback;
        }

        int Reg(string name)
        {
            int a = Addr(name);
            return a < 0 ? 0 : m_regs[a];
        }

        void SetReg(string name, int value)
        {
            int a = Addr(name);
            if (a >= 0)
                m_regs[a] = (ushort)value;
        }

        /// <summary>LED current in mA that drives a slot (0 = A, 1 = B); PD_SELECT picks the LED,
        /// LED_DISABLE bit 8 + slot turns the slot's pulses off.</summary>
        double LedCurrent(int slot)
        {
            int led = LedOfSlot(slot);
            if (led == 0 || ((Reg("LED_DISABLE") >> (8 + slot)) & 1) != 0)
                return 0;
            int drv = Reg("LED" + led + "_DRV");
            int coarse = drv & 0xF, scale = (drv >> 13) & 1;
            int fine = (Reg("LED_TRIM") >> FineShift[led - 1]) & 0x1F;
            return (28 + 15.46 * coarse) * (0.71 + 0.024 * fine) * (0.4 + 0.6 * scale);
        }

        int LedOfSlot(int slot)
        {
            return (Reg("PD_SELECT") >> (2 * slot)) & 3;
        }

        /// <summary>DC light on a channel: LED current times TIA gain (AFE_TRIM bits 1:0, 200k/100k/50k/25k).</summary>
        double Light(int slot, int ch)
        {
            int gainIndex = Reg(slot == 0 ? "AFE_TRIM_A" : "AFE_TRIM_B") & 3;
            return LedCurrent(slot) * COUNTS_PER_MA * ChannelWeight[ch] / (1 << gainIndex);
        }

        string OffsetName(int slot, int ch)
        {
            return "CH" + (ch + 1) + "_OFFSET_" + (slot == 0 ? "A" : "B");
        }

        /// <summary>Channel output at time t: dark code plus pulsing light less the channel offset.</summary>
        double Channel(int slot, int ch, double t)
        {
            double pulse = 1 + PULSE_DEPTH * Math.Sin(2 * Math.PI * PULSE_HZ * t);
            double v = DARK_CODE + Light(slot, ch) * pulse - Reg(OffsetName(slot, ch));
            return Math.Max(0, Math.Min(65535, Math.Round(v)));
        }

        /// <summary>One sample line for the slot mode: "tens" digit 0 = 4 channels, 1 = sum,
        /// 4 = digital integration (mean), 8 = two integrations (CH1+CH2, CH3+CH4); units 1/5 = A,
        /// 2/6 = B, 3/7 = A and B, 5..7 = 32-bit words (sums not clipped to 16 bits).</summary>
        string SampleLine(double t)
        {
            int kind = m_slotCode / 10, sel = m_slotCode % 10;
            bool bits32 = sel >= 5;
            List<double> words = new List<double>();
            for (int slot = 0; slot < 2; slot++)
            {
                if (((sel - 1) % 4 + 1 & (slot + 1)) == 0)
                    continue;
                double[] c = new double[4];
                for (int ch = 0; ch < 4; ch++)
                    c[ch] = Channel(slot, ch, t);
                if (kind == 0)
                    words.AddRange(c);
                else if (kind == 1)
                    words.Add(c[0] + c[1] + c[2] + c[3]);
                else if (kind == 4)
                    words.Add(Math.Round((c[0] + c[1] + c[2] + c[3]) / 4));
                else
                {
                    words.Add(c[0] + c[1]);
                    words.Add(c[2] + c[3]);
                }
            }
            StringBuilder sb = new StringBuilder("#A");
            foreach (double w in words)
                sb.Append(' ').Append(((uint)Math.Min(w, bits32 ? uint.MaxValue : 65535)).ToString("X"));
            sb.Append(' ').Append((m_sampleCount++).ToString("X")).Append("\r\n");
            return sb.ToString();
        }

        /// <summary>Clock calibration: picks the trim codes that bring both oscillators nearest nominal.</summary>
        void ClockCalibration()
        {
            int k = Math.Max(0, Math.Min(63, (int)Math.Round(32 - ERR_32K / STEP_32K)));
            int m = Math.Max(0, Math.Min(255, (int)Math.Round(128 - ERR_32M / STEP_32M)));
            SetReg("OSC32K", (Reg("OSC32K") & ~0x3F) | k);
            SetReg("OSC32M_TRIM", (Reg("OSC32M_TRIM") & ~0xFF) | m);
            double f32k = 32768 * (1 + ERR_32K + (k - 32) * STEP_32K);
            double f32m = 32e6 * (1 + ERR_32M + (m - 128) * STEP_32M);
            SetReg("OS32M_CAL_OUT", (int)Math.Round(f32m / f32k));
        }

        /// <summary>Channel calibration: moves every channel offset so the channel's mean meets the target.</summary>
        void ChannelCalibration(int target)
        {
            for (int slot = 0; slot < 2; slot++)
                for (int ch = 0; ch < 4; ch++)
                {
                    string name = OffsetName(slot, ch);
                    double mean = DARK_CODE + Light(slot, ch) - Reg(name);
                    SetReg(name, (int)Math.Max(0, Math.Min(65535, Reg(name) + Math.Round(mean) - target)));
                }
        }

        /// <summary>LED calibration: sets the coarse current of each slot's LED so CH1 sees LED_CAL_TARGET.</summary>
        string LedCalibration()
        {
            bool any = false;
            for (int slot = 0; slot < 2; slot++)
            {
                int led = LedOfSlot(slot);
                if (led == 0)
                    continue;
                any = true;
                string drv = "LED" + led + "_DRV";
                int best = 0;
                double bestErr = double.MaxValue;
                for (int coarse = 0; coarse < 16; coarse++)
                {
                    SetReg(drv, (Reg(drv) & ~0xF) | coarse);
                    double err = Math.Abs(Light(slot, 0) - LED_CAL_TARGET);
                    if (err < bestErr)
                    {
                        bestErr = err;
                        best = coarse;
                    }
                }
                SetReg(drv, (Reg(drv) & ~0xF) | best);
                if (bestErr > LED_CAL_TARGET / 4)
                    return "RED LED Calibration failed";
            }
            return any ? "LED CALIBRATION PASS" : "Led configuration error";
        }

        string FirmwareInfo()
        {
            int chipid = m_regs[Addr("CHIP_ID", CHIP_ID_ADDR)];
            string dev = chipid == 0x03FC ? "ADUX1020" : (chipid & 0xFF) == 0x16 ? "ADPD103" : "UNKNOWN";
            return "\r\nPlatform: M360\r\nDevice: " + dev + "\r\nVersion: 1.2.0\r\nOK\r\n";
        }

        /// <summary>Runs one command line and returns the reply text.</summary>
        public string Execute(string line)
        {
            string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0)
                return "";
            string cmd = p[0];
            int n;
            switch (cmd)
            {
                case "r":
                    if (p.Length < 2 || !int.TryParse(p[1], NumberStyles.HexNumber, null, out n) || n > 0xFF)
                        return "ERR\r\n";
                    return ":REGS " + n.ToString("x") + " " + m_regs[n].ToString("X4") + "\r\n";
                case "w":
                    ushort v;
                    if (p.Length < 3 || !int.TryParse(p[1], NumberStyles.HexNumber, null, out n) || n > 0xFF
                        || !ushort.TryParse(p[2], NumberStyles.HexNumber, null, out v))
                        return "FAIL\r\n";
                    if (n != Addr("CHIP_ID", CHIP_ID_ADDR))
                        m_regs[n] = v;
                    return "PASS\r\n";
                case "s1": m_started = true; m_paused = false; return "OK\r\n";
                case "s0": m_started = false; m_paused = false; return "OK\r\n";
                case "p": m_paused = true; return "OK\r\n";
                case "p0": m_paused = false; return "OK\r\n";
                case "c1": ClockCalibration(); return "CALC PASS\r\n";
                case "c2":
                    if (p.Length < 2 || !int.TryParse(p[1], NumberStyles.HexNumber, null, out n))
                        return "CALC FAIL\r\n";
                    ChannelCalibration(n);
                    return "CALC PASS\r\n";
                case "c3": return LedCalibration() + "\r\n";
                case "i0": return FirmwareInfo();
                case "softrst":
                    m_started = false;
                    m_paused = false;
                    Array.Copy(m_defaults, m_regs, m_regs.Length);
                    return ":Operation soft reset\r\n";
                case ":@quit":
                    m_started = false;
                    m_paused = false;
                    return "\r\n:@ADPD103_M360 " + m_device + " UART debug monitor\r\n";
            }
            if (cmd.StartsWith("t") && int.TryParse(cmd.Substring(1), out n) && SlotWidth.ContainsKey(n))
            {
                m_slotCode = n;
                return "OK\r\n";
            }
            return "ERR unknown command\r\n";
        }

        void Send(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            m_out.Write(bytes, 0, bytes.Length);
            m_out.Flush();
        }

        /// <summary>Streams one sample line every SAMPLE_PERIOD_MS while started and not paused.</summary>
        void StreamLoop()
        {
            long next = m_clock.ElapsedMilliseconds;
            while (true)
            {
                next += SAMPLE_PERIOD_MS;
                long wait = next - m_clock.ElapsedMilliseconds;
                if (wait > 0)
                    Thread.Sleep((int)wait);
                lock (m_lock)
                {
                    if (m_started && !m_paused)
                        Send(SampleLine(m_clock.Elapsed.TotalSeconds));
                }
            }
        }

        public void Serve(string path)
        {
            Stream input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            m_out = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 4096);
            Thread streamer = new Thread(StreamLoop);
            streamer.IsBackground = true;
            streamer.Start();
            Console.WriteLine("BoardStandIn ready on {0} ({1}, CHIP_ID 0x{2:X4})", path, m_device, m_regs[Addr("CHIP_ID", CHIP_ID_ADDR)]);
            StringBuilder line = new StringBuilder();
            byte[] buf = new byte[256];
            int count;
            while ((count = input.Read(buf, 0, buf.Length)) > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    char c = (char)buf[i];
                    if (c != '\n')
                    {
                        if (c != '\r')
                            line.Append(c);
                        continue;
                    }
                    string cmd = line.ToString().Trim();
                    line.Length = 0;
                    lock (m_lock)
                    {
                        string reply = Execute(cmd);
                        Console.WriteLine("> {0} < {1}", cmd, reply.Replace("\r\n", " | ").Trim(' ', '|'));
                        if (Mute.Contains(cmd) || Mute.Contains(cmd.Split(' ')[0]))
                            reply = "";
                        if (SplitRegs && reply.StartsWith(":REGS"))
                        {
                            Send(reply.Substring(0, 3));
                            Thread.Sleep(50);
                            reply = reply.Substring(3);
                        }
                        if (reply.Length > 0)
                            Send(reply);
                    }
                }
            }
        }

        public static int Main(string[] args)
        {
            string map = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../ADUX1020Tool/ADPD103_R0.xml");
            ushort chipid = 0x0016;
            string port = null;
            List<string> mute = new List<string>();
            bool split = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--map" && i + 1 < args.Length)
                    map = args[++i];
                else if (args[i] == "--chipid" && i + 1 < args.Length)
                    chipid = (ushort)ParseNumber(args[++i].StartsWith("0x") ? args[i] : "0x" + args[i]);
                else if (args[i] == "--mute" && i + 1 < args.Length)
                    mute.Add(args[++i]);
                else if (args[i] == "--split-regs")
                    split = true;
                else
                    port = args[i];
            }
            if (port == null)
            {
                Console.Error.WriteLine("usage: BoardStandIn.exe [--map <xml>] [--chipid <hex>] [--mute <command>]... [--split-regs] <serial device>");
                return 2;
            }
            Console.Out.Flush();
            Board board = new Board(map, chipid);
            board.Mute.AddRange(mute);
            board.SplitRegs = split;
            board.Serve(port);
            return 0;
        }
    }
}
