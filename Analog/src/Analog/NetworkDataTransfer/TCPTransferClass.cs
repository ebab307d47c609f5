namespace Analog.NetworkDataTransfer
{
    /// <summary>
    /// The TCP side of the network transfer. The tool only holds its shared instance; all
    /// transfers go over UDP (UDPTransferClass).
    /// </summary>
    public class TCPTransferClass
    {
        private static readonly TCPTransferClass m_instance = new TCPTransferClass();

        public static TCPTransferClass Instance
        {
            get { return m_instance; }
        }

        private TCPTransferClass()
        {
        }
    }
}
