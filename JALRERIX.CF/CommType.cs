using System.ComponentModel;

namespace JALRERIX.CF
{
    /// <summary>
    /// 通讯类型
    /// </summary>
    public enum CommType
    {
        /// <summary>
        /// Numbering starts at 1, so default(CommType) is 0 and names no channel.
        /// </summary>
        [Description("串口")]
        SerialPort = 1,
        [Description("TCP服务端")]
        SocketServer = 2,
        [Description("TCP客户端")]
        SocketClient = 3,
        [Description("IOCard")]
        IOCard = 4,
        [Description("Http")]
        Http = 5,
        [Description("管道服务端")]
        PipeServer = 6,
        [Description("管道客户端")]
        PipeClient = 7,
        [Description("UDP")]
        UdpServer = 8,
        [Description("共享内存")]
        ShareMem = 9,
        [Description("USB扫码枪")]
        USB = 10,
        /// <summary>
        /// Image transfer has separate server and client roles, like TCP and pipes.
        /// </summary>
        [Description("图片传输服务端")]
        TransImageServer = 11,
        [Description("图片传输客户端")]
        TransImageClient = 12
    }
}
