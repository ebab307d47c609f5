/*
 * Implements the exported ASIC bridge interface over a UART link, handing register traffic to the
 * shared UARTTransferClass instance. Config stores the I2C address and bit rate, and a Connect
 * request goes ahead only once both are nonzero; OpenDevice then picks up the transfer instance
 * and either connects automatically or shows a port-selection form. Register reads and writes are
 * serialized through one mutex and optionally traced, while the buffered event read runs without
 * it. The transfer field is assigned only in OpenDevice and Autoconnect_uart, so every other
 * transfer call needs one of them to have run first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Reflection;
using System.ComponentModel.Composition;
using Analog.Generic;
using Analog.NetworkTransferClass;

namespace Analog.ASICBridge.UartDebug
{
    /// <summary>
    /// The MEF Export attribute lets a composition container discover this class as an
    /// IASICBridgeInterface implementation.
    /// </summary>
    [Export(typeof(IASICBridgeInterface))]
    public class BridgeDebug : IASICBridgeInterface
    {
        /// <summary>
        /// Starting value of m_GPIO_config; nothing in this class assigns that field again, so
        /// Query(GPIOConfig) keeps returning this constant.
        /// </summary>
        const byte GPIO_DEFAULT_CONFIG = 0xF0;
        const string BridgeName = "UART Bridge";
        /// <summary>
        /// Held by I2CReadReg and I2CWriteReg for the whole transfer, so the two never interleave
        /// on the UART link across threads.
        /// </summary>
        Mutex m_AccessMutex = new Mutex();
        byte m_I2Caddress;
        int m_I2Cbitrate;
        ushort m_GPIOState_config;
        ushort m_GPIO_config = GPIO_DEFAULT_CONFIG;
        bool m_trace;
        ConnectStateEnum m_ConnectState = ConnectStateEnum.NotConnected;
        /// <summary>
        /// Stays null until OpenDevice or Autoconnect_uart fetches UARTTransferClass.Instance.
        /// </summary>
        private UARTTransferClass uarttransferclass;

        public object Query(QueryEnum queryvalue)
        {
            // Results come back boxed; any query not listed returns null.
            switch (queryvalue)
            {
                case QueryEnum.Description: return BridgeName;
                case QueryEnum.State: return m_ConnectState;
                case QueryEnum.I2CAddress: return m_I2Caddress;
                case QueryEnum.I2CBitRate: return m_I2Cbitrate;
                case QueryEnum.GPIOConfig: return m_GPIO_config;
                default: return null;
            }
        }

        public bool Config(ConfigEnum configvalue, object value)
        {
            switch (configvalue)
            {
                case ConfigEnum.Connect:
                    // Connect needs earlier I2CAddress and I2CBitRate configs with nonzero values,
                    // plus a non-null value that unboxes as long in the next step.
                    if (value == null || m_I2Caddress == 0 || m_I2Cbitrate == 0)
                    {
                        ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, string.Format("Err (1): {0} {1} {2}", value, m_I2Caddress, m_I2Cbitrate), false);
                        return false;
                    }
                    if (OpenDevice((long)value))
                    {
                        m_ConnectState = ConnectStateEnum.Connected;
                        return true;
                    }
                    // A failed open resets the state, so a bridge that was Connected before is
                    // reported NotConnected afterwards.
                    m_ConnectState = ConnectStateEnum.NotConnected;
                    ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to open the bridge", false);
                    return false;

                case ConfigEnum.DisConnect:
                    // Uses the transfer instance, so it depends on an earlier connect attempt
                    // having assigned it.
                    uarttransferclass.DestroyClients();
                    m_ConnectState = ConnectStateEnum.NotConnected;
                    return true;

                case ConfigEnum.I2CAddress:
                    // Unboxing needs an exact boxed byte; a boxed int such as 0x48 throws
                    // InvalidCastException instead of converting.
                    m_I2Caddress = (byte)value;
                    System.Console.WriteLine("i2c address reset to 0x{0:X} ", m_I2Caddress);
                    return true;

                case ConfigEnum.I2CBitRate:
                    // Same rule as the address: the value must be a boxed int, stored as kHz for
                    // the log line.
                    m_I2Cbitrate = ((int)value);
                    System.Console.WriteLine("i2c Bitrate reset to {0} kHz", m_I2Cbitrate);

                    return true;

                case ConfigEnum.TraceEnable:
                    m_trace = (bool)value;
                    return true;

                case ConfigEnum.GPIOConfig:
                    return true;

                case ConfigEnum.GPIOState:
                    m_GPIOState_config = (ushort)value;
                    return true;

            }
            // Any ConfigEnum value without a case falls out of the switch and reports false.
            return false;
        }

        public byte[] I2CReadReg(int device, byte[] regaddr, int width)
        {
            bool readStatus = false;
            m_AccessMutex.WaitOne();
            try
            {
                // The buffer of width bytes is passed by ref, so ReadRegister may fill it or hand
                // back another array.
                byte[] readValue = new byte[width];

                readStatus = uarttransferclass.ReadRegister(regaddr, width, ref readValue);
                if (readStatus == true)
                {
                    Trace(MethodBase.GetCurrentMethod().Name, regaddr, readValue);
                    return readValue;
                }
                else
                {
                    ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Operation Failed", false);
                }
            }
            catch
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Operation Failed", false);
            }
            finally
            {
                m_AccessMutex.ReleaseMutex();
            }
            // Reached after a false status or any exception, so callers must treat null as a
            // failed read.
            return null;
        }
     
        public int I2CReadBufferReg(int device,byte[] regaddr, int width,out uint[] data)
        {

            bool lvEventDataStatus;
            data = null;
            // The transfer's bool result is mapped to 1 or 0, and data holds whatever
            // ReadEventData produced.
            lvEventDataStatus = uarttransferclass.ReadEventData(width, out data);
            if (lvEventDataStatus == true)
            {
                return (1);
            }
            else
           {
                return (0);
            }
        }


        public void I2CWriteReg(int device, byte[] regaddr, byte[] regvalue)
        {
            m_AccessMutex.WaitOne();
            try
            {
                // The write length comes from regvalue, so a null regvalue throws here, inside the
                // try, and is logged and rethrown like a failed write.
                bool writeStatus = uarttransferclass.WriteRegister(regaddr, regvalue.Length, regvalue);
                if (writeStatus == true)
                {
                    Trace(MethodBase.GetCurrentMethod().Name, regaddr, regvalue);
                }
                else
                {
                    // Turns a false status into an exception so the single catch below both logs
                    // it and passes it to the caller.
                    throw new System.IO.IOException("Operation Failed");
                }

            }
            catch
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Operation Failed", false);
                // The caller learns of the failure from the exception, as the interface has no result.
                throw;
            }
            finally
            {
                // Released in finally so the mutex is freed even when the catch rethrows.
                m_AccessMutex.ReleaseMutex();
            }
        }

        public ushort GPIOReadReg(int device)
        {
            return 0;
        }

        public void GPIOWriteReg(int device, ushort value)
        {
        }


        private bool OpenDevice(long uid)
        {
            uarttransferclass = UARTTransferClass.Instance;
            // The form's is_uartconnected flag is read right after construction to decide whether
            // any port exists, and read again after the attempt.
            Connect connectForm = new Connect();
            
            if (!connectForm.is_uartconnected)
            {
                System.Windows.Forms.MessageBox.Show("No UART port(s) found\nCheck the port connection");
                // When no UART port is found, the shared connection type falls back to NONE for
                // later attempts, and the method returns false.
                uarttransferclass.m_ConnectType = UARTTransferClass.ConnectionType.NONE;
            }
            else 
            {
                // AUTO_CONNECT connects without showing the form, and SELECT_PORT opens it
                // modally; any other type does neither, so the result rests on the flag as
                // constructed.
                if (uarttransferclass.m_ConnectType == UARTTransferClass.ConnectionType.AUTO_CONNECT)
                {

                    connectForm.Connect_UartCOMPort();

                }
                else if (uarttransferclass.m_ConnectType == UARTTransferClass.ConnectionType.SELECT_PORT)
                {

                    connectForm.ShowDialog();
                }
            }
            connectForm.Dispose();
            // This flag is the only success signal; Config turns it into Connected or
            // NotConnected.
            if (connectForm.is_uartconnected)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Always shows the dialog whatever m_ConnectType holds, and leaves m_ConnectState
        /// unchanged.
        /// </summary>
        public void Autoconnect_uart()
        {
            uarttransferclass = UARTTransferClass.Instance;
            Connect connectForm = new Connect();
            connectForm.ShowDialog();
            connectForm.Dispose();

        }

       


        /// <summary>
        /// Builds a hex dump only when tracing is on; for example, addr {0x01, 0x2A} and value
        /// {0xFF} from I2CReadReg give "Bridge Trace I2CReadReg: 01 2A  = FF ".
        /// </summary>
        private void Trace(string lead, byte[] addr, byte[] value)
        {
            if (m_trace)
            {
                string msg = "Bridge Trace " + lead + ": ";
                for (int i = 0; i < addr.Length; i++)
                {
                    msg += addr[i].ToString("X2") + " ";
                }
                msg += " = ";
                for (int i = 0; i < value.Length; i++)
                {
                    msg += value[i].ToString("X2") + " ";
                }
                ExceptionPrint.PrintInfo(msg);
            }
        }

        /// <summary>
        /// Reading the board details from the bridge eeprom is not
        /// supported by the UART bridge; an exception is always raised.
        /// </summary>
        /// <param name="SiteCode">Site Code of the manufactured Site</param>
        /// <param name="CostCentre">Cost Center Code </param>
        /// <param name="BoardID">Produced part number</param>
        /// <param name="BoardDescription">Description of the manufactured board</param>
        /// <param name="PowerSource">Power Source</param>
        /// <param name="BoardName">Name of the board</param>
        /// <param name="ID">Serial number of the board</param>
        public void EEPROMDetails(out int SiteCode, out int CostCentre, out int BoardID, out string BoardDescription, out int PowerSource, out string BoardName, out long ID)
        {
           
                Exception ex = new Exception("UART Bridge does not support this feature");
                // Logged before being thrown; since the method always throws, C# does not require
                // the out parameters to be assigned.
                ExceptionPrint.PrintException(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                throw ex;
           
        }
    }
}
