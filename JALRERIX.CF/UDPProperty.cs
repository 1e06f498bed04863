/*
 * Holds the settings for one UDP link: the local host's IP address and port, and the remote
 * device's IP address and port. These extend the shared communication property base. Clone copies
 * the object, and Reset returns the communication type to UDP server.
 */
using System;

namespace JALRERIX.CF
{
    /// <summary>
    /// UDP的属性类信息
    /// </summary>
    [Serializable]
    public class UDPProperty : CommunicationProperty
    {
        private string _ipaddress;

        /// <summary>
        /// 主机的IP地址
        /// </summary>
        public string IpAddress
        {
            get { return _ipaddress; }
            set { _ipaddress = value; }
        }

        private int _port;

        /// <summary>
        /// 主机的端口号
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private string _toIpAddress;

        /// <summary>
        /// 远程设备的IP地址
        /// </summary>
        public string ToIpAddress
        {
            get { return _toIpAddress; }
            set { _toIpAddress = value; }
        }

        private int _toPort;

        /// <summary>
        /// 远程设备的端口号
        /// </summary>
        public int ToPort
        {
            get { return _toPort; }
            set { _toPort = value; }
        }
        /// <summary>
        /// 克隆UDPProperty对象
        /// </summary>
        /// <returns>克隆的对象</returns>
        public override object Clone()
        {
            // MemberwiseClone makes a shallow copy of every field, including the base class
            // fields. The string fields are immutable, so sharing them between copies is harmless.
            return MemberwiseClone();
        }
        /// <summary>
        /// 重置UDP的参数为初始值
        /// </summary>
        public override void Reset()
        {
            // Only CommType is set here. The local and remote addresses and ports keep their
            // current values.
            CommType = CommType.UdpServer;
        }
    }
}
