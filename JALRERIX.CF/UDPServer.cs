/*
 * Runs a UDP endpoint that binds to a local address, receives datagrams on a background thread and
 * sends commands to one configured remote address. Each received datagram is appended to a buffer
 * shared under lockObj and also raised through MessageReceived. Read clears that buffer, sends a
 * command and waits briefly for reply bytes. Initialization must succeed before SendMessage or
 * Read, since both use the socket it creates and the UDPProperty in PortInfo. UnInitialization
 * closes the socket, which ends the receive loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace JALRERIX.CF
{
    /// <summary>
    /// 一个udp服务器的分解
    /// </summary>
    public class UDPServer : IProtocolComm
    {
        #region Private Member

        #region Server Server

        /// <summary>
        /// 真正的用于处理数据交互的对象
        /// </summary>
        private Socket _socketServer = null;
        /// <summary>
        /// 用于侦听数据的远程对象
        /// </summary>
        private EndPoint _clientRemote = null;
        /// <summary>
        /// 用于等待的锁对象
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// 用于接收数据的缓存
        /// </summary>
        private List<byte> _result = null;
        /// <summary>
        /// 退出接受的标志
        /// </summary>
        private bool _quitFlag = false;
        /// <summary>
        /// 接收客户端信息的线程
        /// </summary>
        private Thread _listernThread;

        #endregion

        #endregion

        #region Public

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public UDPServer()
        {
            CommType = CommType.UdpServer;
            _result = new List<byte>();
        }

        #endregion

        #endregion

        #region IProtocolComm 成员

        /// <summary>
        /// 获取错误消息
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// 获取通讯是否在线
        /// </summary>
        public bool IsCommOnline { get; private set; }

        /// <summary>
        /// 获取通讯的方式
        /// </summary>
        public CommType CommType { get; private set; }

        /// <summary>
        /// 获取通讯属性的信息
        /// </summary>
        public CommunicationProperty PortInfo { get; set; }

        /// <summary>
        /// 初始化当前的相关的对象
        /// </summary>
        /// <returns>是否操作成功</returns>
        public bool Initialization()
        {
            try
            {
                // Failures such as PortInfo not being a UDPProperty, an unparsable IpAddress or a
                // port already in use end in the catch, which returns false with the message in
                // Error.
                UDPProperty info = (UDPProperty)PortInfo;
                // Cleared so a loop started after an earlier close does not exit at once.
                _quitFlag = false;
                _socketServer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _socketServer.Bind(new IPEndPoint(IPAddress.Parse(info.IpAddress), info.Port));
                _listernThread = new Thread(ListenClientConnect);
                _listernThread.IsBackground = true;
                _listernThread.Start(_socketServer);
                IsCommOnline = true;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                _socketServer?.Close();
                return false;
            }
        }

        /// <summary>
        /// 持续的接收来自客户端的信息，本方法运行于独立的线程上，不停的侦听客户端的连接
        /// </summary>
        private void ListenClientConnect( object obj )
        {
            Socket server = (Socket)obj;
            // 65536 bytes holds any UDP datagram payload, so a single ReceiveFrom never has to
            // split one.
            byte[] buffer = new byte[65536];
            while (!_quitFlag)
            {
                int count;
                try
                {
                    // Reset on each pass so ReceiveFrom fills it with the sender of this datagram;
                    // the field is overwritten by every later datagram.
                    _clientRemote = new IPEndPoint(IPAddress.Any, 0);
                    count = server.ReceiveFrom(buffer, ref _clientRemote);
                }
                catch (Exception)
                {
                    //关闭服务时 ReceiveFrom 抛出异常，结束侦听
                    break;
                }
                // Only the count received bytes are copied, giving each event its own array
                // instead of the reused buffer.
                byte[] data = new byte[count];
                Array.Copy(buffer, data, count);
                lock (lockObj)
                {
                    _result.AddRange(data);
                }
                // Handlers run on the listener thread, outside the lock, so a slow handler delays
                // the next receive.
                MessageReceived?.Invoke(this, new CommArges(data, _clientRemote));
            }
        }

        /// <summary>
        /// 使用给出的客户端来和服务器通信，服务器发送命令当客户端
        /// </summary>
        /// <param name="cmd">协议指令</param>
        /// <returns>返回的结果数据</returns>
        public byte[] Read(byte[] cmd)
        {
            lock (lockObj)
            {
                // Stale bytes are dropped so the wait below only ends on data arriving after this
                // point.
                _result.Clear();
            }
            // A failed send returns null, while a timeout below returns an empty array.
            if (!SendMessage(cmd))
            {
                return null;
            }
            //等待应答，最多1秒
            SpinWait.SpinUntil(() => { lock (lockObj) { return _result.Count > 0; } }, 1000);
            // SpinUntil stops at the first received byte or after 1000 ms, so a reply split over
            // several datagrams may be only partly returned.
            lock (lockObj)
            {
                return _result.ToArray();
            }
        }

        /// <summary>
        /// 关闭侦听服务
        /// </summary>
        /// <returns>是否成功</returns>
        public bool UnInitialization()
        {
            close();
            return true;
        }

        /// <summary>
        /// 关闭服务
        /// </summary>
        private void close()
        {
            // The flag is set before Close so the loop ends even if ReceiveFrom returns once more;
            // Close makes a pending ReceiveFrom throw, which breaks the loop.
            _quitFlag = true;
            IsCommOnline = false;
            _socketServer?.Close();
            _listernThread?.Join(1000);
        }

        /// <summary>
        /// 向客户端发送指令
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool SendMessage(byte[] stream)
        {
            try
            {
                UDPProperty info = (UDPProperty)PortInfo;
                // Before Initialization _socketServer is null, so this throws and SendMessage
                // returns false.
                _socketServer.SendTo(stream, new IPEndPoint(IPAddress.Parse(info.ToIpAddress), info.ToPort));
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 来自客户端的消息接收间间触发的方法
        /// </summary>
        public event EventHandler<CommArges> MessageReceived;
        #endregion
    }
}
