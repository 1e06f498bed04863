/*
 * Connects to a TCP server as a client and passes on received bytes in two ways: as a
 * MessageReceived event for each chunk, and as a shared buffer that Read uses for send-and-wait
 * exchanges. PortInfo must hold a SocketProperty before Initialization is called. Initialization
 * connects with a timeout and only then starts a background receive thread. That thread appends
 * every chunk to _result under _lockResult, which Read clears and polls from the caller's thread.
 * UnInitialization sets _quitFlag and closes the socket, which unblocks Receive and ends the
 * thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Collections.Generic;
using System.IO.Ports;
using JALRERIX.CF;

namespace JALRERIX.CF
{
    /// <summary>
    /// Created the socket communication class, the client call.
    /// </summary>
    public class SocketClient : JALRERIX.CF.IProtocolComm
    {
        #region Attribute Definition
        private List<byte> _result = new List<byte>();
        private object _lockResult = new object();
        /// <summary>
        /// Synchronous communication for the socket
        /// </summary>
        private Socket _socket;
        Thread ThreadClient;
        private bool _quitFlag = false;
        int emptyMessageCount = 0;
        private object lockObj = new object();
        /// <summary>
        /// Shared by connect and CallBackMethod: the callback signals it when the asynchronous
        /// connect finishes, whether it succeeded or failed.
        /// </summary>
        private readonly ManualResetEvent TimeoutObject = new ManualResetEvent(false);

        private EventHandler<CommArges> _messageReceived;            //Received message event that will be called when you receive a message.
        private string _error;                                       //Error message string.
        private bool _isCommOnline;                                  //Whether communication is correct.
        private CommType _type = CommType.SocketClient;              //The type of communication.
        private CommunicationProperty _portInfo;                     //Communication properties.
        #endregion


        #region External Interface Attribute


        public string Error
        {
            get { return _error; }
            private set { _error = value; }
        }

        public bool IsCommOnline
        {
            get { return _isCommOnline; }
            private set { _isCommOnline = value; }
        }

        public CommType CommType
        {
            get { return _type; }
            private set { _type = value; }
        }

        public CommunicationProperty PortInfo
        {
            get { return _portInfo; }
            set { _portInfo = value; }
        }
        #endregion

        #region External Interface Methods
        /// <summary>
        /// Initializes the communication.
        /// </summary>
        /// <returns>successfully returned true , failure returns  false</returns>
        public bool Initialization()
        {
            try
            {
                // If PortInfo is another property type or null, the cast or the next member access
                // throws, the catch sets Error and the method returns false.
                SocketProperty info = (SocketProperty)PortInfo;
                _quitFlag = false;
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                if (info.IsClientBindPort)
                {
                    // Binds the local end to a fixed port on any interface before connecting, so
                    // the outgoing connection uses that source port.
                    _socket.Bind(new IPEndPoint(IPAddress.Any, info.ClientBindPort));
                }
                // Waits up to 3000 ms; IPAddress.Parse throws on a malformed address, which ends
                // in the catch.
                if (!connect(_socket, IPAddress.Parse(info.IpAddress), info.Port, 3000))
                {
                    _socket.Close();
                    return false;
                }
                ThreadClient = new Thread(Recv);
                // As a background thread it does not keep the process alive on exit.
                ThreadClient.IsBackground = true;
                ThreadClient.Start();
                IsCommOnline = true;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                _socket?.Close();
                return false;
            }
        }

        /// <summary>
        /// Receives until the server closes the connection or the client is unloaded.
        /// </summary>
        private void Recv()
        {
            // Each Receive returns at most 4096 bytes, so a longer message arrives as several
            // chunks, each raising its own event.
            byte[] buffer = new byte[4096];
            while (!_quitFlag)
            {
                int count;
                try
                {
                    // Blocks until data arrives; when UnInitialization closes the socket this
                    // throws and is treated like a closed connection.
                    count = _socket.Receive(buffer);
                }
                catch (Exception)
                {
                    count = 0;
                }
                //The server closed the connection.
                if (count == 0)
                {
                    break;
                }
                // Handlers get an array of exactly count bytes rather than the buffer that the
                // next Receive overwrites.
                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                lock (_lockResult)
                {
                    _result.AddRange(data);
                }
                _messageReceived?.Invoke(this, new CommArges(data, _socket));
            }
            // Reached on peer close, on a receive error or on quit.
            IsCommOnline = false;
        }
        /// <summary>
        /// Unloads the communication.
        /// </summary>
        /// <returns>If successfully returns true,failure returns false.</returns>
        public bool UnInitialization()
        {
            // Set before closing so the receive loop exits instead of retrying.
            _quitFlag = true;
            IsCommOnline = false;
            _socket?.Close();
            // Waits at most one second for the receive thread; the method returns true either way.
            ThreadClient?.Join(1000);
            return true;
        }

        /// <summary>
        ///Send data.
        /// </summary>
        /// <param name="stream">The data.</param>
        public bool SendMessage(byte[] stream)
        {
            bool bResult = true;
            try
            {
                // Before Initialization _socket is null; the exception is caught and the method
                // returns false.
                _socket.Send(stream);
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Read data and wait on the return.
        /// </summary>
        public byte[] Read(byte[] cmd)
        {
            // Cleared before sending so that only bytes arriving after the command count as its
            // reply.
            lock (_lockResult)
            {
                _result.Clear();
            }
            if (!SendMessage(cmd))
            {
                return null;
            }
            //Wait up to one second for the reply.
            SpinWait.SpinUntil(() => { lock (_lockResult) { return _result.Count > 0; } }, 1000);
            lock (_lockResult)
            {
                // The wait ends at the first chunk, so a reply spread over several receives may
                // come back partial; after a timeout this is an empty array, while null means the
                // send failed.
                return _result.ToArray();
            }
        }
        #endregion
            
        /// <summary>
        /// Connect the socket be timed out.
        /// </summary>
        private bool connect(Socket socket, IPAddress address, int port, int timeoutMSec)
        {
            bool bResult = true;
            // Clears any signal left by an earlier attempt so it cannot end this wait at once.
            TimeoutObject.Reset();
            socket.BeginConnect(address, port, new AsyncCallback(CallBackMethod), socket);
            // On timeout the connect is still pending; Initialization then closes the socket.
            if (!TimeoutObject.WaitOne(timeoutMSec, false))
            {
                Error = $"Connect to {address}:{port} timed out.";
                bResult = false;
            }
            else if (!socket.Connected)
            {
                //CallBackMethod has set the error.
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        ///Callback method.
        /// </summary>
        /// <param name="asyncresult">The asyncresult.</param>
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                ((Socket)asyncresult.AsyncState).EndConnect(asyncresult);
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            finally
            {
                // Signalled in finally so the wait ends early on a failed connect too, and connect
                // then sees Connected as false.
                TimeoutObject.Set();
            }
        }


        #region Event
        /// <summary>
        /// Handlers are stored in the private delegate that Recv invokes on the receive thread, not
        /// on the caller's thread.
        /// </summary>
        public event EventHandler<CommArges> MessageReceived
        {
            add
            {
                _messageReceived += value;
            }
            remove
            {
                _messageReceived -= value;
            }
        }

        #endregion
    }
}
