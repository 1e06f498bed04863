/*
 * Tests two UDP channels on loopback, each bound to its own free port and sending to the other's.
 * It covers a datagram, a Read answered by the peer, a clash on a bound port, and binding again
 * after close.
 */
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    public class UdpTests
    {
        private static IProtocolComm Open(int port, int toPort)
        {
            var info = new UDPProperty { IpAddress = "127.0.0.1", Port = port, ToIpAddress = "127.0.0.1", ToPort = toPort };
            // Reset runs after the addresses are set, and the exchange below relies on them
            // surviving it; the settings tests show that Reset sets CommType to UdpServer, which
            // the factory needs.
            info.Reset();
            IProtocolComm comm = CommSimpleFactory.CreateComm(info);
            comm.PortInfo = info;
            return comm;
        }

        [Fact]
        public void TwoChannelsExchangeReadCloseAndRebind()
        {
            int portA = SocketTests.FreePort(SocketType.Dgram, ProtocolType.Udp);
            int portB = SocketTests.FreePort(SocketType.Dgram, ProtocolType.Udp);
            IProtocolComm a = Open(portA, portB);
            IProtocolComm b = Open(portB, portA);
            var atB = new BlockingCollection<string>();
            b.MessageReceived += (s, e) => atB.Add(Encoding.ASCII.GetString(e.Stream));
            Assert.True(a.Initialization(), a.Error);
            Assert.True(b.Initialization(), b.Error);
            Assert.True(a.IsCommOnline);

            Assert.True(a.SendMessage(Encoding.ASCII.GetBytes("datagram")));
            Assert.True(atB.TryTake(out string got, 5000));
            Assert.Equal("datagram", got);
            Assert.Equal("pong", Encoding.ASCII.GetString(a.ReadFromPeerAnswering(b, "ping", "pong")));

            // A third channel on portA must fail to bind while a still holds that port.
            IProtocolComm clash = Open(portA, portB);
            Assert.False(clash.Initialization());
            Assert.False(string.IsNullOrEmpty(clash.Error));

            Assert.True(a.UnInitialization());
            Assert.True(b.UnInitialization());
            Assert.False(a.IsCommOnline);
            // After both channels close, portA must be free to bind again.
            IProtocolComm again = Open(portA, portB);
            Assert.True(again.Initialization(), again.Error);
            again.UnInitialization();
        }
    }
}
