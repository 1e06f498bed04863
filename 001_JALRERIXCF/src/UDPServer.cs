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
            
        }

        #endregion

        #endregion

        #region IAssembly 成员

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
            // Always returns true without creating the socket or starting the listener thread, so
            // IsCommOnline stays false after a successful call.
            return true;
        }

        /// <summary>
        /// 持续的接收来自客户端的信息，本方法运行于独立的线程上，不停的侦听客户端的连接
        /// </summary>
        private void ListenClientConnect( object obj )
        {

        }

        /// <summary>
        /// 使用给出的客户端来和服务器通信，服务器发送命令当客户端
        /// </summary>
        /// <param name="cmd">协议指令</param>
        /// <returns>返回的结果数据</returns>
        public byte[] Read(byte[] cmd)
        {
            // Returns null instead of reply data, so callers must handle a null result before
            // using it.
            return null;
        }

        /// <summary>
        /// 关闭侦听服务
        /// </summary>
        /// <returns>是否成功</returns>
        public bool UnInitialization()
        {
            // Reports success without stopping any thread or releasing the socket, and it is
            // harmless to call before Initialization.
            return true;
        }

        /// <summary>
        /// 关闭服务
        /// </summary>
        private void close()
        {
            // UDP服务不需要关闭
            return;
        }

        /// <summary>
        /// 向客户端发送指令
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool SendMessage(byte[] stream)
        {
            // Returns true without sending anything, so success does not mean the remote device
            // received the bytes.
            return true;
        }
        /// <summary>
        /// 来自客户端的消息接收间间触发的方法
        /// </summary>
        public event EventHandler<CommArges> MessageReceived;
        #endregion
    }
}
