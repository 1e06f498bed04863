/*
 * Tests the named-pipe channels end to end in one process, each test on a fresh GUID pipe name so
 * that tests do not meet. Open only builds a channel; the tests call Initialization themselves,
 * server first, and sleep so that the server is waiting before a client connects. MessageReceived
 * handlers queue lines in BlockingCollections, and the tests take them with a 5 s timeout. The
 * cases cover exchange and Read in both directions, a later client and a reopen, a quick close
 * after the client leaves, a clashing second server, a server with no client, and an empty client
 * name.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    public class PipeTests
    {
        /// <summary>
        /// Initialization is left to the caller so that a test can attach handlers first and choose
        /// the order in which the channels open.
        /// </summary>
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
            server.MessageReceived += (s, e) => atServer.Add(Encoding.UTF8.GetString(e.Stream));
            client.MessageReceived += (s, e) => atClient.Add(Encoding.UTF8.GetString(e.Stream));

            Assert.True(server.Initialization());
            Assert.True(client.Initialization());
            Assert.True(client.IsCommOnline);
            Thread.Sleep(200);

            // The text holds non-ASCII characters, so the round trip checks that multi-byte UTF-8
            // arrives whole.
            Assert.True(client.SendMessage(Encoding.UTF8.GetBytes("hello 服务端")));
            Assert.True(atServer.TryTake(out string got, 5000));
            Assert.Equal("hello 服务端", got);

            Assert.True(server.SendMessage(Encoding.UTF8.GetBytes("hello 客户端")));
            Assert.True(atClient.TryTake(out got, 5000));
            Assert.Equal("hello 客户端", got);

            // Read is tried from each end, with the other end answering ping with pong.
            Assert.Equal("pong", Encoding.ASCII.GetString(server.ReadFromPeerAnswering(client, "ping", "pong")));
            Assert.Equal("pong2", Encoding.ASCII.GetString(client.ReadFromPeerAnswering(server, "ping2", "pong2")));

            Assert.True(client.UnInitialization());
            Assert.True(server.UnInitialization());
            Assert.False(client.IsCommOnline);
            Assert.False(server.IsCommOnline);
        }

        [Fact]
        public void ServerServesTheNextClientAndOpensAgainAfterClose()
        {
            string name = "jalrerix-test-" + Guid.NewGuid().ToString("N");
            IProtocolComm server = Open(true, name);
            var atServer = new BlockingCollection<string>();
            server.MessageReceived += (s, e) => atServer.Add(Encoding.UTF8.GetString(e.Stream));
            Assert.True(server.Initialization());
            Thread.Sleep(200);

            // The first client connects and leaves at once; the server must still accept the
            // second client on the same name.
            IProtocolComm first = Open(false, name);
            Assert.True(first.Initialization());
            Assert.True(first.UnInitialization());
            Thread.Sleep(200);
            IProtocolComm second = Open(false, name);
            var atSecond = new BlockingCollection<string>();
            second.MessageReceived += (s, e) => atSecond.Add(Encoding.UTF8.GetString(e.Stream));
            Assert.True(second.Initialization());
            Assert.True(second.SendMessage(Encoding.UTF8.GetBytes("second client")));
            Assert.True(atServer.TryTake(out string got, 5000));
            Assert.Equal("second client", got);

            // The server closes its end: the client goes offline.
            Assert.True(server.UnInitialization());
            // The client learns of the close only from its own side, so the test polls
            // IsCommOnline for up to 5 s rather than checking once.
            Assert.True(SpinWait.SpinUntil(() => !second.IsCommOnline, 5000));

            Assert.True(server.Initialization());
            Thread.Sleep(200);
            // Initialization on the same client object, after it went offline, must connect it to
            // the reopened server.
            Assert.True(second.Initialization());
            Assert.True(second.SendMessage(Encoding.UTF8.GetBytes("after reopen")));
            Assert.True(atServer.TryTake(out got, 5000));
            Assert.Equal("after reopen", got);
            Assert.True(server.SendMessage(Encoding.UTF8.GetBytes("reopened")));
            Assert.True(atSecond.TryTake(out got, 5000));
            Assert.Equal("reopened", got);
            Assert.True(second.UnInitialization());
            Assert.True(server.UnInitialization());
        }

        [Fact]
        public void ServerClosesRightAfterItsClientLeaves()
        {
            string name = "jalrerix-test-" + Guid.NewGuid().ToString("N");
            IProtocolComm server = Open(true, name);
            var atServer = new BlockingCollection<string>();
            server.MessageReceived += (s, e) => atServer.Add(Encoding.UTF8.GetString(e.Stream));
            // The close races the reader thread that sees the client leave; a fault shows in some
            // rounds only.
            for (int i = 0; i < 40; i++)
            {
                Assert.True(server.Initialization());
                IProtocolComm client = Open(false, name);
                Assert.True(client.Initialization());
                Assert.True(client.SendMessage(Encoding.UTF8.GetBytes("bye")));
                // Waiting for "bye" to reach the server makes sure the client was connected before
                // it leaves.
                Assert.True(atServer.TryTake(out _, 5000));
                Assert.True(client.UnInitialization());
                var watch = Stopwatch.StartNew();
                Assert.True(server.UnInitialization());
                // In each of the 40 rounds the close must finish within 500 ms.
                Assert.InRange(watch.ElapsedMilliseconds, 0, 500);
            }
        }

        [Fact]
        public void SecondServerOnTheSameNameGoesOfflineAndProcessGoesOn()
        {
            string name = "jalrerix-test-" + Guid.NewGuid().ToString("N");
            IProtocolComm first = Open(true, name);
            IProtocolComm second = Open(true, name);
            Assert.True(first.Initialization());
            Thread.Sleep(200);
            // The result is not checked. The failure must show later, as the second server going
            // offline with "打开失败" in its Error, while the first server stays online.
            second.Initialization();
            Assert.True(SpinWait.SpinUntil(() => !second.IsCommOnline, 5000));
            Assert.Contains("打开失败", second.Error);
            Assert.True(first.IsCommOnline);
            Assert.True(first.UnInitialization());
        }

        [Fact]
        public void ServerWithNoClientClosesAndProcessGoesOn()
        {
            IProtocolComm server = Open(true, "jalrerix-test-" + Guid.NewGuid().ToString("N"));
            Assert.True(server.Initialization());
            Thread.Sleep(200);
            Assert.True(server.UnInitialization());
            Assert.False(server.IsCommOnline);
            // The pause after closing keeps the test running a little longer, so a failure that
            // comes after the close still shows in this test.
            Thread.Sleep(200);
        }

        [Fact]
        public void ClientWithEmptyPipeNameFailsWithDescription()
        {
            // An empty pipe name must make Initialization fail, and Error must name the pipe
            // client and the failure to open.
            IProtocolComm client = Open(false, "");
            Assert.False(client.Initialization());
            Assert.Contains("管道客户端", client.Error);
            Assert.Contains("打开失败", client.Error);
        }
    }
}
