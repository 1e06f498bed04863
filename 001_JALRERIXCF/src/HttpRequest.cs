namespace JALRERIX.CF
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// HTTP请求
    /// </summary>
    public class HttpRequest : IProtocolComm
    {
        /// <summary>
        /// Held as fields but never used by any shown method.
        /// </summary>
        private HttpWebRequest _request;

        private Stream _st;
        private StreamReader _sr;
        private string _result;
        /// <summary>
        /// Separate from _PortInfo; nothing shown assigns it.
        /// </summary>
        private HttpProperty property;

        #region Events

        public event EventHandler<CommArges> MessageReceived;

        #endregion Events

        #region Fields

        private string _Error;
        private bool _IsCommOnline = false;
        private CommType _CommType;
        private CommunicationProperty _PortInfo;

        #endregion Fields

        #region Constructors

        public HttpRequest()
        {
        }

        #endregion Constructors

        #region Public Properties

        public string Error
        {
            get { return _Error; }
            private set { _Error = value; }
        }

        public bool IsCommOnline
        {
            get { return _IsCommOnline; }
            private set { _IsCommOnline = value; }
        }

        public CommType CommType
        {
            get { return _CommType; }
            private set { _CommType = value; }
        }

        public CommunicationProperty PortInfo
        {
            get { return _PortInfo; }
            set { _PortInfo = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// 打开通信
        /// </summary>
        /// <returns></returns>
        public bool Initialization()
        {
            return true;
        }

        /// <summary>
        /// 关闭通信
        /// </summary>
        /// <returns></returns>
        public bool UnInitialization()
        {
            return true;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool SendMessage(byte[] stream)
        {
            return true;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public byte[] Read(byte[] cmd)
        {
            return null;
        }

        #endregion Public Methods
    }
}
