using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Analog.Register;
using Analog.NetworkTransferClass;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The UART bridge as the tool wires it: RegisterClass -> BridgeMEFHandler -> BridgeDebug (006,
    /// found by MEF in the test folder) -> UARTTransferClass -> serial port -> board stand-in.
    /// </summary>
    [Collection("Board")]
    public class BridgeTests : IDisposable
    {
        const string Bridge = "UART Bridge";
        readonly BoardFixture m_board;
        readonly RegisterClass m_rc = RegisterClass.Instance;
        readonly UARTTransferClass m_uart = UARTTransferClass.Instance;

        public BridgeTests(BoardFixture board)
        {
            m_board = board;
            Assert.True(m_rc.Initialize("ADPD103_R0.xml"));
        }

        public void Dispose()
        {
            m_rc.DisconnectBridge();
            if (m_uart.serialPort.IsOpen)
            {
                m_uart.serialPort.Close();
            }
            // The flag is reset so that a dialog closed in one test does not affect the next.
            m_uart.is_UartFormClosed = false;
        }

        /// <summary>The tool's own connect call (MainWindows.Connection: address 47, delay 400, its UID).</summary>
        bool ConnectBridge(UARTTransferClass.ConnectionType type)
        {
            m_uart.m_ConnectType = type;
            return m_rc.ConnectBridge(Bridge, 47, 400, 6946082451443094626, false);
        }

        /// <summary>Runs action on each tick of a UI timer of this thread while a modal dialog is up.</summary>
        static Timer OnDialog(Action<Form> action)
        {
            // A WinForms timer ticks on this thread's message loop, which keeps running while a
            // modal dialog is shown. Disposing the returned timer stops it.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Only the first modal form found is handled on each tick.
                    if (form.Modal)
                    {
                        action(form);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void AutoConnectFindsBoardAndOpensPort()
        {
            Assert.True(ConnectBridge(UARTTransferClass.ConnectionType.AUTO_CONNECT));
            Assert.True(m_uart.serialPort.IsOpen);
            Assert.Equal(BoardFixture.Port, m_uart.serialPort.PortName);
        }

        [Fact]
        public void SelectPortConnectsOnChosenPort()
        {
            string title = null;
            using (OnDialog(form =>
            {
                title = form.Text;
                ((ComboBox)form.Controls.Find("cmb_ports", true)[0]).SelectedItem = BoardFixture.Port;
                ((Button)form.Controls.Find("btn_connect", true)[0]).PerformClick();
            }))
            {
                Assert.True(ConnectBridge(UARTTransferClass.ConnectionType.SELECT_PORT));
            }
            Assert.Equal("Select Port", title);
            Assert.True(m_uart.serialPort.IsOpen);
            // Connecting through the dialog's button does not mark the form as closed.
            Assert.False(m_uart.is_UartFormClosed);
        }

        [Fact]
        public void ConnectWithoutBoardFails()
        {
            // The board is stopped so that auto-connect finds nothing. The finally block restarts
            // it so later tests have a board.
            m_board.Stop();
            bool messageShown = false;
            try
            {
                using (OnDialog(form =>
                {
                    messageShown = true;
                    // Any modal form, such as the failure message, is closed so the connect call
                    // can return.
                    form.Close();
                }))
                {
                    Assert.False(ConnectBridge(UARTTransferClass.ConnectionType.AUTO_CONNECT));
                }
            }
            finally
            {
                m_board.Restart();
            }
            Assert.True(messageShown);
            // A failed connect resets the connection type to NONE.
            Assert.Equal(UARTTransferClass.ConnectionType.NONE, m_uart.m_ConnectType);
            Assert.False(m_uart.serialPort.IsOpen);
        }

        [Fact]
        public void RegistersWrittenByNameAndFieldReadBackFromBoard()
        {
            Assert.True(ConnectBridge(UARTTransferClass.ConnectionType.AUTO_CONNECT));
            // The register at address 0x08 is looked up by name and reads 0x0016 from the board.
            Assert.Equal(0x0016, m_rc.I2CGetRegisterValue(m_rc.AddresstoRegName(0x08)));

            Assert.True(m_rc.I2CSetRegisterValue("PULSE_OFFSET_A", 0x1234));
            Assert.True(m_rc.I2CSetRegisterValue("CH1_OFFSET_A", 0x2A5C));
            int ledDrv = m_rc.I2CGetRegisterValue("LED1_DRV");
            Assert.True(m_rc.I2CSetRegisterFieldValue("LED1_DRV", "ILED1_COARSE", 9));

            Assert.Equal(0x1234, m_rc.I2CGetRegisterValue("PULSE_OFFSET_A"));
            Assert.Equal(0x2A5C, m_rc.I2CGetRegisterValue("CH1_OFFSET_A"));
            // ILED1_COARSE takes the low four bits, so only those change: a read of 0x1234 would
            // become 0x1239.
            Assert.Equal((ledDrv & ~0xF) | 9, m_rc.I2CGetRegisterValue("LED1_DRV"));
            Assert.Equal(9, m_rc.I2CGetRegisterFieldValue("LED1_DRV", "ILED1_COARSE", true));
            // The board log records each write in lowercase hex followed by its result.
            Assert.Matches("> w [0-9a-f]+ 2a5c < PASS", m_board.Log());

            // A write the board never gets is reported, and the cache keeps the written value before it.
            m_uart.serialPort.Close();
            Assert.False(m_rc.I2CSetRegisterValue("PULSE_OFFSET_A", 0x4321));
            // false reads from the cache, which still holds 0x1234 from before the port was
            // closed.
            Assert.Equal(0x1234, m_rc.I2CGetRegisterValue("PULSE_OFFSET_A", false));
        }

        [Fact]
        public void FirmwareStatusGivesPlatformDeviceVersion()
        {
            Assert.True(ConnectBridge(UARTTransferClass.ConnectionType.AUTO_CONNECT));
            string device = null, platform = null, version = null;
            m_uart.M3_FirmwareStatus(ref device, ref platform, ref version);
            Assert.Equal(new[] { "ADPD103", "M360", "1.2.0" }, new[] { device, platform, version });
        }

        [Fact]
        public void RegisterReplySplitAcrossTwoReadsIsReadWhole()
        {
            // The board is restarted with an option that splits register replies, and the finally
            // block restores the normal board.
            m_board.Restart("--split-regs");
            try
            {
                Assert.True(ConnectBridge(UARTTransferClass.ConnectionType.AUTO_CONNECT));
                for (int i = 0; i < 2; i++)   // the first read of a process takes the start-up path
                {
                    byte[] data = new byte[2];
                    Assert.True(m_uart.ReadRegister(new byte[] { 0x08 }, 2, ref data));
                    Assert.Equal(new byte[] { 0x00, 0x16 }, data);
                }
            }
            finally
            {
                m_board.Restart();
            }
        }

        [Fact]
        public void FirmwareStatusWithoutReplyLeavesTheDetails_AndCommandsOnAClosedPortFail()
        {
            // With the port closed, play and resume both fail, and Play_clicked stays false.
            m_uart.current_mode = "Slot A 16-Bits";
            Assert.False(m_uart.SendCommand(UARTTransferClass.UARTCommands.PLAY, 0));
            Assert.False(m_uart.SendCommand(UARTTransferClass.UARTCommands.RESUME, 0));
            Assert.False(m_uart.Play_clicked);

            // The board is restarted with options under which the status request gets no reply,
            // and the port is opened directly without connecting a bridge.
            m_board.Restart("--mute", "i0");
            try
            {
                m_uart.serialPort.PortName = BoardFixture.Port;
                m_uart.serialPort.Open();
                // The "-" values show whether the status call leaves the details untouched.
                string device = "-", platform = "-", version = "-";
                m_uart.M3_FirmwareStatus(ref device, ref platform, ref version);
                Assert.Equal(new[] { "-", "-", "-" }, new[] { device, platform, version });
            }
            finally
            {
                m_uart.serialPort.Close();
                m_board.Restart();
            }
        }

        [Fact]
        public void DisconnectSendsQuitAndClosesPort()
        {
            Assert.True(ConnectBridge(UARTTransferClass.ConnectionType.AUTO_CONNECT));
            // Quit exchanges are counted before disconnecting, so a new one can be detected
            // whatever earlier tests logged.
            int quits = Regex.Matches(m_board.Log(), "> :@quit < :@ADPD103_M360").Count;
            Assert.True(m_rc.DisconnectBridge());
            Assert.False(m_uart.serialPort.IsOpen);
            Assert.True(Regex.Matches(m_board.Log(), "> :@quit < :@ADPD103_M360").Count > quits);
        }
    }
}
