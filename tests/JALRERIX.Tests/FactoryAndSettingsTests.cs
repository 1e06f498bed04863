using System.IO.Ports;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    /// <summary>
    /// Checks the channel factory and the setting classes. Each factory row feeds a SocketProperty
    /// with only CommType changed, and the types that have no channel must give null. The settings
    /// tests check Reset's defaults. They also check that Clone gives a copy whose later changes,
    /// or the original's, do not reach the other.
    /// </summary>
    public class FactoryAndSettingsTests
    {
        [Theory]
        [InlineData(CommType.SerialPort, "BMSerialPort")]
        [InlineData(CommType.SocketServer, "SocketServer")]
        [InlineData(CommType.SocketClient, "SocketClient")]
        [InlineData(CommType.UdpServer, "UDPServer")]
        [InlineData(CommType.Http, "HttpRequest")]
        [InlineData(CommType.PipeServer, "PipeServer")]
        [InlineData(CommType.PipeClient, "PipeClient")]
        [InlineData(CommType.ShareMem, "ShareMem")]
        [InlineData(CommType.IOCard, null)]
        [InlineData(CommType.USB, null)]
        [InlineData(CommType.TransImageServer, null)]
        [InlineData(CommType.TransImageClient, null)]
        public void FactoryMapsEachTypeToItsChannel(CommType type, string className)
        {
            // A SocketProperty carries every type here, and comm?.GetType().Name turns a null
            // result into a null name so that the null rows compare equal.
            IProtocolComm comm = CommSimpleFactory.CreateComm(new SocketProperty(false) { CommType = type });
            Assert.Equal(className, comm?.GetType().Name);
            if (comm != null)
            {
                Assert.Equal(type, comm.CommType);
            }
        }

        [Fact]
        public void SerialResetGivesDefaultsAndCloneIsIndependent()
        {
            var setting = new SerialPortProperty();
            setting.Reset();
            Assert.Equal(("COM1", 9600, Parity.None, StopBits.One, 8, CommType.SerialPort),
                (setting.PortName, setting.BaudRate, setting.Parity, setting.StopBits, setting.DataBits, setting.CommType));

            // Changing the copy's port and baud after cloning must leave the original at COM1 and
            // 9600, while the untouched DataBits of 8 is carried over.
            var copy = (SerialPortProperty)setting.Clone();
            copy.PortName = "/dev/ttyUSB0";
            copy.BaudRate = 115200;
            Assert.Equal("COM1", setting.PortName);
            Assert.Equal(9600, setting.BaudRate);
            Assert.Equal(8, copy.DataBits);
        }

        [Fact]
        public void ResetAndCloneOfOtherSettingsKeepTheirTypes()
        {
            var udp = new UDPProperty();
            udp.Reset();
            Assert.Equal(CommType.UdpServer, udp.CommType);

            var http = new HttpProperty { URL = "http://127.0.0.1:1/x", requestMethod = RequestMethod.GET };
            var httpCopy = (HttpProperty)http.Clone();
            http.Reset();
            Assert.Equal((CommType.Http, "http://127.0.0.1:1/x", RequestMethod.GET), (httpCopy.CommType, httpCopy.URL, httpCopy.requestMethod));
            Assert.Equal(("http://localhost/", RequestMethod.POST), (http.URL, http.requestMethod));

            var socket = new SocketProperty(true) { CommType = CommType.SocketServer, IpAddress = "127.0.0.1", Port = 5000, IsClientBindPort = true, ClientBindPort = 6000 };
            var socketCopy = (SocketProperty)socket.Clone();
            // Port changes after cloning, so the copy must still hold 5000, together with the
            // server flag, the bind flag and bind port 6000.
            socket.Port = 1;
            Assert.Equal((true, CommType.SocketServer, "127.0.0.1", 5000, true, 6000),
                (socketCopy.IsServer, socketCopy.CommType, socketCopy.IpAddress, socketCopy.Port, socketCopy.IsClientBindPort, socketCopy.ClientBindPort));
        }
    }
}
