using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using Analog.ASICBridge;
using Analog.Generic;

namespace Analog.Register
{
    /// <summary>
    /// The sensor's registers by name: the register map loaded from XML, a cache of each
    /// register's value, register and field access through the active bridge, and the binding
    /// lists the register grids show. Register values are 16 bits, sent as two bytes, high byte
    /// first, after a one-byte address.
    /// </summary>
    public class RegisterClass
    {
        private static readonly RegisterClass m_instance = new RegisterClass();
        private readonly object m_lock = new object();
        private readonly BitValuesClass m_bvc = new BitValuesClass();
        private readonly List<RegisterInfo> m_registers = new List<RegisterInfo>();
        private readonly Dictionary<string, RegisterInfo> m_byName = new Dictionary<string, RegisterInfo>();
        private readonly Dictionary<int, RegisterInfo> m_byAddress = new Dictionary<int, RegisterInfo>();
        private readonly List<string> m_views = new List<string>();
        private RegisterInfo m_fieldRegister;
        private byte m_i2cAddress;
        private bool m_connected;
        private bool m_trace;
        private bool m_readBack = true;
        private int m_selectedReg = -1;
        /// <summary>
        /// The WinForms context of the thread where UpdateRegisterView ran, the grids' UI thread;
        /// null without one.
        /// </summary>
        private SynchronizationContext m_gridContext;

        /// <summary>Registers of the view chosen by UpdateRegisterView.</summary>
        public readonly RegisterBindingList m_regBindingList = new RegisterBindingList();
        /// <summary>Every register of the map.</summary>
        public readonly RegisterBindingList m_regBindingListAll = new RegisterBindingList();
        /// <summary>Fields of the register chosen by UpdateFieldView.</summary>
        public readonly System.ComponentModel.BindingList<FieldBindingItem> m_fieldBindingList = new System.ComponentModel.BindingList<FieldBindingItem>();

        public static RegisterClass Instance
        {
            get { return m_instance; }
        }

        private RegisterClass()
        {
        }

        #region Register map

        /// <summary>
        /// Loads the register map. A relative name is looked up in the application folder. Returns
        /// false, keeping the map loaded before, when the file is missing or not a register map.
        /// Every cached value starts at the register's default.
        /// </summary>
        public bool Initialize(string xmlFile)
        {
            if (String.IsNullOrEmpty(xmlFile))
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "No register map file named", false);
                return false;
            }
            string path = Path.IsPathRooted(xmlFile) ? xmlFile : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xmlFile);
            if (!File.Exists(path))
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Register map not found: " + path, false);
                return false;
            }

            List<RegisterInfo> registers = new List<RegisterInfo>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                if (doc.DocumentElement == null || doc.DocumentElement.Name != "RegisterMap")
                {
                    throw new FormatException("no RegisterMap element");
                }
                foreach (XmlElement regElement in doc.DocumentElement.GetElementsByTagName("Register"))
                {
                    RegisterInfo reg = new RegisterInfo();
                    reg.Name = regElement.GetAttribute("name");
                    reg.Address = ParseNumber(regElement.GetAttribute("address"));
                    reg.Default = ParseNumber(regElement.GetAttribute("default")) & 0xFFFF;
                    reg.View = regElement.GetAttribute("view");
                    reg.Description = regElement.GetAttribute("description");
                    reg.Value = reg.Default;
                    foreach (XmlElement fieldElement in regElement.GetElementsByTagName("Field"))
                    {
                        RegisterFieldInfo field = new RegisterFieldInfo();
                        field.Name = fieldElement.GetAttribute("name");
                        string[] bits = fieldElement.GetAttribute("bits").Split(':');
                        field.Hi = Int32.Parse(bits[0]);
                        field.Lo = Int32.Parse(bits[bits.Length - 1]);
                        field.Access = fieldElement.GetAttribute("access");
                        field.Description = fieldElement.GetAttribute("description");
                        reg.Fields.Add(field);
                    }
                    registers.Add(reg);
                }
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Invalid register map " + path + ": " + ex.Message, false);
                return false;
            }

            lock (m_lock)
            {
                m_registers.Clear();
                m_byName.Clear();
                m_byAddress.Clear();
                m_views.Clear();
                foreach (RegisterInfo reg in registers)
                {
                    m_registers.Add(reg);
                    m_byName[reg.Name] = reg;
                    m_byAddress[reg.Address] = reg;
                    if (!String.IsNullOrEmpty(reg.View) && !m_views.Contains(reg.View))
                    {
                        m_views.Add(reg.View);
                    }
                }
                m_fieldRegister = null;
            }
            m_regBindingList.Clear();
            m_fieldBindingList.Clear();
            m_regBindingListAll.Clear();
            foreach (RegisterInfo reg in registers)
            {
                m_regBindingListAll.Add(new RegisterBindingItem(reg));
            }
            return true;
        }

        /// <summary>
        /// "0x1F" is read as hex, anything else as decimal.
        /// </summary>
        private static int ParseNumber(string text)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return Int32.Parse(text.Substring(2), NumberStyles.HexNumber);
            }
            return Int32.Parse(text);
        }

        /// <summary>
        /// The register views of the map, in the order they first appear.
        /// </summary>
        public IList<string> GetListofViews
        {
            get { return new List<string>(m_views); }
        }

        /// <summary>
        /// The name of the register at addr, or null when the map has none there.
        /// </summary>
        public string AddresstoRegName(int addr)
        {
            RegisterInfo reg;
            lock (m_lock)
            {
                return m_byAddress.TryGetValue(addr, out reg) ? reg.Name : null;
            }
        }

        public string GetRegisterDescription(string regName)
        {
            RegisterInfo reg = Find(regName);
            return (reg == null) ? String.Empty : reg.Description;
        }

        /// <summary>
        /// The cached value split into its fields, one "FIELD [hi:lo] = 0xN" line each.
        /// </summary>
        public string GetParsedRegister(string regName)
        {
            RegisterInfo reg = Find(regName);
            if (reg == null)
            {
                return String.Empty;
            }
            StringBuilder text = new StringBuilder();
            text.AppendFormat("{0} = 0x{1:X4}", reg.DisplayName, reg.Value);
            foreach (RegisterFieldInfo field in reg.Fields)
            {
                text.AppendLine();
                text.AppendFormat("{0} = 0x{1:X}", field.DisplayName, m_bvc.getBitValues(reg.Value, field.Lo, field.Hi));
            }
            return text.ToString();
        }

        public bool IsFieldReadOnly(string regName, string fieldName)
        {
            RegisterFieldInfo field = FindField(Find(regName), fieldName);
            return (field != null) && field.ReadOnly;
        }

        private RegisterInfo Find(string regName)
        {
            RegisterInfo reg = null;
            lock (m_lock)
            {
                if (regName != null)
                {
                    m_byName.TryGetValue(regName, out reg);
                }
            }
            if (reg == null)
            {
                ExceptionPrint.PrintError(GetType().Name, "Find", "Unknown register " + regName, false);
            }
            return reg;
        }

        private RegisterFieldInfo FindField(RegisterInfo reg, string fieldName)
        {
            if (reg == null)
            {
                return null;
            }
            foreach (RegisterFieldInfo field in reg.Fields)
            {
                if (field.Name == fieldName)
                {
                    return field;
                }
            }
            ExceptionPrint.PrintError(GetType().Name, "FindField", "Unknown field " + reg.Name + "." + fieldName, false);
            return null;
        }

        #endregion

        #region Bridge

        /// <summary>
        /// Selects the bridge plug-in named bridgeName and connects it to the board with the given
        /// I2C address, bit rate (kHz) and board UID. Returns false, with no bridge active, when
        /// the bridge is not found or refuses a setting or the connection.
        /// </summary>
        public bool ConnectBridge(string bridgeName, byte i2cAddress, int bitRate, long uid, bool trace)
        {
            BridgeMEFHandler handler = BridgeMEFHandler.Instance;
            if (!handler.SelectBridge(bridgeName))
            {
                return false;
            }
            IASICBridgeInterface bridge = handler.ActiveBridge;
            try
            {
                if (bridge.Config(ConfigEnum.I2CAddress, i2cAddress)
                    && bridge.Config(ConfigEnum.I2CBitRate, bitRate)
                    && bridge.Config(ConfigEnum.TraceEnable, trace)
                    && bridge.Config(ConfigEnum.Connect, uid))
                {
                    m_i2cAddress = i2cAddress;
                    m_trace = trace;
                    m_connected = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
            }
            handler.ReleaseBridge();
            return false;
        }

        /// <summary>
        /// Disconnects and releases the active bridge. Returns true when nothing is connected;
        /// false when the bridge fails to disconnect.
        /// </summary>
        public bool DisconnectBridge()
        {
            BridgeMEFHandler handler = BridgeMEFHandler.Instance;
            IASICBridgeInterface bridge = handler.ActiveBridge;
            bool result = true;
            if (bridge != null && m_connected)
            {
                try
                {
                    result = bridge.Config(ConfigEnum.DisConnect, null);
                }
                catch (Exception ex)
                {
                    ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                    result = false;
                }
            }
            if (result)
            {
                m_connected = false;
                handler.ReleaseBridge();
            }
            return result;
        }

        /// <summary>
        /// Turns the bridge's trace of register transfers on or off.
        /// </summary>
        public bool TraceBridge
        {
            get { return m_trace; }
            set
            {
                m_trace = value;
                IASICBridgeInterface bridge = ActiveBridge;
                if (bridge != null)
                {
                    bridge.Config(ConfigEnum.TraceEnable, value);
                }
            }
        }

        private IASICBridgeInterface ActiveBridge
        {
            get { return m_connected ? BridgeMEFHandler.Instance.ActiveBridge : null; }
        }

        /// <summary>
        /// Reads reg from the device into the cache. Returns false, leaving the cache as it was,
        /// when no bridge is connected or the read fails.
        /// </summary>
        private bool ReadDevice(RegisterInfo reg)
        {
            IASICBridgeInterface bridge = ActiveBridge;
            if (bridge == null)
            {
                return false;
            }
            byte[] data = bridge.I2CReadReg(m_i2cAddress, new byte[] { (byte)reg.Address }, 2);
            if (data == null || data.Length < 2)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "Read failed: " + reg.Name, false);
                return false;
            }
            reg.Value = (data[0] << 8) | data[1];
            return true;
        }

        #endregion

        #region Register and field access

        /// <summary>
        /// When true (the default), every register write is read back from the device and the
        /// value read is cached; when false the written value is cached.
        /// </summary>
        public bool SetSetReadBack
        {
            get { return m_readBack; }
            set { m_readBack = value; }
        }

        /// <summary>
        /// The value of regName: read from the device when readFromDevice is true and a bridge is
        /// connected, otherwise the cached value. An unknown name gives 0.
        /// </summary>
        public int I2CGetRegisterValue(string regName, bool readFromDevice = true)
        {
            RegisterInfo reg = Find(regName);
            if (reg == null)
            {
                return 0;
            }
            lock (m_lock)
            {
                if (readFromDevice)
                {
                    ReadDevice(reg);
                }
                return reg.Value;
            }
        }

        /// <summary>
        /// Writes value (16 bits) to regName on the device. Returns false when the name is
        /// unknown, no bridge is connected, or the bridge throws.
        /// </summary>
        public bool I2CSetRegisterValue(string regName, int value)
        {
            RegisterInfo reg = Find(regName);
            if (reg == null)
            {
                return false;
            }
            lock (m_lock)
            {
                return WriteDevice(reg, value & 0xFFFF);
            }
        }

        /// <summary>
        /// Writes regName with the field values edited in the field grid (m_fieldBindingList),
        /// when that grid shows regName; otherwise the cached value is written again.
        /// </summary>
        public bool I2CSetRegisterValue(string regName)
        {
            RegisterInfo reg = Find(regName);
            if (reg == null)
            {
                return false;
            }
            lock (m_lock)
            {
                int value = reg.Value;
                if (m_fieldRegister == reg)
                {
                    foreach (FieldBindingItem item in m_fieldBindingList)
                    {
                        int fieldValue;
                        if (!item.Field.ReadOnly && Int32.TryParse(item.Value, NumberStyles.HexNumber, null, out fieldValue))
                        {
                            value = m_bvc.setBitValues(value, fieldValue, item.Field.Lo, item.Field.Hi);
                        }
                    }
                }
                return WriteDevice(reg, value);
            }
        }

        public int I2CGetRegisterFieldValue(string regName, string fieldName, bool readFromDevice)
        {
            RegisterInfo reg = Find(regName);
            RegisterFieldInfo field = FindField(reg, fieldName);
            if (field == null)
            {
                return 0;
            }
            return m_bvc.getBitValues(I2CGetRegisterValue(regName, readFromDevice), field.Lo, field.Hi);
        }

        /// <summary>
        /// Writes value into one field of regName and keeps the other bits: they come from the
        /// device when readFromDevice is true, otherwise from the cache.
        /// </summary>
        public bool I2CSetRegisterFieldValue(string regName, string fieldName, int value, bool readFromDevice = true)
        {
            RegisterInfo reg = Find(regName);
            RegisterFieldInfo field = FindField(reg, fieldName);
            if (field == null)
            {
                return false;
            }
            lock (m_lock)
            {
                if (readFromDevice)
                {
                    ReadDevice(reg);
                }
                return WriteDevice(reg, m_bvc.setBitValues(reg.Value, value, field.Lo, field.Hi));
            }
        }

        private bool WriteDevice(RegisterInfo reg, int value)
        {
            IASICBridgeInterface bridge = ActiveBridge;
            if (bridge == null)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "No bridge connected: " + reg.Name, false);
                return false;
            }
            try
            {
                bridge.I2CWriteReg(m_i2cAddress, new byte[] { (byte)reg.Address }, new byte[] { (byte)(value >> 8), (byte)value });
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                return false;
            }
            reg.Value = value;
            if (m_readBack)
            {
                ReadDevice(reg);
            }
            ShowWritten(reg);
            return true;
        }

        /// <summary>
        /// Shows a written register's value in its grid rows and, when the field grid shows it,
        /// in the field grid. A write from another thread (the UDP server's, a driver's) is handed
        /// to the grids' thread.
        /// </summary>
        private void ShowWritten(RegisterInfo reg)
        {
            SendOrPostCallback show = delegate
            {
                ShowValue(reg);
                if (reg == m_fieldRegister)
                {
                    UpdateFieldView(reg.Name);
                }
            };
            if (m_gridContext == null || m_gridContext == SynchronizationContext.Current)
            {
                show(null);
            }
            else
            {
                m_gridContext.Post(show, null);
            }
        }

        #endregion

        #region Grid binding

        /// <summary>
        /// Fills m_regBindingList with the registers of view, read from the device first when
        /// readFromDevice is true. An unknown view (or null) leaves the list empty. Called on the
        /// thread of the grids the lists are bound to.
        /// </summary>
        public void UpdateRegisterView(string view, bool readFromDevice)
        {
            m_gridContext = SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
            List<RegisterBindingItem> items = new List<RegisterBindingItem>();
            lock (m_lock)
            {
                foreach (RegisterInfo reg in m_registers)
                {
                    if (view != null && reg.View == view)
                    {
                        if (readFromDevice)
                        {
                            ReadDevice(reg);
                        }
                        items.Add(new RegisterBindingItem(reg));
                    }
                }
            }
            m_regBindingList.RaiseListChangedEvents = false;
            m_regBindingList.Clear();
            foreach (RegisterBindingItem item in items)
            {
                m_regBindingList.Add(item);
            }
            m_regBindingList.RaiseListChangedEvents = true;
            m_regBindingList.ResetBindings();
        }

        /// <summary>
        /// Fills m_fieldBindingList with the fields of regName and their cached values.
        /// </summary>
        public void UpdateFieldView(string regName)
        {
            RegisterInfo reg = Find(regName);
            m_fieldRegister = reg;
            m_fieldBindingList.RaiseListChangedEvents = false;
            m_fieldBindingList.Clear();
            if (reg != null)
            {
                foreach (RegisterFieldInfo field in reg.Fields)
                {
                    m_fieldBindingList.Add(new FieldBindingItem(field, m_bvc.getBitValues(reg.Value, field.Lo, field.Hi)));
                }
            }
            m_fieldBindingList.RaiseListChangedEvents = true;
            m_fieldBindingList.ResetBindings();
        }

        /// <summary>
        /// Row of m_regBindingList selected in the grid; refreshing that row also refreshes the
        /// field view.
        /// </summary>
        public int SelecReg
        {
            get { return m_selectedReg; }
            set { m_selectedReg = value; }
        }

        public void setRegFormatHex(int row)
        {
            if (row >= 0 && row < m_regBindingList.Count)
            {
                m_regBindingList[row].Register.FormatHex = true;
            }
        }

        public void setRegFormatDec(int row)
        {
            if (row >= 0 && row < m_regBindingList.Count)
            {
                m_regBindingList[row].Register.FormatHex = false;
            }
        }

        public bool isFormatHex(int row)
        {
            return (row >= 0 && row < m_regBindingList.Count) && m_regBindingList[row].Register.FormatHex;
        }

        /// <summary>
        /// Reads the register at row of m_regBindingList from the device and shows it in its
        /// format. A row out of range is ignored.
        /// </summary>
        public void DoBindingListRegisterRefresh(int row)
        {
            if (row < 0 || row >= m_regBindingList.Count)
            {
                return;
            }
            RegisterInfo reg = m_regBindingList[row].Register;
            lock (m_lock)
            {
                ReadDevice(reg);
            }
            ShowValue(reg);
            if (row == m_selectedReg)
            {
                UpdateFieldView(reg.Name);
            }
        }

        /// <summary>
        /// Reads every register of the map from the device and updates both register lists and
        /// the field view of the selected row.
        /// </summary>
        public void DoBindingListRefresh()
        {
            lock (m_lock)
            {
                foreach (RegisterInfo reg in m_registers)
                {
                    ReadDevice(reg);
                }
            }
            foreach (RegisterBindingItem item in m_regBindingListAll)
            {
                item.Value = item.Register.FormattedValue;
            }
            foreach (RegisterBindingItem item in m_regBindingList)
            {
                item.Value = item.Register.FormattedValue;
            }
            if (m_selectedReg >= 0 && m_selectedReg < m_regBindingList.Count)
            {
                UpdateFieldView(m_regBindingList[m_selectedReg].Register.Name);
            }
        }

        private void ShowValue(RegisterInfo reg)
        {
            foreach (RegisterBindingList list in new RegisterBindingList[] { m_regBindingList, m_regBindingListAll })
            {
                foreach (RegisterBindingItem item in list)
                {
                    if (item.Register == reg)
                    {
                        item.Value = reg.FormattedValue;
                    }
                }
            }
        }

        #endregion
    }
}
