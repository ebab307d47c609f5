/*
 * Pairs a UdpClient with an IPEndPoint. The two-argument constructor sets both, the empty one
 * leaves them null, and Get returns only the client.
 */
using Analog.Generic;
using System.Net;
using System.Net.Sockets;
using Analog.Register;

namespace Analog.NetworkDataTransfer
{
    class UdpState
    {
        internal UdpState(UdpClient c, IPEndPoint e)
        {
            this.c = c;
            this.e = e;
        }
        internal UdpState()
        {
        }
        internal UdpClient c;
        internal IPEndPoint e;

        public UdpClient Get
        {
            get { return c; }
        }
    }
}
