/*
 * Wraps a System.IO.Ports.SerialPort behind IProtocolComm. Initialization builds and opens the
 * port from the SerialPortProperty held in PortInfo, and UnInitialization closes it and drops it.
 * Incoming bytes arrive on the port's DataReceived thread, where they are raised through
 * MessageReceived and also stored in _result. Read clears _result, writes the command through
 * SendMessage, then spins for up to one second until the receive handler stores a non-empty reply.
 * PortInfo must be set before Initialization, and SendMessage and Read need an open port.
 */
namespace JALRERIX.CF
{
    using System;
    using System.IO.Ports;
    using System.Text;

    public class BMSerialPort : IProtocolComm
    {
        private SerialPort _sPort; //串口通信对象
        /// <summary>
        /// Reply buffer shared between the receive handler, which assigns it, and Read, which
        /// resets it to empty and polls its length.
        /// </summary>
        private byte[] _result;
        /// <summary>
        /// Holds the BytesToRead sample and the Read call in the receive handler together as one
        /// step.
        /// </summary>
        private object lockObj = new object();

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

        public BMSerialPort()
        {
            CommType = CommType.SerialPort;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Runs on a thread the SerialPort owns, not the caller's thread. It takes only the bytes
        /// available at that moment, so one reply may arrive over several calls. Each call raises
        /// MessageReceived with its chunk and replaces _result with that chunk.
        /// </summary>
        private void Com_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int intCounter = 0;
                byte[] buffer;
                lock (lockObj)
                {
                    // The short pause lets more bytes of a frame reach the input buffer before
                    // BytesToRead is sampled.
                    System.Threading.Thread.Sleep(1);

                    intCounter = _sPort.BytesToRead;
                    buffer = new byte[intCounter];
                    _sPort.Read(buffer, 0, intCounter);
                }
                // The event is raised before _result is assigned, so Read only sees the reply
                // after every subscriber has returned.
                if (MessageReceived != null)
                    MessageReceived(this, new CommArges(buffer, this));

                // Read 等待的应答
                _result = buffer;
            }
            catch (Exception ex)
            {
                // No caller waits on this thread to catch a fault, so it is kept in Error.
                Error = ex.Message;
            }
        }

        #endregion Methods

        #region Close

        /// <summary>
        /// Nulls _sPort after closing, so a later open builds a fresh SerialPort. Any failure is
        /// rethrown as a plain Exception carrying only the message, and Error is not set.
        /// </summary>
        private bool close()
        {
            try
            {
                _sPort.Close();
                IsCommOnline = false;
                _sPort = null;

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion Close

        #region Open

        /// <summary>
        /// Casts PortInfo to SerialPortProperty for the port settings. The DataReceived handler is
        /// attached before Open. Failures are rethrown as a plain Exception with only the message.
        /// </summary>
        private bool open()
        {
            try
            {
                _sPort = new SerialPort();
                //设置串口参数
                SerialPortProperty setting = _PortInfo as SerialPortProperty;
                _sPort.BaudRate = setting.BaudRate;
                _sPort.DataBits = setting.DataBits;
                _sPort.Parity = setting.Parity;
                _sPort.StopBits = setting.StopBits;
                _sPort.PortName = setting.PortName;
                _sPort.WriteBufferSize = 2048;
                _sPort.Encoding = Encoding.ASCII;
                _sPort.DataReceived += new SerialDataReceivedEventHandler(Com_DataReceived);
                _sPort.Open();
                // Read replaces this 255-byte buffer with an empty one before every send, so
                // Read's wait never sees this length.
                _result = new byte[255];
                IsCommOnline = true;

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion Open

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
            return open();
        }

        /// <summary>
        /// 关闭通信
        /// </summary>
        /// <returns></returns>
        public bool UnInitialization()
        {
            return close();
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool SendMessage(byte[] stream)
        {
            // Any write failure, including a closed port, gives false without setting Error.
            try
            {
                _sPort.Write(stream, 0, stream.Length);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public byte[] Read(byte[] cmd)
        {
            // Emptying _result first makes the wait below end only on a reply stored after this
            // call. For example, a 6-byte reply sets Length to 6 and ends the wait at once.
            _result = new byte[0];
            if (!SendMessage(cmd))
            {
                return null;
            }
            // 等待应答，最多1秒，超时返回空数组
            System.Threading.SpinWait.SpinUntil(() => _result.Length > 0, 1000);
            // On timeout this is the empty array set above, which differs from the null returned
            // when the write fails.
            return _result;
        }

        #endregion Public Methods
    }
}
