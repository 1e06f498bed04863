/*
 * Runs a TCP server that listens on the configured address and port, accepts clients on a
 * background thread and starts one receive thread per client. Every receive thread appends
 * incoming bytes to one shared buffer and raises MessageReceived. SendMessage broadcasts to every
 * connected client, and Read clears the buffer, broadcasts, then waits up to one second for bytes
 * from any client. The client list is guarded by a reader-writer lock, the connection dictionary
 * by lockObj and the buffer by _lockResult. Initialization must succeed before sending, and
 * UnInitialization stops the listener and closes every client.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace JALRERIX.CF
{
    /// <summary>
    /// 提供对Socket模拟设备的
    /// </summary>
    public class SocketServer : IProtocolComm
    {
        #region 私有变量

        //的通讯时的保存数据的缓冲池
        private List<byte> _result;
        /// <summary>
        /// Guards _result: Read's clear and read and every receive thread's append all take this
        /// lock.
        /// </summary>
        private object _lockResult;

        //客户端的socket列表
        private List<Socket> _clientList;

        private object revLock;

        //私有的读写锁
        private ReaderWriterLock _rwlock;
        //侦听到的客户端的socket
        private Socket _socketServer;
        //接收客户端信息的线程
        private Thread _listernThread;

        // 退出接受的标志
        private bool _quitFlag;

        private int emptyMessageCount;

        /// <summary>
        /// 保存的所有的已经成功连接上的Device的一个字典对象
        /// </summary>
        private Dictionary<string, SocketInfo> ClientConnectionItems = new System.Collections.Generic.Dictionary<string, SocketInfo>();

        /// <summary>
        /// Guards ClientConnectionItems, which the accept thread, the receive threads and close()
        /// all change.
        /// </summary>
        private object lockObj = new object();

        private class SocketInfo
        {
            public SocketInfo(System.Net.Sockets.Socket client, bool isQuit)
            {
                this.Key = "";
                // RemoteEndPoint is read only when the client exists, and it can still be null for
                // a socket that never connected; either case leaves Key empty.
                if ((client != null) && (client.RemoteEndPoint != null))
                {
                    // The cast yields null for non-IP endpoints, which also keeps Key empty.
                    IPEndPoint iep = client.RemoteEndPoint as IPEndPoint;
                    if ((iep != null) && !string.IsNullOrEmpty(iep.ToString()))
                    {
                        // Key has the form "address:port", so two connections from one host on
                        // different ports get different keys.
                        this.Key = iep.ToString();
                    }
                }
                // IsQuit and Client are set even when Key stayed empty, so an entry can exist
                // without a usable dictionary key.
                this.IsQuit = isQuit;
                this.Client = client;
            }

            public string Key { get; set; }

            /// <summary>
            /// Checked by the receive loop on each pass and set to true once that loop ends.
            /// </summary>
            public bool IsQuit { get; set; }

            public System.Net.Sockets.Socket Client { get; set; }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public SocketServer()
        {
            CommType = CommType.SocketServer;
            _result = new List<byte>();
            _lockResult = new object();
            _clientList = new List<Socket>();
            _rwlock = new ReaderWriterLock();
        }
        #endregion

        #region IProtocolComm 成员

        /// <summary>
        /// 获取或设置错误信息
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// 获取通讯是否在线
        /// </summary>
        public bool IsCommOnline { get; private set; }

        /// <summary>
        /// 获取当前的通讯类型
        /// </summary>
        public CommType CommType { get; private set; }

        /// <summary>
        /// 获取或设置端口的信息
        /// </summary>
        public CommunicationProperty PortInfo { get; set; }

        /// <summary>
        /// 初始化当前的通讯对象，进行连接到远程的设备
        /// </summary>
        /// <returns>是否操作成功</returns>
        public bool Initialization()
        {
            try
            {
                // A PortInfo of another type makes this cast throw, and a null PortInfo throws on
                // the next member access; the catch below turns either into Error and a false
                // result.
                SocketProperty info = (SocketProperty)PortInfo;
                _quitFlag = false;
                _socketServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _socketServer.Bind(new IPEndPoint(IPAddress.Parse(info.IpAddress), info.Port));
                // Up to 10 pending connections can queue before Accept takes them.
                _socketServer.Listen(10);
                _listernThread = new Thread(ListenClientConnect);
                _listernThread.IsBackground = true;
                _listernThread.Start();
                IsCommOnline = true;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                // Frees the port if binding or listening failed; IsCommOnline is left unchanged.
                _socketServer?.Close();
                return false;
            }
        }

        /// <summary>
        /// 启动一个线程来侦听客户端的连接
        /// </summary>
        private void ListenClientConnect()
        {
            while (!_quitFlag)
            {
                Socket client;
                try
                {
                    // Blocks until a client connects; close() closing the listening socket makes
                    // this throw, which ends the loop.
                    client = _socketServer.Accept();
                }
                catch (Exception)
                {
                    //关闭服务时 Accept 抛出异常，结束侦听
                    break;
                }
                SocketInfo info = new SocketInfo(client, false);
                _rwlock.AcquireWriterLock(Timeout.Infinite);
                _clientList.Add(client);
                _rwlock.ReleaseWriterLock();
                lock (lockObj)
                {
                    // The indexer replaces an entry that has the same key instead of throwing as
                    // Add would.
                    ClientConnectionItems[info.Key] = info;
                }
                // Each client gets its own background thread, which receives the SocketInfo as its
                // start parameter.
                Thread revThread = new Thread(recv);
                revThread.IsBackground = true;
                revThread.Start(info);
            }
        }

        /// <summary>
        /// 关闭服务
        /// </summary>
        private void close()
        {
            // The flag is set first so the loops stop, and closing the listener unblocks Accept;
            // the join waits at most one second.
            _quitFlag = true;
            IsCommOnline = false;
            _socketServer?.Close();
            _listernThread?.Join(1000);
            // Closing each client makes its blocked Receive throw, so its receive thread leaves
            // the loop and waits here for the writer lock; its later Remove then finds nothing in
            // the cleared list.
            _rwlock.AcquireWriterLock(Timeout.Infinite);
            foreach (Socket client in _clientList)
            {
                client.Close();
            }
            _clientList.Clear();
            _rwlock.ReleaseWriterLock();
            lock (lockObj)
            {
                ClientConnectionItems.Clear();
            }
        }

        /// <summary>
        /// 接收客户端发来的消息，客户端可以是计算机，或者是其他具有socket模式的设备
        /// </summary>
        private void recv(object socketclientpara)
        {
            SocketInfo info = (SocketInfo)socketclientpara;
            byte[] buffer = new byte[4096];
            while (!_quitFlag && !info.IsQuit)
            {
                int count;
                try
                {
                    // Receive returns 0 when the client shuts down the connection; an exception is
                    // handled the same way, so both end this client's loop.
                    count = info.Client.Receive(buffer);
                }
                catch (Exception)
                {
                    count = 0;
                }
                //客户端断开
                if (count == 0)
                {
                    break;
                }
                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                lock (_lockResult)
                {
                    _result.AddRange(data);
                }
                // Raised on this client's receive thread, with that client's socket, so a handler
                // can reply to that one client.
                MessageReceived?.Invoke(this, new CommArges(data, info.Client));
            }
            // The client is removed from both collections before its socket is closed, so
            // SendMessage no longer reaches it.
            info.IsQuit = true;
            _rwlock.AcquireWriterLock(Timeout.Infinite);
            _clientList.Remove(info.Client);
            _rwlock.ReleaseWriterLock();
            lock (lockObj)
            {
                ClientConnectionItems.Remove(info.Key);
            }
            info.Client.Close();
        }
        /// <summary>
        /// 发送并接收消息的一个方法
        /// </summary>
        /// <param name="cmd">设备的指令</param>
        /// <returns>反馈的数据信息</returns>
        public byte[] Read(byte[] cmd)
        {
            lock (_lockResult)
            {
                // Clearing first keeps bytes from earlier traffic out of this reply.
                _result.Clear();
            }
            if (!SendMessage(cmd))
            {
                return null;
            }
            //等待应答，最多1秒
            SpinWait.SpinUntil(() => { lock (_lockResult) { return _result.Count > 0; } }, 1000);
            // Returns whatever has arrived when the wait ends: an empty array after a one-second
            // timeout, or possibly only part of a reply, from any client.
            lock (_lockResult)
            {
                return _result.ToArray();
            }
        }
        /// <summary>
        /// 关闭通讯的端口，请求释放相关资源
        /// </summary>
        /// <returns>是否成功</returns>
        public bool UnInitialization()
        {
            close();
            return true;
        }

        /// <summary>
        /// 发送一条单向的消息，不等待数据返回结果
        /// </summary>
        /// <param name="stream">待通信的数据</param>
        public bool SendMessage(byte[] stream)
        {
            // Several senders can hold the reader lock at once, while adding or removing clients
            // needs the writer lock and waits.
            _rwlock.AcquireReaderLock(Timeout.Infinite);
            try
            {
                // With no clients the call fails and sets Error instead of sending nothing.
                if (_clientList.Count == 0)
                {
                    Error = "没有已连接的客户端";
                    return false;
                }
                foreach (Socket client in _clientList)
                {
                    // If one client throws, the loop stops: clients earlier in the list already
                    // got the data, later ones do not, and the result is false.
                    client.Send(stream);
                }
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return false;
            }
            finally
            {
                // Runs on every path, including the early return, so the reader lock is always
                // released.
                _rwlock.ReleaseReaderLock();
            }
        }
        /// <summary>
        /// 消息并未服务端客户端收到之后所触发的时间对象
        /// </summary>
        public event EventHandler<CommArges> MessageReceived;
        #endregion
    }
}
