using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Analog.Generic;
using Analog.NetworkTransferClass;

namespace Analog.ASICBridge.UartDebug
{
    /// <summary>
    /// Finds the board on the serial ports and opens UARTTransferClass.Instance.serialPort on it.
    /// Construction probes every port; Connect_UartCOMPort connects on the port found (Auto
    /// Connect) and ShowDialog lets the user pick the port (Select Port).
    /// </summary>
    public partial class Connect : Form
    {
        const int BAUD_RATE = 115200;
        /// <summary>
        /// The probe is the firmware info command; the board ends its reply with "OK".
        /// </summary>
        const string PROBE_COMMAND = "i0\n";
        const int PROBE_TIMEOUT_MS = 1000;

        private readonly UARTTransferClass m_uart = UARTTransferClass.Instance;
        /// <summary>
        /// True while the shared serial port is open on a port whose board answered the probe.
        /// </summary>
        public bool is_uartconnected = false;
        /// <summary>
        /// The port whose board answered, or null when none did.
        /// </summary>
        public string m_portName = null;

        /// <summary>
        /// Lists the serial ports and leaves the shared port open on the first one whose board
        /// answers; the port is closed again when none answers.
        /// </summary>
        public Connect()
        {
            InitializeComponent();
            string[] ports = SerialPort.GetPortNames();
            cmb_ports.Items.AddRange(ports);
            foreach (string port in ports)
            {
                if (OpenPort(port))
                {
                    m_portName = port;
                    is_uartconnected = true;
                    break;
                }
            }
            if (m_portName != null)
            {
                cmb_ports.SelectedItem = m_portName;
            }
            else if (cmb_ports.Items.Count > 0)
            {
                cmb_ports.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Connects on the port found at construction, reopening it if it was closed since.
        /// </summary>
        public void Connect_UartCOMPort()
        {
            if (m_portName != null && !m_uart.serialPort.IsOpen)
            {
                OpenPort(m_portName);
            }
            is_uartconnected = m_portName != null && m_uart.serialPort.IsOpen;
        }

        /// <summary>
        /// Opens the shared port on portName (115200 8N1, NewLine "\n") and sends the probe. Returns
        /// true with the port left open when the board answers; otherwise closes it.
        /// </summary>
        private bool OpenPort(string portName)
        {
            SerialPort sp = m_uart.serialPort;
            try
            {
                if (sp.IsOpen)
                {
                    sp.Close();
                }
                sp.PortName = portName;
                sp.BaudRate = BAUD_RATE;
                sp.DataBits = 8;
                sp.Parity = Parity.None;
                sp.StopBits = StopBits.One;
                sp.NewLine = "\n";
                sp.Open();
                sp.DiscardInBuffer();
                sp.Write(PROBE_COMMAND);
                string reply = "";
                for (int waited = 0; waited < PROBE_TIMEOUT_MS && !reply.Contains("OK"); waited += 20)
                {
                    Thread.Sleep(20);
                    // Mono's ReadExisting waits for data when none is there, so it is only called
                    // once bytes have arrived.
                    if (sp.BytesToRead > 0)
                    {
                        reply += sp.ReadExisting();
                    }
                }
                if (reply.Contains("OK"))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, portName + ": " + ex.Message, false);
            }
            if (sp.IsOpen)
            {
                sp.Close();
            }
            return false;
        }

        private void btn_connect_Click(object sender, EventArgs e)
        {
            string port = cmb_ports.SelectedItem as string;
            if (port != null && OpenPort(port))
            {
                m_portName = port;
                is_uartconnected = true;
                DialogResult = DialogResult.OK;
                return;
            }
            is_uartconnected = false;
            lbl_status.Text = "No board answered on " + port;
        }

        /// <summary>
        /// Closing the dialog without Connect while the port found at construction is open tells
        /// the caller, through is_UartFormClosed, to undo that connection.
        /// </summary>
        private void Connect_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && is_uartconnected)
            {
                m_uart.is_UartFormClosed = true;
            }
        }
    }
}
