/*
 * Wraps one UDP socket that listens on a local port and a second one used for sending. Start binds
 * on every local address and keeps one asynchronous receive outstanding; each datagram is filtered
 * by AllowedSenders and raised through DataReceived on the thread that built the instance, using a
 * hidden Control. Sending needs a destination, set by SetDestination or the three-argument Send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace BradaVan.Global.TCPIP
{
    public class UDPException : Exception
    {
        public UDPException(string message)
            : base(message)
        { }
    }

    public class UDPEventArgs : EventArgs
    {
        public readonly byte[] UDPPayload;
        public readonly IPEndPoint Sender;
        public UDPEventArgs(byte[] buffer, IPEndPoint sender)
        {
            UDPPayload = buffer;
            Sender = sender;
        }
    }

    public class UDP
    {
        private UdpClient _udpClient;
        private IPEndPoint _endPoint;
        private UdpClient _udpSendClient;
        private IPEndPoint _destinationEp;
        /// <summary>
        /// Set by Stop so the receive callback that fires when the socket closes returns before
        /// EndReceive.
        /// </summary>
        private bool _closing = false;
        Control _control;
        public event UDPDelegate DataReceived = null;
        ReceiveInvokerDelegate _receiveInvoker;
        System.Collections.Generic.List<System.Net.IPAddress> _allowedSenders;

        public UDP()
        {
            _control = new Control();
            _control.CreateControl();
            _receiveInvoker = new ReceiveInvokerDelegate(OnDataReceived);
            _allowedSenders = new System.Collections.Generic.List<System.Net.IPAddress>();
        }

        private delegate void ReceiveInvokerDelegate(byte[] data);

        /// <summary>
        /// Binding errors such as a port already in use surface as UDPException carrying only the
        /// message.
        /// </summary>
        public void Start(int localPort)
        {
            try
            {
                _closing = false;
                _endPoint = new System.Net.IPEndPoint(IPAddress.Any, localPort);
                _udpClient = new UdpClient(_endPoint);
                _udpClient.BeginReceive(new AsyncCallback(acbReceiveDone), this);
            }
            catch (SocketException ex)
            {
                throw new UDPException(ex.Message);
            }
        }

        public void Stop()
        {
            _closing = true;
            if (_udpClient != null)
                _udpClient.Close();
        }

        /// <summary>
        /// Creates a fresh send client on every call, replacing the previous one.
        /// </summary>
        public void SetDestination(IPAddress ipAddress, int remotePort)
        {
            _destinationEp = new IPEndPoint(ipAddress, remotePort);
            _udpSendClient = new UdpClient();
        }

        /// <summary>
        /// Reuses an existing send client and only replaces the destination, so later Send(data)
        /// calls go to this endpoint too.
        /// </summary>
        public void Send(IPAddress ipAddress, int remotePort, byte[] data)
        {
            if (_udpSendClient == null)
                _udpSendClient = new UdpClient();

            _destinationEp = new IPEndPoint(ipAddress, remotePort);

            Send(data);
        }

        /// <summary>
        /// Throws until SetDestination or the three-argument Send has created a send client.
        /// </summary>
        public void Send(byte[] data)
        {
            if (_udpSendClient == null)
                throw new UDPException("remote end not defined");

            _udpSendClient.Send(data, data.Length, _destinationEp);
        }

        public System.Collections.Generic.List<System.Net.IPAddress> AllowedSenders
        {
            get
            {
                return _allowedSenders;
            }
            set
            {
                _allowedSenders = value;
            }
        }

        private void OnDataReceived(byte[] data)
        {
            OnDataReceived(data, _endPoint);
        }

        private void OnDataReceived(byte[] data, IPEndPoint sender)
        {
            // An empty AllowedSenders list accepts datagrams from anyone; otherwise only listed
            // addresses reach DataReceived.
            if (_allowedSenders.Count > 0 && !_allowedSenders.Contains(sender.Address))
            {
                return;
            }

            if (DataReceived != null)
                DataReceived(this, new UDPEventArgs(data, sender));
        }

        private void acbReceiveDone(IAsyncResult ar)
        {
            if (_closing) { return; }

            IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
            byte[] buffer = _udpClient.EndReceive(ar, ref sender);

            // The next receive is posted before this datagram is dispatched, so further datagrams
            // are read while the handlers run.
            _udpClient.BeginReceive(new AsyncCallback(acbReceiveDone), this);

            if (_control.InvokeRequired)
            {
                // Invoke blocks this callback thread until the handler has finished on the
                // control's thread.
                _control.Invoke((MethodInvoker)delegate { OnDataReceived(buffer, sender); });
            }
            else
            {
                OnDataReceived(buffer, sender);
            }
        }
    }
}
