using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    public class PipeTests
    {
        private static IProtocolComm Open(bool isServer, string pipeName)
        {
            var info = new PipeProperty(isServer) { serverName = ".", pipeName = pipeName };
            IProtocolComm comm = CommSimpleFactory.CreateComm(info);
            comm.PortInfo = info;
            return comm;
        }

        [Fact]
        public void ServerAndClientExchangeLinesBothWaysAndClose()
        {
            string name = "jalrerix-test-" + Guid.NewGuid().ToString("N");
            IProtocolComm server = Open(true, name);
            IProtocolComm client = Open(false, name);
            var atServer = new BlockingCollection<string>();
            var atClient = new BlockingCollection<string>();
            server.MessageReceived += (s, e) => atServer.Add(Encoding.ASCII.GetString(e.Stream));
            client.MessageReceived += (s, e) => atClient.Add(Encoding.ASCII.GetString(e.Stream));

            Assert.True(server.Initialization());
            Assert.True(client.Initialization());
            Assert.True(client.IsCommOnline);
            Thread.Sleep(200);

            Assert.True(client.SendMessage(Encoding.ASCII.GetBytes("hello server")));
            Assert.True(atServer.TryTake(out string got, 5000));
            Assert.Equal("hello server", got);

            Assert.True(server.SendMessage(Encoding.ASCII.GetBytes("hello client")));
            Assert.True(atClient.TryTake(out got, 5000));
            Assert.Equal("hello client", got);

            Assert.Equal("pong", Encoding.ASCII.GetString(server.ReadFromPeerAnswering(client, "ping", "pong")));
            Assert.Equal("pong2", Encoding.ASCII.GetString(client.ReadFromPeerAnswering(server, "ping2", "pong2")));

            Assert.True(client.UnInitialization());
            Assert.True(server.UnInitialization());
            Assert.False(client.IsCommOnline);
            Assert.False(server.IsCommOnline);
        }

        [Fact]
        public void ServerWithNoClientClosesAndProcessGoesOn()
        {
            IProtocolComm server = Open(true, "jalrerix-test-" + Guid.NewGuid().ToString("N"));
            Assert.True(server.Initialization());
            Thread.Sleep(200);
            Assert.True(server.UnInitialization());
            Assert.False(server.IsCommOnline);
            Thread.Sleep(200);
        }

        [Fact]
        public void ClientWithEmptyPipeNameFailsWithDescription()
        {
            IProtocolComm client = Open(false, "");
            Assert.False(client.Initialization());
            Assert.Contains("管道客户端", client.Error);
            Assert.Contains("打开失败", client.Error);
        }
    }
}
