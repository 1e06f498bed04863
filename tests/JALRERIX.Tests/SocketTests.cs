/*
 * Tests TCP server and client channels on loopback. FreePort binds a probe socket to port 0 and
 * returns the port the system picked, which is free again once the probe is disposed; HttpTests
 * and UdpTests use it too. The first test runs a full exchange and Read in both directions, then
 * checks that the port can be bound again after close. The second test checks that a refused
 * connect and a port clash each set Error.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    public class SocketTests
    {
        internal static int FreePort(SocketType type = SocketType.Stream, ProtocolType protocol = ProtocolType.Tcp)
        {
            using var probe = new Socket(AddressFamily.InterNetwork, type, protocol);
            probe.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            return ((IPEndPoint)probe.LocalEndPoint).Port;
        }

        private static IProtocolComm Open(bool isServer, int port)
        {
            // IsServer and CommType are set together, because the factory tests show that the
            // class chosen follows CommType.
            var info = new SocketProperty(isServer) { CommType = isServer ? CommType.SocketServer : CommType.SocketClient, IpAddress = "127.0.0.1", Port = port };
            IProtocolComm comm = CommSimpleFactory.CreateComm(info);
            comm.PortInfo = info;
            return comm;
        }

        [Fact]
        public void ServerAndClientExchangeReadAndClose()
        {
            int port = FreePort();
            IProtocolComm server = Open(true, port);
            IProtocolComm client = Open(false, port);
            var atServer = new BlockingCollection<string>();
            var atClient = new BlockingCollection<string>();
            server.MessageReceived += (s, e) => atServer.Add(Encoding.ASCII.GetString(e.Stream));
            client.MessageReceived += (s, e) => atClient.Add(Encoding.ASCII.GetString(e.Stream));

            Assert.True(server.Initialization());
            Assert.True(server.IsCommOnline);
            // No client is connected yet, so the server is online but has no one to send to, and
            // SendMessage must return false.
            Assert.False(server.SendMessage(new byte[] { 1 }));
            Assert.True(client.Initialization());
            Assert.True(client.IsCommOnline);

            Assert.True(client.SendMessage(Encoding.ASCII.GetBytes("to server")));
            Assert.True(atServer.TryTake(out string got, 5000));
            Assert.Equal("to server", got);
            Assert.True(server.SendMessage(Encoding.ASCII.GetBytes("to client")));
            Assert.True(atClient.TryTake(out got, 5000));
            Assert.Equal("to client", got);

            Assert.Equal("pong", Encoding.ASCII.GetString(client.ReadFromPeerAnswering(server, "ping", "pong")));
            Assert.Equal("pong2", Encoding.ASCII.GetString(server.ReadFromPeerAnswering(client, "ping2", "pong2")));

            Assert.True(server.UnInitialization());
            Assert.False(server.IsCommOnline);
            // Closing the server must also drop the client, which sees this only later, hence the
            // polled wait.
            Assert.True(SpinWait.SpinUntil(() => !client.IsCommOnline, 5000));
            Assert.True(client.UnInitialization());

            // A new server on the same port must open, which shows that the closed server released
            // the port.
            IProtocolComm again = Open(true, port);
            Assert.True(again.Initialization(), again.Error);
            again.UnInitialization();
        }

        [Fact]
        public void FailuresSetError()
        {
            int port = FreePort();
            IProtocolComm client = Open(false, port);
            var watch = Stopwatch.StartNew();
            // Nothing listens on the fresh port, so the connect must fail, and it must do so
            // within 4 s.
            Assert.False(client.Initialization());
            Assert.True(watch.ElapsedMilliseconds < 4000);
            Assert.False(string.IsNullOrEmpty(client.Error));
            Assert.False(client.IsCommOnline);

            IProtocolComm server = Open(true, port);
            Assert.True(server.Initialization());
            // A second server on a port already in use must fail and give the reason in Error.
            IProtocolComm second = Open(true, port);
            Assert.False(second.Initialization());
            Assert.False(string.IsNullOrEmpty(second.Error));
            server.UnInitialization();
        }
    }
}
