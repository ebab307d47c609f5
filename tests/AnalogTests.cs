/*
 * Tests the register layer and the UDP remote-control server against an in-memory bridge. MEF
 * finds that bridge through its export attribute. RegisterClass and UDPTransferClass are
 * singletons, so each test reloads the register map in its constructor and undoes its changes in
 * Dispose. A register read or write goes through RegisterClass to MemoryBridge, which stores each
 * register as two big-endian bytes. The UDP tests send command bytes to the server on loopback and
 * check the reply bytes it sends back.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Analog.ASICBridge;
using Analog.Generic;
using Analog.NetworkDataTransfer;
using Analog.Register;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A bridge plug-in for the register tests: 256 16-bit registers in memory. BridgeMEFHandler
    /// finds it in the test folder like the UART bridge; Config unboxes as BridgeDebug does.
    /// </summary>
    [Export(typeof(IASICBridgeInterface))]
    public class MemoryBridge : IASICBridgeInterface
    {
        public const string Name = "Memory Bridge";
        /// <summary>
        /// Registers are indexed by the first address byte only, so 256 entries cover every
        /// single-byte address.
        /// </summary>
        public readonly ushort[] Regs = new ushort[256];
        public int Device;
        /// <summary>
        /// m_address and m_bitrate are set only through Config. Connect succeeds only once both are
        /// nonzero, so the address and bit rate must be configured first.
        /// </summary>
        byte m_address;
        int m_bitrate;

        public object Query(QueryEnum queryvalue)
        {
            // Only the description query is answered; every other query returns null.
            return queryvalue == QueryEnum.Description ? Name : null;
        }

        public bool Config(ConfigEnum configvalue, object value)
        {
            switch (configvalue)
            {
                // The casts unbox exact types. A boxed int passed as the address would throw
                // InvalidCastException, not convert to a byte.
                case ConfigEnum.I2CAddress: m_address = (byte)value; return true;
                case ConfigEnum.I2CBitRate: m_bitrate = (int)value; return true;
                case ConfigEnum.TraceEnable: return value is bool;
                // The connect value must be a boxed long and nonzero, and it is accepted only
                // after an address and a bit rate have been set.
                case ConfigEnum.Connect: return (long)value != 0 && m_address != 0 && m_bitrate != 0;
                case ConfigEnum.DisConnect: return true;
            }
            // Config values not handled above are refused with false.
            return false;
        }

        public byte[] I2CReadReg(int device, byte[] regaddr, int width)
        {
            // Device keeps the last device number so tests can check which address the register
            // layer used.
            Device = device;
            // width is ignored and two bytes always come back, high byte first: a stored 0x1234
            // reads as { 0x12, 0x34 }.
            ushort v = Regs[regaddr[0]];
            return new byte[] { (byte)(v >> 8), (byte)v };
        }

        public void I2CWriteReg(int device, byte[] regaddr, byte[] regvalue)
        {
            Device = device;
            // The high byte comes first, so { 0x12, 0x34 } stores 0x1234. At least two value bytes
            // are required.
            Regs[regaddr[0]] = (ushort)((regvalue[0] << 8) | regvalue[1]);
        }

        /// <summary>
        /// Buffered reads and GPIO do nothing here; the tests below use only single-register reads
        /// and writes.
        /// </summary>
        public int I2CReadBufferReg(int device, byte[] regaddr, int width, out uint[] data) { data = null; return 0; }
        public ushort GPIOReadReg(int device) { return 0; }
        public void GPIOWriteReg(int device, ushort value) { }
        public void EEPROMDetails(out int SiteCode, out int CostCentre, out int BoardID, out string BoardDescription, out int PowerSource, out string BoardName, out long ID)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// RegisterClass with the tool's register map (ADUX1020Tool/ADPD103_R0.xml) and the
    /// memory bridge. Register state is global, so these share the collection of the other tests
    /// that connect a bridge.
    /// </summary>
    [Collection("Board")]
    public class AnalogRegisterTests : IDisposable
    {
        readonly RegisterClass m_rc = RegisterClass.Instance;

        public AnalogRegisterTests()
        {
            // Every test reloads the map, so each starts from the map's default values.
            Assert.True(m_rc.Initialize("ADPD103_R0.xml"));
        }

        public void Dispose()
        {
            // Disconnecting here keeps a connected bridge from leaking into the next test on the
            // shared singleton.
            m_rc.DisconnectBridge();
        }

        internal static MemoryBridge Connect(RegisterClass rc)
        {
            // The address passed here, 0x64, reaches the bridge as the device number, which the
            // field-write test checks.
            Assert.True(rc.ConnectBridge(MemoryBridge.Name, 0x64, 400, 6946082451443094626, false));
            // The cast holds only when the active bridge is this in-memory plug-in.
            return (MemoryBridge)BridgeMEFHandler.Instance.ActiveBridge;
        }

        [Fact]
        public void MapLoad_GivesAddressesDefaultsAndFields_AndAMissingFileIsRefused()
        {
            Assert.Equal("OP_MODE_CFG", m_rc.AddresstoRegName(0x10));
            // An address that the map does not contain gives null, not an exception.
            Assert.Null(m_rc.AddresstoRegName(0xFF));
            Assert.Equal(0x0050, m_rc.I2CGetRegisterValue("SAMPLING_FREQ", false));
            Assert.Contains("CHIP_ID (08)", m_rc.m_regBindingListAll.Select(r => r.Name));
            m_rc.UpdateFieldView("LED_TRIM");
            // Field names carry their bit range as [high:low]. ILED2_FINE covers the five bits 6
            // to 10.
            Assert.Equal(new[] { "ILED1_FINE [4:0]", "ILED2_FINE [10:6]", "ILED3_FINE [15:11]" }, m_rc.m_fieldBindingList.Select(f => f.Name));
            Assert.True(m_rc.IsFieldReadOnly("CHIP_ID", "DEV_ID"));

            Assert.False(m_rc.Initialize("NoSuchMap.xml"));
            // A failed load returns false and leaves the previously loaded map in place.
            Assert.Equal("OP_MODE_CFG", m_rc.AddresstoRegName(0x10));
        }

        [Fact]
        public void BitValues_ReplaceOnlyTheFieldBits()
        {
            BitValuesClass bvc = new BitValuesClass();
            // 0x07E0 has bits 5 to 10 all set, so reading them gives 0x3F. Clearing the same bits
            // in 0xFFFF gives 0xF81F.
            Assert.Equal(0x3F, bvc.getBitValues(0x07E0, 5, 10));
            Assert.Equal(0xF81F, bvc.setBitValues(0xFFFF, 0, 5, 10));
            // The value is masked to the field width: 0xFF written into bits 0 to 3 leaves only
            // 0x000F.
            Assert.Equal(0x000F, bvc.setBitValues(0, 0xFF, 0, 3));
        }

        [Fact]
        public void FieldWrite_KeepsTheOtherBits_FromTheDeviceOrFromTheCache()
        {
            MemoryBridge bridge = Connect(m_rc);
            bridge.Regs[0x24] = 0xFFFF;
            // The field write reads 0xFFFF from the device and clears bits 6 to 10, giving 0xF83F.
            // It then ORs in 5 << 6 = 0x140, giving 0xF97F.
            Assert.True(m_rc.I2CSetRegisterFieldValue("LED_TRIM", "ILED2_FINE", 5));
            Assert.Equal(0xF97F, bridge.Regs[0x24]);
            Assert.Equal(0x64, bridge.Device);
            Assert.Equal(5, m_rc.I2CGetRegisterFieldValue("LED_TRIM", "ILED2_FINE", false));

            // false: the other bits come from the cache (0xF97F), not from the device.
            bridge.Regs[0x24] = 0;
            Assert.True(m_rc.I2CSetRegisterFieldValue("LED_TRIM", "ILED1_FINE", 0, false));
            // The cached value 0xF97F has bits 0 to 4 cleared, giving 0xF960, even though the
            // device now holds 0.
            Assert.Equal(0xF960, bridge.Regs[0x24]);
        }

        [Fact]
        public void RegisterView_ShowsTheViewReadFromTheDevice_InHexOrDecimal()
        {
            MemoryBridge bridge = Connect(m_rc);
            bridge.Regs[0x12] = 0x0064;
            // true makes the view read every register from the device, so the bridge value 0x0064
            // shows up.
            m_rc.UpdateRegisterView(m_rc.GetListofViews[0], true);
            int row = m_rc.m_regBindingList.GetRegNames().IndexOf("SAMPLING_FREQ");
            // Hex values are shown with four digits and a 0x prefix.
            Assert.Equal("0x0064", m_rc.m_regBindingList[row].Value);

            bridge.Regs[0x12] = 0x00C8;
            m_rc.setRegFormatDec(row);
            // The refresh reads the device again, so the new value 0x00C8 appears in decimal as
            // 200.
            m_rc.DoBindingListRegisterRefresh(row);
            Assert.Equal("200", m_rc.m_regBindingList[row].Value);
            Assert.False(m_rc.isFormatHex(row));
        }
    }

    /// <summary>
    /// The tool's UDP remote-control server wired as the tool wires it: the register map, a
    /// connected bridge, an open view and the play/stop delegates. Its ports are set through the
    /// Options window as a user would (the defaults 50001/50002 belong to the "UDP ports" tests).
    /// </summary>
    [Collection("Board")]
    public class AnalogUdpServerTests : IDisposable
    {
        readonly RegisterClass m_rc = RegisterClass.Instance;
        readonly UDPTransferClass m_udp = UDPTransferClass.Instance;
        readonly OptionsWindowClass m_options = OptionsWindowClass.Instance;
        const int CommandPort = 50101, ResponsePort = 50102;
        /// <summary>
        /// The client is bound to the response port, so the server's replies reach it.
        /// </summary>
        readonly UdpClient m_client = new UdpClient(new IPEndPoint(IPAddress.Loopback, ResponsePort));

        public AnalogUdpServerTests()
        {
            Assert.True(m_rc.Initialize("ADPD103_R0.xml"));
            // With a 5-second receive timeout, a missing reply makes Receive throw instead of
            // hanging the test.
            m_client.Client.ReceiveTimeout = 5000;
            m_options.PortCommand = CommandPort;
            m_options.PortResponse = ResponsePort;
        }

        public void Dispose()
        {
            // Everything the test changed on the singletons is put back, including the default
            // ports, so other tests see the tool's normal state.
            m_udp.Shutdown();
            m_udp.PlayDelValue = null;
            m_udp.StopDelValue = null;
            m_udp.LoadConfigDelValue = null;
            m_udp.isconnected = false;
            m_udp.CurrentViewName = "No View";
            m_client.Close();
            m_rc.DisconnectBridge();
            m_options.PortCommand = 50001;
            m_options.PortResponse = 50002;
        }

        byte[] Send(params byte[] command)
        {
            m_client.Send(command, command.Length, new IPEndPoint(IPAddress.Loopback, CommandPort));
            IPEndPoint from = null;
            // Receive blocks until a datagram arrives or the timeout expires.
            return m_client.Receive(ref from);
        }

        [Fact]
        public void Server_AnswersReadWritePlayStopAndInvalidCommands()
        {
            MemoryBridge bridge = AnalogRegisterTests.Connect(m_rc);
            int plays = 0, stops = 0;
            // The delegates set the server state themselves, as the tool's handlers would, so the
            // next play or stop sees the new state.
            m_udp.PlayDelValue = (s, e) => { plays++; m_udp.state = UDPTransferClass.State.Play; };
            m_udp.StopDelValue = (s, e) => { stops++; m_udp.state = UDPTransferClass.State.Stop; };
            m_udp.state = UDPTransferClass.State.Stop;
            m_udp.isconnected = true;
            m_udp.CurrentViewName = m_udp.graphview;
            Assert.True(m_udp.Start());

            // The reply echoes the command byte with its high bit set. It then carries a status
            // byte of 0, a length of 2 and the two register bytes.
            Assert.Equal(new byte[] { 0x80, 0x00, 0x02, 0x0C, 0x42 }, Send(0x00, 0x01, 0x1B));
            // An address that the map does not know gives status 0x01 and no data.
            Assert.Equal(new byte[] { 0x80, 0x01, 0x00 }, Send(0x00, 0x01, 0xFF));
            // The length byte of 3 counts the address and the two value bytes. The value lands
            // big-endian in the bridge as 0x1234.
            Assert.Equal(new byte[] { 0x81, 0x00, 0x00 }, Send(0x01, 0x03, 0x1D, 0x12, 0x34));
            Assert.Equal(0x1234, bridge.Regs[0x1D]);
            Assert.Equal(new byte[] { 0x82, 0x00, 0x00 }, Send(0x02, 0x00));
            // A second play while already playing gets status 0x05, and the play delegate is not
            // called again, so plays stays at 1.
            Assert.Equal(new byte[] { 0x82, 0x05, 0x00 }, Send(0x02, 0x00));
            Assert.Equal(new byte[] { 0x83, 0x00, 0x00 }, Send(0x03, 0x00));
            Assert.Equal(new byte[] { 0xA0, 0x0A, 0x00 }, Send(0x20, 0x00));
            Assert.Equal(1, plays);
            Assert.Equal(1, stops);

            m_udp.isconnected = false;
            // With the connected flag cleared, the same read gets status 0xF0 and no data.
            Assert.Equal(new byte[] { 0x80, 0xF0, 0x00 }, Send(0x00, 0x01, 0x1B));

            // The config file list when the tool's SampleCfgs folder is not there: none, and the server serves on.
            Assert.False(System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\SampleCfgs\"));
            m_udp.LoadConfigDelValue = name => true;
            // With no config file folder present, this command gets status 0xE0 and the server
            // keeps answering. Here the reply byte is not simply the command byte with its high
            // bit set.
            Assert.Equal(new byte[] { 0x97, 0xE0, 0x00 }, Send(0x0D, 0x00));
            // An unknown command gets 0xFF.
            Assert.Equal(new byte[] { 0xFF, 0x00, 0x00 }, Send(0x7F, 0x00));
        }
    }
}
