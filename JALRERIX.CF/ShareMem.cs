/*
 * Passes byte blocks between processes through a named shared-memory region behind the
 * IProtocolComm interface. PortInfo must hold a ShareMemProperty before Initialization, which
 * builds the ShareOperation from its name and size and marks the link online. SendMessage and Read
 * then pass straight through to that object until UnInitialization disposes it and clears the
 * field. No method throws to the caller; each catches, stores the message in Error and reports
 * failure as false or null.
 */
using System;
using Aprocess;

namespace JALRERIX.CF
{
    /// <summary>
    /// 共享内存进程间通讯
    /// </summary>
    public class ShareMem : IProtocolComm
    {
        /// <summary>
        /// Null until Initialization succeeds and again after close, so SendMessage or Read called
        /// outside that window fail inside their catch with Error set.
        /// </summary>
        ShareOperation MemDB;
        #region 变量
        private EventHandler<CommArges> _messageReceived;
        private string _error;
        private bool _isCommOnline;
        private CommType _commType;
        private CommunicationProperty _commParam;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShareMem() { 
            CommType = CommType.ShareMem;
        }

        #region 属性
        /// <summary>
        /// 获取或设置与通讯设备相关联的错误信息
        /// </summary>
        public string Error { get { return _error; } private set { _error = value; } }

        /// <summary>
        /// 获取或设置通讯是否正常
        /// </summary>
        public bool IsCommOnline { get { return _isCommOnline; } private set { _isCommOnline = value; } }

        /// <summary>
        /// 通讯类型
        /// </summary>
        public CommType CommType { get { return _commType; } private set { _commType = value; } }

        /// <summary>
        /// 通讯参数
        /// </summary>
        public CommunicationProperty PortInfo { get { return _commParam; } set { _commParam = value; } }
        #endregion

        /// <summary>
        /// 按ShareMemName和MemSize打开共享内存
        /// </summary>
        public bool Initialization()
        {
            try
            {
                // A PortInfo of another CommunicationProperty type throws InvalidCastException
                // here, and a null PortInfo fails on the next line; both land in the catch and
                // leave IsCommOnline unchanged.
                ShareMemProperty info = (ShareMemProperty)PortInfo;
                MemDB = new ShareOperation(info.ShareMemName, info.MemSize);
                IsCommOnline = true;
                return true;
            }
            catch (Exception ex)
            {
                Error = "通讯接口出现异常:" + ex.Message;
                return false;
            }
        }

        public bool UnInitialization()
        {
            // Errors during close only go to Error, so this reports true in every case.
            close();
            return true;
        }

        /// <summary>
        /// 写入共享内存
        /// </summary>
        public bool SendMessage(byte[] stream)
        {
            try
            {
                MemDB.Write(stream);
                return true;
            }
            catch (Exception ex)
            {
                Error = "通讯接口出现异常:" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 读取共享内存数据
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public  byte[] Read(byte[] cmd)
        {
            try
            {
                return MemDB.Read();
            }
            catch (Exception ex)
            {
                Error = "通讯接口出现异常:" + ex.Message;
                return null;
            }
        }

        private void close()
        {
            try
            {
                // Set before Dispose so the link reads offline even if Dispose throws; a repeated
                // call finds MemDB null and skips Dispose.
                IsCommOnline = false;
                MemDB?.Dispose();
                MemDB = null;
            }
            catch (Exception ex)
            {
                Error = "通讯接口出现异常:" + ex.Message;
            }
        }

        /// <summary>
        /// 实现串行接收事件
        /// </summary>
        public event EventHandler<CommArges> MessageReceived
        {
            add { _messageReceived = value; }
            // Only the handler that is held is removed.
            remove { _messageReceived -= value; }
        }
    }
}
