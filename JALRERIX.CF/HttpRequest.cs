/*
 * Implements IProtocolComm over HTTP with one request per call. Initialization only stores
 * PortInfo as an HttpProperty and marks the channel online; no connection is held open. Read sends
 * a new HttpWebRequest to the configured URL, using the command bytes as the body for POST and
 * PUT. It returns the whole response text as UTF-8 bytes, or null with Error set on failure.
 * SendMessage goes through Read and raises MessageReceived with the reply. Initialization must run
 * before either method, since property stays null until then.
 */
namespace JALRERIX.CF
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// HTTP请求
    /// </summary>
    public class HttpRequest : IProtocolComm
    {
        private HttpWebRequest _request;

        private Stream _st;
        private StreamReader _sr;
        private string _result;
        /// <summary>
        /// Initialization 时取自 PortInfo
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
            CommType = CommType.Http;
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
            // A direct cast, so a PortInfo of any other property type throws InvalidCastException
            // here.
            property = (HttpProperty)PortInfo;
            IsCommOnline = true;
            return true;
        }

        /// <summary>
        /// 关闭通信
        /// </summary>
        /// <returns></returns>
        public bool UnInitialization()
        {
            // Only clears the flag, since each Read disposes its own streams.
            IsCommOnline = false;
            return true;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool SendMessage(byte[] stream)
        {
            // Unlike the serial channel, the event fires on the caller's thread, after the full
            // response has been read.
            byte[] data = Read(stream);
            if (data == null)
            {
                return false;
            }
            MessageReceived?.Invoke(this, new CommArges(data));
            return true;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public byte[] Read(byte[] cmd)
        {
            try
            {
                _request = (HttpWebRequest)WebRequest.Create(property.URL);
                // The verb comes from the enum member's name, so those names must match HTTP verbs
                // such as POST.
                _request.Method = property.requestMethod.ToString();
                //POST、PUT 带请求体
                if (property.requestMethod == RequestMethod.POST || property.requestMethod == RequestMethod.PUT)
                {
                    // ContentLength must equal the bytes written. For example, a 12-byte cmd sends
                    // ContentLength 12. For other methods cmd is ignored.
                    _request.ContentLength = cmd.Length;
                    using (_st = _request.GetRequestStream())
                    {
                        _st.Write(cmd, 0, cmd.Length);
                    }
                }
                using (WebResponse response = _request.GetResponse())
                using (_sr = new StreamReader(response.GetResponseStream()))
                {
                    // The body is decoded as text by StreamReader and then re-encoded as UTF-8, so
                    // callers get UTF-8 bytes rather than the raw body.
                    _result = _sr.ReadToEnd();
                }
                return Encoding.UTF8.GetBytes(_result);
            }
            catch (Exception ex)
            {
                // HTTP error statuses, which GetResponse throws as WebException, end here too, as
                // does a call made before Initialization.
                Error = ex.Message;
                return null;
            }
        }

        #endregion Public Methods
    }
}
