using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analog.CfgSupport;
using Analog.NetworkTransferClass;
using Analog.Register;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Device configuration files through DevCfgClass -> RegisterClass -> UART bridge -> board stand-in.
    /// </summary>
    [Collection("Board")]
    public class CfgTests : IDisposable
    {
        readonly BoardFixture m_board;
        /// <summary>
        /// These are process-wide singletons, so bridge, port and map state carry over between
        /// tests; Dispose undoes the connection for the next test.
        /// </summary>
        readonly RegisterClass m_rc = RegisterClass.Instance;
        readonly DevCfgClass m_cfg = DevCfgClass.Instance;
        readonly UARTTransferClass m_uart = UARTTransferClass.Instance;
        /// <summary>
        /// The Guid in "N" form gives each instance its own folder, so files from one test never
        /// meet another's; Dispose deletes it recursively.
        /// </summary>
        readonly string m_tmp = Path.Combine(Path.GetTempPath(), "cfgtests-" + Guid.NewGuid().ToString("N"));

        public CfgTests(BoardFixture board)
        {
            m_board = board;
            // Addresses and the grid lookups below read the register list, so the map must load
            // before any test body runs.
            Assert.True(m_rc.Initialize("ADPD103_R0.xml"));
            Directory.CreateDirectory(m_tmp);
        }

        public void Dispose()
        {
            m_rc.DisconnectBridge();
            // The port is closed only if the disconnect left it open, so the next test's
            // auto-connect finds it free.
            if (m_uart.serialPort.IsOpen)
            {
                m_uart.serialPort.Close();
            }
            Directory.Delete(m_tmp, true);
        }

        /// <summary>The tool's own connect call (MainWindows.Connection), with the port found automatically.</summary>
        void Connect()
        {
            m_uart.m_ConnectType = UARTTransferClass.ConnectionType.AUTO_CONNECT;
            Assert.True(m_rc.ConnectBridge("UART Bridge", 47, 400, 6946082451443094626, false));
        }

        static string SampleCfg(string name)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test binary folder towards the root until a folder holding
            // ADUX1020Tool/SampleCfgs with that file is found.
            while (!File.Exists(Path.Combine(dir.FullName, "ADUX1020Tool/SampleCfgs", name)))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "ADUX1020Tool/SampleCfgs", name);
        }

        /// <summary>Register lines "NAME 0xVVVV" of a .dcfg file or header.</summary>
        static Dictionary<string, int> Settings(string file)
        {
            // Text after '#' is dropped, then the rest is split on spaces and tabs; only two-part
            // lines whose value starts with lower-case "0x" count. For example "LED1_DRV 0x2003 #
            // drive" gives LED1_DRV = 0x2003, while "[DEVICE CFG]" gives one part and is skipped;
            // a name listed twice makes ToDictionary throw.
            return File.ReadLines(file).Select(l => l.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(p => p.Length == 2 && p[1].StartsWith("0x")).ToDictionary(p => p[0], p => Convert.ToInt32(p[1], 16));
        }

        /// <summary>Address of each register from the grid names "NAME (XX)".</summary>
        Dictionary<string, int> Addresses()
        {
            // For the grid name "CHIP_ID (08)" the key is the text before the first space,
            // CHIP_ID, and the value is the hex between the brackets, 8.
            return m_rc.m_regBindingListAll.ToDictionary(i => i.Name.Split(' ')[0], i => Convert.ToInt32(i.Name.Split('(', ')')[1], 16));
        }

        [Fact]
        public void LoadThenApplyWritesEachFilesValuesToTheBoard()
        {
            Connect();
            Dictionary<string, int> addr = Addresses();
            string[] files = { SampleCfg("Finger_PPG_default.dcfg"), SampleCfg("FarReachR1.dcfg") };
            // The two files must differ in LED1_DRV; otherwise the grid check after the second
            // apply could pass on the first file's value.
            Assert.NotEqual(Settings(files[0])["LED1_DRV"], Settings(files[1])["LED1_DRV"]);
            foreach (string file in files)
            {
                Assert.True(m_cfg.IsValidFile(file));
                Assert.True(m_cfg.LoadDevCfg(file));
                int before = m_board.Log().Length;
                Assert.True(m_cfg.ApplyDevCfg());
                string log = m_board.Log().Substring(before);
                foreach (KeyValuePair<string, int> reg in Settings(file))
                {
                    Assert.Contains(string.Format("> w {0:x} {1:x4} < PASS", addr[reg.Key], reg.Value), log);
                }
                // The register grids follow the write.
                Assert.Equal(string.Format("0x{0:X4}", Settings(file)["LED1_DRV"]), m_rc.m_regBindingListAll.Single(i => i.Name.StartsWith("LED1_DRV ")).Value);
            }
        }

        [Fact]
        public void SavedFileLoadsAndRestoresTheSavedValues()
        {
            Connect();
            // A distinctive value is set before saving, so the saved file has to carry a known
            // change.
            Assert.True(m_rc.I2CSetRegisterValue("CH3_OFFSET_B", 0x1A2B));
            string file = Path.Combine(m_tmp, "saved.dcfg");
            Assert.True(m_cfg.SaveDevCfg(file));
            List<string> names = m_rc.m_regBindingListAll.GetRegNames();
            // The snapshot is read back from the board after saving, one value per register in
            // grid order.
            int[] saved = names.Select(n => m_rc.I2CGetRegisterValue(n)).ToArray();

            // A different value goes in before loading, so only the load and apply can bring
            // 0x1A2B back.
            Assert.True(m_rc.I2CSetRegisterValue("CH3_OFFSET_B", 0x0F0F));
            Assert.True(m_cfg.LoadDevCfg(file));
            Assert.True(m_cfg.ApplyDevCfg());
            Assert.Equal(0x1A2B, saved[names.IndexOf("CH3_OFFSET_B")]);
            Assert.Equal(saved, names.Select(n => m_rc.I2CGetRegisterValue(n)).ToArray());
        }

        /// <summary>
        /// Cases: null leaves the file unwritten, so the path does not exist; then XML content, an
        /// unknown register, a value above 16 bits, a name with no value, and a header with no
        /// settings at all.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("<?xml version=\"1.0\"?>\n<CfgFileClass />\n")]
        [InlineData("[DEVICE CFG]\nNO_SUCH_REG 0x0001\n")]
        [InlineData("[DEVICE CFG]\nLED1_DRV 0x10000\n")]
        [InlineData("[DEVICE CFG]\nLED1_DRV\n")]
        [InlineData("# header only\n[DEVICE CFG]\n")]
        public void InvalidFileIsRefused(string content)
        {
            string file = Path.Combine(m_tmp, "bad.dcfg");
            // m_tmp is new for each test, so when content is null the file really is missing.
            if (content != null)
            {
                File.WriteAllText(file, content);
            }
            Assert.False(m_cfg.IsValidFile(file));
            Assert.False(m_cfg.LoadDevCfg(file));
        }

        [Fact]
        public void DumpListsEveryRegisterWithTheBoardsValues()
        {
            string file = Path.Combine(m_tmp, "dump.txt");
            // Without a connection, the dump must fail and report false.
            Assert.False(m_cfg.ExecuteDump(file));

            Connect();
            Assert.True(m_rc.I2CSetRegisterValue("CH2_OFFSET_A", 0x1357));
            Assert.True(m_cfg.ExecuteDump(file));
            string[] lines = File.ReadAllLines(file);
            List<string> names = m_rc.m_regBindingListAll.Select(i => i.Name).ToList();
            // Every grid row appears, in grid order, and the name is the text before the tab.
            Assert.Equal(names, lines.Select(l => l.Split('\t')[0]).ToList());
            // Dump lines hold the grid name, whose address is two upper-case hex digits, then a
            // tab and the value as "0x" plus four upper-case digits.
            Assert.Contains("CH2_OFFSET_A (" + Addresses()["CH2_OFFSET_A"].ToString("X2") + ")\t0x1357", lines);
            Assert.Contains("CHIP_ID (08)\t0x0016", lines);
        }

        [Fact]
        public void RawDataHeaderEndsWithTheMarkerTheViewLooksFor()
        {
            Connect();
            Assert.True(m_rc.I2CSetRegisterValue("PULSE_OFFSET_B", 0x0421));
            string file = Path.Combine(m_tmp, "ADPDlog.txt");
            Assert.True(m_cfg.SaveRegData(file));
            // Appends a data section: a column header, a blank line and one sample row, which is
            // three more lines after the saved header.
            File.AppendAllText(file, "X1\tX2\tY1\tY2\tSample\r\n\r\n1\t2\t3\t4\t0\r\n");

            // GestureXYIViewClass.checkFileValidity: the first line starting "[RAW DATA]" ends the header.
            string[] lines = File.ReadAllLines(file);
            // Both spellings of the marker are accepted, as the view's check accepts them.
            int marker = Array.FindIndex(lines, l => l.StartsWith("[RAW DATA]") || l.StartsWith("[Raw Data]"));
            // With three appended lines after it, the marker must be the last line SaveRegData
            // wrote.
            Assert.Equal(lines.Length - 4, marker);
            Assert.Equal(0x0421, Settings(file)["PULSE_OFFSET_B"]);
            // Exactly one " 0x" line per register comes before the marker, so the header lists
            // every register once and nothing else.
            Assert.Equal(m_rc.m_regBindingListAll.Count, lines.Take(marker).Count(l => l.Contains(" 0x")));
        }
    }
}
