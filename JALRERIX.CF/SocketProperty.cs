using System;

namespace JALRERIX.CF
{
    /// <summary>
    /// Socket communications properties.
    /// </summary>
    [Serializable]
    public class SocketProperty : CommunicationProperty
    {
        #region Attribute Definition
        private bool _isServer;                         //Using the tab used to identify the client or the server.
        private string _ipAddress;                      //Ip address.
        private int _port;                              //Communications port.
        private bool _isClientBindPort;                 //Whether the client binding port.
        private int _clientBindPort;                    //The port bound to the client.
        #endregion

        /// <summary>
        /// Only the role is set here; the IP address starts as null, both ports as 0 and client
        /// port binding as off until the setters are called.
        /// </summary>
        public SocketProperty(bool isServer)
        {
            _isServer = isServer;
        }
        //Whether the server side.
        public bool IsServer
        {
            get { return _isServer; }
            set { _isServer = value; }
        }
        //Ip.
        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }
        //Port.
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
        // Whether the client binding port.
        public bool IsClientBindPort
        {
            get { return _isClientBindPort; }
            set { _isClientBindPort = value; }
        }
        //The port bound to the client.
        public int ClientBindPort
        {
            get { return _clientBindPort; }
            set { _clientBindPort = value; }
        }
        /// <summary>
        /// Clone.
        /// </summary>
        public override object Clone()
        {
            // The role goes through the constructor because it is the only value the constructor
            // takes; every other value is copied through its setter.
            SocketProperty property = new SocketProperty(IsServer);
            // CommType comes from the base class and is copied as well, so the copy keeps the same
            // communication type as the source.
            property.CommType = this.CommType;
            // Strings are immutable, so sharing the same address reference does not tie the copy
            // to later changes on the source.
            property.IpAddress = this.IpAddress;
            property.Port = this.Port;
            // The bind flag and the bound port are copied together so the copy keeps the same
            // client binding choice as the source.
            property.IsClientBindPort = this.IsClientBindPort;
            property.ClientBindPort = this.ClientBindPort;
            return property;
        }
        /// <summary>
        /// Reset.
        /// </summary>
        public override void Reset()
        {
        }
    }
}
