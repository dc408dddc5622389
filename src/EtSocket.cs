/*
 * Wraps one UdpClient that sends each EtPacket as two datagrams, header then payload, and reads
 * them back on a background worker that raises PacketReceived for every well-formed pair. Open
 * uses the server flag to decide which address/port pair it listens on and which it sends to, so a
 * server and a client built with the same settings address each other. Set the address and port
 * properties before Open. Close stops the worker by closing the socket and then, unless a
 * PacketReceived handler calls it, waits until the worker reports that it has exited. A named
 * mutex serializes sends. On the server side, a failed receive blocks sending until a later
 * packet is read successfully.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Alea.Api
{
    /// <summary>
    /// BriviZa API communication layer based on sockets
    /// was defined and implemented here for easy use and exchange
    /// all commmunication to the BriviZa server is based on UDP and therefore is considered unreliable.
    /// Some messages can be lost so that in this case they have to be resent by the client.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EtSocket
    {
        #region Event

        /// <summary>
        /// delegate for packet events
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event parameters</param>
        [System.Runtime.InteropServices.ComVisible(false)]
        public delegate void EtPacketEventHandler(object sender, EtPacketReceivedArgs e);

        /// <summary>
        /// packet event... this event is fired if a packet is received
        /// </summary>
        public event EtPacketEventHandler PacketReceived;

        #endregion

        #region Members
        // controls access to the socket communication
        private readonly Mutex _mutex = new Mutex(false, "EtSocketMutex");
        /// <summary>
        /// Bound to the listen endpoint by Open and set back to null by Close; SendPacket,
        /// ReadPacket and Close treat null as "not open".
        /// </summary>
        private UdpClient _udp;
        private IPEndPoint _targetEndPoint;
        private IPEndPoint _listenEndPoint;
        /// <summary>
        /// Loop condition of the reader; volatile because Close writes it on the caller's thread
        /// while the worker reads it.
        /// </summary>
        private volatile bool _running;
        /// <summary>
        /// Set by the worker as its last action; Close spins on it, so it must be reset before each
        /// new worker starts.
        /// </summary>
        private volatile bool _killed;
        private BackgroundWorker _readThread;
        /// <summary>
        /// The thread that runs the worker and its PacketReceived handlers; Close does not wait
        /// for the worker when a handler calls it.
        /// </summary>
        private Thread _readerThread;
        /// <summary>
        /// Only read in ReadPacket's SocketException path.
        /// </summary>
        private bool _server;
        /// <summary>
        /// True while sends are refused: set on the server when a receive throws a SocketException,
        /// and cleared after any packet passes all checks.
        /// </summary>
        private volatile bool _lockInterface;

        /// <summary>
        /// Both defaults are loopback, so an unconfigured server and client only reach each other
        /// on the same machine.
        /// </summary>
        private IPAddress _address1 = IPAddress.Parse("127.0.0.1");
        private IPAddress _address2 = IPAddress.Parse("127.0.0.1");
        /// <summary>
        /// Port1 is where the server listens and the client sends; Port2 is the reverse.
        /// </summary>
        private int _port1 = 27412;
        private int _port2 = 27413;

        #endregion

        #region Public

        /// <summary>
        /// open the udp socket
        /// the user of this class has to set the IP address, port for target and listening
        /// in addition he has to tell if he is the server
        /// </summary>
        /// <param name="server">true if the hosting application is the server</param>
        /// <returns>true if successful</returns>
        public bool Open(bool server)
        {
            // Stored so ReadPacket can tell whether a receive failure should lock sending.
            _server = server;

            if (server)
            {
                // we have to specify the target and read endpoints
                _targetEndPoint = new IPEndPoint(_address2, _port2);
                _listenEndPoint = new IPEndPoint(_address1, _port1);
            }
            else
            {
                // we have to specify the target and read endpoints
                _listenEndPoint = new IPEndPoint(_address2, _port2);
                _targetEndPoint = new IPEndPoint(_address1, _port1);
            }

            try
            {
                // bind to the specified port number
                _udp = new UdpClient(_listenEndPoint);
            }
            catch (SocketException e)
            {
                Console.WriteLine("ET Socket: " + e.Message);
                return false;
            }

            // create a new read thread so that it does not block the application
            _readThread = new BackgroundWorker();

            // ready to run
            _running = true;
            // Reset before the worker starts so that Close waits for this worker and not one from
            // an earlier Open.
            _killed = false;
            _readThread.DoWork += backgroundWorker_DoRead;
            _readThread.RunWorkerAsync();

            return true;
        }

        /// <summary>
        /// close the udp socket
        /// </summary>
        public void Close()
        {
            // Does nothing if Open never succeeded or Close already ran, so a second call is
            // harmless.
            if (_udp != null)
            {
                // Cleared first so the loop does not start another read after the blocked Receive
                // is released.
                _running = false;

                // first terminate the read socket so the worker thread will return
                try
                {
                    // Closing the socket makes the pending blocking Receive throw, which is the
                    // only way the worker gets out of a read that has no incoming data.
                    _udp.Close();
                }
                catch (SocketException e)
                {
                    Console.WriteLine(e.Message);
                }

                // wait until the read thread is killed, unless a handler on that thread called
                // Close: the worker then exits when the handler returns
                while (!_killed && Thread.CurrentThread != _readerThread)
                {
                    // Polls every 10 ms; with no PacketReceived subscribers the worker only
                    // sleeps, so it notices _running within about 50 ms.
                    Thread.Sleep(10);
                }

                // delete udp object and endpoints
                _udp = null;
                // After Close, ListenEP and TargetIP return null until the next Open.
                _targetEndPoint = null;
                _listenEndPoint = null;
            }
        }

        /// <summary>
        /// IP address for the first endpoint
        /// </summary>
        public string Address1
        {
            get
            {
                return _address1.ToString();
            }
            set
            {
                // IPAddress.Parse throws on text that is not a valid address; the new value is
                // only used at the next Open.
                _address1 = IPAddress.Parse(value);
            }
        }

        /// <summary>
        /// IP address for the second endpoint
        /// </summary>
        public string Address2
        {
            get
            {
                return _address2.ToString();
            }
            set
            {
                _address2 = IPAddress.Parse(value);
            }
        }

        /// <summary>
        /// IP port number for the first endpoint
        /// </summary>
        public int Port1
        {
            get
            {
                return _port1;
            }
            set
            {
                // No range check here; an out-of-range port makes the IPEndPoint constructor in
                // Open throw, outside its try block.
                _port1 = value;
            }
        }

        /// <summary>
        /// IP port number for the second endpoint
        /// </summary>
        public int Port2
        {
            get
            {
                return _port2;
            }
            set
            {
                _port2 = value;
            }
        }

        /// <summary>
        /// the endpoint which is listening to incoming requests
        /// </summary>
        public IPEndPoint ListenEP
        {
            get
            {
                // Null before Open and after Close.
                return _listenEndPoint;
            }
        }

        /// <summary>
        /// The target point for sending data
        /// </summary>
        public IPEndPoint TargetIP
        {
            get
            {
                return _targetEndPoint;
            }
        }

        /// <summary>
        /// send a packet to the server or client
        /// </summary>
        /// <param name="packet">the packet to send</param>
        public bool SendPacket(EtPacket packet)
        {
            if (_udp == null)
            {
                return false;
            }

            // Refused while a server-side receive failure is unresolved; the caller gets false and
            // must resend later.
            if (_lockInterface)
            {
                return false;
            }

            // Every exit path below releases the mutex exactly once, including each catch, so any
            // new return must do the same.
            try
            {
                // critical code begin
                _mutex.WaitOne();

                // send the udp packets
                if (packet.Header.DataBytes.Length == 0)
                {
                    // A header with no bytes sends nothing and counts as a failure.
                    _mutex.ReleaseMutex();
                    return false;
                }

                if (packet.Header.DataBytes.Length != 0)
                {
                    // The header and payload go out as two separate datagrams, and the reader
                    // takes them with two consecutive Receive calls. Holding the mutex across both
                    // sends keeps another sender sharing this named mutex from putting a datagram
                    // between them.
                    _udp.Send(packet.Header.DataBytes, packet.Header.DataBytes.Length, _targetEndPoint);
                }

                // A packet with only a header is complete after one datagram and reports success.
                if (packet.Payload.DataBytes.Length == 0)
                {
                    _mutex.ReleaseMutex();
                    return true;
                }

                _udp.Send(packet.Payload.DataBytes, packet.Payload.DataBytes.Length, _targetEndPoint);
            }
            catch (ObjectDisposedException e)
            {
                Console.WriteLine("ET Socket: " + e.Message);
                _mutex.ReleaseMutex();
                return false;
            }
            catch (SocketException e)
            {
                Console.WriteLine("ET Socket: " + e.Message);
                _mutex.ReleaseMutex();
                return false;
            }
            catch (AccessViolationException e)
            {
                Console.WriteLine("ET Socket: " + e.Message);
                _mutex.ReleaseMutex();
                return false;
            }
            catch (NullReferenceException e)
            {
                Console.WriteLine("ET Socket: " + e.Message);
                _mutex.ReleaseMutex();
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine("ET Socket: " + e.Message);
                _mutex.ReleaseMutex();
                return false;
            }

            _mutex.ReleaseMutex();
            return true;
        }
        #endregion

        #region Private

        /// <summary>
        /// helper method to read a packet from the socket, is executed in a worker thread
        /// </summary>
        private EtPacket ReadPacket()
        {
            if (_udp == null)
            {
                return null;
            }

            // Receive needs a ref endpoint and overwrites it with the sender of each datagram.
            var remoteEp = new IPEndPoint(_targetEndPoint.Address, _targetEndPoint.Port);
            var packet = new EtPacket();
            try
            {
                // get the header
                packet.Header.DataBytes = _udp.Receive(ref remoteEp);

                // If the header is rejected, the packet is dropped, and the next datagram that
                // arrives is read as a new header.
                if (!packet.Header.CheckHeaderFormat())
                {
                    Console.WriteLine("ET Socket: bad header format");
                    return null;
                }

                // create a payload object for the command
                if (!packet.CreatePayload(packet.Header.CommandType))
                {
                    // CreatePayload picks the payload object from the header's command type; an
                    // unknown type drops the packet before the payload datagram is read.
                    Console.WriteLine("ET Socket: unknown command type");
                    return null;
                }

                // get the payload				
                packet.Payload.DataBytes = _udp.Receive(ref remoteEp);

                // The length declared in the header must equal the size of the second datagram;
                // for example, a header declaring 12 bytes followed by an 8-byte datagram drops
                // the packet.
                if (packet.Header.PayloadLength != packet.Payload.DataBytes.Length)
                {
                    Console.WriteLine("ET Socket: wrong payload length");
                    return null;
                }
            }
            catch (SocketException e)
            {
                // socket operations blocks, so we get a exception at the end!!
                if (_server)
                {
                    // Also reached when Close closes the socket under a blocked Receive, so a
                    // closed server socket ends with sends locked; the client never locks.
                    _lockInterface = true;
                }
                Console.WriteLine("Et Socket: " + e.Message);
                return null;
            }
            catch (ObjectDisposedException e)
            {
                Console.WriteLine("Et Socket: " + e.Message);
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine("Et Socket: " + e.Message);
                return null;
            }
            // Any packet that passes every check unlocks sending.
            _lockInterface = false;
            return packet;
        }

        /// <summary>
        /// method is executed in a worker thread, it checks if packets are ready to receive
        /// if a packet was received the PacketReceived event will be fired
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void backgroundWorker_DoRead(object sender, DoWorkEventArgs e)
        {
            // This is a low-level thread that reads the socket however it does no immediate processing.
            _readerThread = Thread.CurrentThread;
            Thread.CurrentThread.Priority = ThreadPriority.Highest;

            try
            {
                while (_running)
                {
                    // wait for the event
                    if (PacketReceived == null)
                    {
                        // With no subscribers, nothing is read and incoming datagrams stay in the
                        // socket's receive buffer.
                        Thread.Sleep(50);
                        continue;
                    }

                    // Blocks until a datagram arrives or the socket is closed; returns null for any
                    // rejected or failed read.
                    var packet = ReadPacket();
                    if (packet != null)
                    {
                        // Handlers run on this high-priority worker thread, so a slow handler delays
                        // the next read.
                        PacketReceived?.Invoke(this, new EtPacketReceivedArgs(packet));
                    }
                }
            }
            finally
            {
                // Reached after _running turns false or a handler throws; this is the signal Close
                // waits for.
                _killed = true;
            }
        }
        #endregion
    }
}
