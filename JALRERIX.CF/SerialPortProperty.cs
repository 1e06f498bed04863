/*
 * Holds the settings a serial link is opened with (port name, baud rate, parity, stop bits and
 * data bits), each in a plain field behind a get/set property with no checks. Any value, including
 * a null name or zero baud rate, is stored as given. Reset fills in a complete default set and
 * Clone copies it, both overriding CommunicationProperty members.
 */
using System;
using System.IO.Ports;
using System.Xml.Serialization;
namespace JALRERIX.CF
{
    /// <summary>
    ///     串口通讯参数编辑类
    /// </summary>
    [Serializable]
    public class SerialPortProperty : CommunicationProperty
    {
        #region ...Variables

        private string _portName;
        private int _baudRate;
        private Parity _parity;
        private StopBits _stopBits;
        private int _dataBits;

        #endregion

        #region ...Constructor

        /// <summary>
        ///     构造函数
        /// </summary>
        public SerialPortProperty()
        {
        }

        #endregion

        #region ...Properties

        /// <summary>
        ///     串口号
        /// </summary>
        public string PortName
        {
            get => _portName;
            set => _portName = value;
        }

        /// <summary>
        ///     串口波特率
        /// </summary>
        public int BaudRate
        {
            get => _baudRate;
            set => _baudRate = value;
        }

        /// <summary>
        ///     串口奇偶校验位
        /// </summary>
        public Parity Parity
        {
            get => _parity;
            set => _parity = value;
        }

        /// <summary>
        ///     串口停止位
        /// </summary>
        public StopBits StopBits
        {
            get => _stopBits;
            set => _stopBits = value;
        }

        /// <summary>
        ///     串口数据位
        /// </summary>
        public int DataBits
        {
            get => _dataBits;
            set => _dataBits = value;
        }

        #endregion

        #region ...Methods

        public override object Clone()
        {
            // MemberwiseClone is a shallow copy, but the fields added here are a string and value
            // types, so editing the copy's serial settings leaves the source unchanged.
            return MemberwiseClone();
        }

        public override void Reset()
        {
            CommName = "Serial";
            CommType = CommType.SerialPort;
            CommParaVolatility = false;
            // The defaults give COM1 at 9600 baud with 8 data bits, no parity and one stop bit,
            // the common 8N1 framing.
            PortName = "COM1";
            BaudRate = 9600;
            Parity = Parity.None;
            StopBits = StopBits.One;
            DataBits = 8;
        }

        #endregion
    }
}
