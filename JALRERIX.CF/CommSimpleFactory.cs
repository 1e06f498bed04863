namespace JALRERIX.CF
{
    /// <summary>
    /// 简单工厂
    /// </summary>
    public static class CommSimpleFactory
    {
        /// <summary>
        /// 创建通信
        /// </summary>
        /// <param name="portInfo"></param>
        /// <returns></returns>
        public static IProtocolComm CreateComm(CommunicationProperty portInfo)
        {
            // A null portInfo throws here.
            switch (portInfo.CommType)
            {
                case CommType.SerialPort: return new BMSerialPort();
                case CommType.SocketServer: return new SocketServer();
                case CommType.SocketClient: return new SocketClient();
                case CommType.UdpServer: return new UDPServer();
                case CommType.PipeServer: return new PipeServer();
                case CommType.PipeClient: return new PipeClient();
                case CommType.ShareMem: return new ShareMem();
                // The channel comes back without settings; the caller assigns PortInfo before
                // Initialization.
                case CommType.Http: return new HttpRequest();
                // Types with no channel class (IOCard, USB, TransImage*) give null, so callers must
                // check the result.
                default: return null;
            }
        }
    }
}
