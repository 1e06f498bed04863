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
            // Always reports success without opening a socket, so IsCommOnline stays false and
            // callers cannot rely on this result to know a device is connected.
            return true;
        }

        /// <summary>
        /// 启动一个线程来侦听客户端的连接
        /// </summary>
        private void ListenClientConnect()
        {

        }

        /// <summary>
        /// 关闭服务
        /// </summary>
        private void close()
        {
        }

        /// <summary>
        /// 接收客户端发来的消息，客户端可以是计算机，或者是其他具有socket模式的设备
        /// </summary>
        private void recv(object socketclientpara)
        {

        }
        /// <summary>
        /// 发送并接收消息的一个方法
        /// </summary>
        /// <param name="cmd">设备的指令</param>
        /// <returns>反馈的数据信息</returns>
        public byte[] Read(byte[] cmd)
        {
            // Returns null rather than an empty array, so every caller must check for null before
            // reading the reply.
            return null;
        }
        /// <summary>
        /// 关闭通讯的端口，请求释放相关资源
        /// </summary>
        /// <returns>是否成功</returns>
        public bool UnInitialization()
        {
            // Reports success even when nothing was opened, so it can be called repeatedly or
            // before Initialization.
            return true;
        }

        /// <summary>
        /// 发送一条单向的消息，不等待数据返回结果
        /// </summary>
        /// <param name="stream">待通信的数据</param>
        public bool SendMessage(byte[] stream)
        {
            // Reports success without sending any bytes, so a true result does not confirm
            // delivery.
            return true;
        }
        /// <summary>
        /// 消息并未服务端客户端收到之后所触发的时间对象
        /// </summary>
        public event EventHandler<CommArges> MessageReceived;
        #endregion
    }
}
