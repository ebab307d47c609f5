using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Analog.ASICBridge;
using Analog.Generic;
using Analog.Register;

namespace Analog.CfgSupport
{
    /// <summary>
    /// Device configuration files (.dcfg): register settings read from a file and written to the
    /// device through RegisterClass, and the current settings written back out. The format is
    /// plain text:
    ///   # comment              ('#' starts a comment anywhere; blank lines are skipped)
    ///   [DEVICE CFG]           the first line that is not a comment
    ///   LED1_DRV 0x3005        one register per line: a name of the register map and a 16-bit
    ///                          value, hex with "0x" or decimal; written in file order
    /// </summary>
    public class DevCfgClass
    {
        public const string CfgHeader = "[DEVICE CFG]";
        /// <summary>The line after which a raw-data log holds the samples (GestureXYIViewClass).</summary>
        public const string RawDataHeader = "[RAW DATA]";

        private static readonly DevCfgClass m_instance = new DevCfgClass();
        private readonly RegisterClass m_rc = RegisterClass.Instance;
        private List<KeyValuePair<string, int>> m_devCfg;
        private bool m_bridgeConnectionStatus = true;

        public static DevCfgClass Instance
        {
            get { return m_instance; }
        }

        private DevCfgClass()
        {
        }

        /// <summary>
        /// Set false by the bridge keep-alive poll when the port dropped: the device is then
        /// neither written (ApplyDevCfg, ExecuteDump fail) nor read (saves use the cached values).
        /// </summary>
        public bool BridgeConnectionStatus
        {
            get { return m_bridgeConnectionStatus; }
            set { m_bridgeConnectionStatus = value; }
        }

        /// <summary>
        /// True when file exists and is a .dcfg of the loaded register map (see the class comment).
        /// </summary>
        public bool IsValidFile(string file)
        {
            return ReadDevCfg(file) != null;
        }

        /// <summary>
        /// Reads file as the configuration ApplyDevCfg writes. Returns false, keeping the
        /// configuration loaded before, when the file is not valid.
        /// </summary>
        public bool LoadDevCfg(string file)
        {
            List<KeyValuePair<string, int>> devCfg = ReadDevCfg(file);
            if (devCfg == null)
            {
                return false;
            }
            m_devCfg = devCfg;
            return true;
        }

        /// <summary>
        /// Writes the loaded register values to the device in file order. Returns false when no
        /// file is loaded, the bridge dropped, or a write fails (the rest are then not written).
        /// </summary>
        public bool ApplyDevCfg()
        {
            if (m_devCfg == null || !m_bridgeConnectionStatus)
            {
                return false;
            }
            foreach (KeyValuePair<string, int> reg in m_devCfg)
            {
                if (!m_rc.I2CSetRegisterValue(reg.Key, reg.Value))
                {
                    ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to write " + reg.Key, false);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes every register of the map, read from the device while the bridge is up, as a
        /// .dcfg file that LoadDevCfg reads again.
        /// </summary>
        public bool SaveDevCfg(string file)
        {
            return WriteFile(file, false);
        }

        /// <summary>
        /// Reads every register of the map from the device and writes one "NAME (XX)\t0xVVVV"
        /// line each (XX the address). Returns false when no bridge is connected.
        /// </summary>
        public bool ExecuteDump(string file)
        {
            if (BridgeMEFHandler.Instance.ActiveBridge == null || !m_bridgeConnectionStatus)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "No bridge connected", false);
                return false;
            }
            try
            {
                List<string> names = m_rc.m_regBindingListAll.GetRegNames();
                using (StreamWriter sw = new StreamWriter(file))
                {
                    for (int i = 0; i < names.Count; i++)
                    {
                        sw.WriteLine("{0}\t0x{1:X4}", m_rc.m_regBindingListAll[i].Name, m_rc.I2CGetRegisterValue(names[i], true));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                return false;
            }
        }

        /// <summary>
        /// Starts a raw-data log: the register settings (the values last written or read, so a
        /// running capture is not disturbed) in the .dcfg format, then the "[RAW DATA]" line the
        /// samples follow.
        /// </summary>
        public bool SaveRegData(string file)
        {
            return WriteFile(file, true);
        }

        private bool WriteFile(string file, bool rawDataLog)
        {
            try
            {
                List<string> names = m_rc.m_regBindingListAll.GetRegNames();
                bool fromDevice = m_bridgeConnectionStatus && !rawDataLog;
                using (StreamWriter sw = new StreamWriter(file))
                {
                    sw.WriteLine("# " + (rawDataLog ? "Raw data log" : "Device configuration") + ", " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    sw.WriteLine(CfgHeader);
                    foreach (string name in names)
                    {
                        sw.WriteLine("{0} 0x{1:X4}", name, m_rc.I2CGetRegisterValue(name, fromDevice));
                    }
                    if (rawDataLog)
                    {
                        sw.WriteLine(RawDataHeader);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                return false;
            }
        }

        /// <summary>
        /// The register name/value pairs of file, or null (with the reason logged) when the file
        /// is missing, lacks the header, has a line that is not "NAME VALUE", a name the register
        /// map lacks or a value beyond 16 bits, or sets no register.
        /// </summary>
        private List<KeyValuePair<string, int>> ReadDevCfg(string file)
        {
            string error = null;
            List<KeyValuePair<string, int>> devCfg = new List<KeyValuePair<string, int>>();
            try
            {
                if (String.IsNullOrEmpty(file) || !File.Exists(file))
                {
                    error = "File not found";
                }
                else
                {
                    HashSet<string> regNames = new HashSet<string>(m_rc.m_regBindingListAll.GetRegNames());
                    bool header = false;
                    string[] lines = File.ReadAllLines(file);
                    for (int i = 0; i < lines.Length && error == null; i++)
                    {
                        string line = lines[i];
                        int comment = line.IndexOf('#');
                        if (comment >= 0)
                        {
                            line = line.Substring(0, comment);
                        }
                        line = line.Trim();
                        if (line.Length == 0)
                        {
                            continue;
                        }
                        if (!header)
                        {
                            header = (line == CfgHeader);
                            if (!header)
                            {
                                error = "No " + CfgHeader + " header";
                            }
                            continue;
                        }
                        string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        int value;
                        if (parts.Length != 2 || !regNames.Contains(parts[0]) || !TryParseValue(parts[1], out value))
                        {
                            error = "Line " + (i + 1) + " is not a register of the map and a 16-bit value: " + lines[i];
                        }
                        else
                        {
                            devCfg.Add(new KeyValuePair<string, int>(parts[0], value));
                        }
                    }
                    if (error == null && devCfg.Count == 0)
                    {
                        error = "No register settings";
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            if (error != null)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, file + ": " + error, false);
                return null;
            }
            return devCfg;
        }

        private static bool TryParseValue(string text, out int value)
        {
            bool parsed;
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                parsed = Int32.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
            }
            else
            {
                parsed = Int32.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
            }
            return parsed && value >= 0 && value <= 0xFFFF;
        }
    }
}
