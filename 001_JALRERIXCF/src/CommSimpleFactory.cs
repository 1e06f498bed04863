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
                case CommType.Serial: return new BMSerialPort();
                // Tcp, Udp and unknown types give null, so callers must check the result.
                case CommType.Tcp: return null;
                case CommType.Udp: return null;
                // The channel comes back without settings; the caller assigns PortInfo before
                // Initialization.
                case CommType.Http: return new HttpRequest();
                default: return null;
            }
        }
    }
}
