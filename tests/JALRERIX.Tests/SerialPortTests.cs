/*
 * Tests the serial channel against a pty pair made by socat in a temp folder. The channel opens
 * link A, and a plain SerialPort at 9600 8N1 opens link B. The peer's writes must arrive as
 * MessageReceived events, the channel's writes must reach the peer as a line, and Read must return
 * the peer's answer. socat is killed in finally, so a failed assert does not leave it running.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    /// <summary>
    /// The device is a socat pty pair: the channel opens one link, a plain SerialPort the other.
    /// </summary>
    public class SerialPortTests
    {
        [Fact]
        public void ChannelSendsReceivesReadsAndCloses()
        {
            string dir = Directory.CreateTempSubdirectory("jalrerix-serial").FullName;
            string a = Path.Combine(dir, "A"), b = Path.Combine(dir, "B");
            using Process socat = Process.Start("socat", $"pty,raw,echo=0,link={a} pty,raw,echo=0,link={b}");
            try
            {
                // socat creates the links after it starts, so the test waits up to 5 s for both to
                // exist before opening either.
                Assert.True(SpinWait.SpinUntil(() => File.Exists(a) && File.Exists(b), 5000));
                var setting = new SerialPortProperty();
                setting.Reset();
                setting.PortName = a;
                IProtocolComm comm = CommSimpleFactory.CreateComm(setting);
                comm.PortInfo = setting;
                var received = new BlockingCollection<byte[]>();
                comm.MessageReceived += (s, e) => received.Add(e.Stream);
                using var peer = new SerialPort(b, 9600, Parity.None, 8, StopBits.One) { ReadTimeout = 5000 };
                peer.Open();

                Assert.True(comm.Initialization());
                Assert.True(comm.IsCommOnline);
                Assert.Equal(CommType.SerialPort, comm.CommType);

                peer.Write(new byte[] { 1, 2, 3 }, 0, 3);
                Assert.True(received.TryTake(out byte[] got, 5000));
                Assert.Equal(new byte[] { 1, 2, 3 }, got);

                Assert.True(comm.SendMessage(Encoding.ASCII.GetBytes("AT\n")));
                Assert.Equal("AT", peer.ReadLine());

                // The peer answers on its own thread because comm.Read blocks this one; the catch
                // ends that thread quietly if the read fails or the port closes first.
                new Thread(() => { try { if (peer.ReadLine() == "ID?") peer.Write("OK"); } catch (Exception) { } }).Start();
                Assert.Equal("OK", Encoding.ASCII.GetString(comm.Read(Encoding.ASCII.GetBytes("ID?\n"))));

                // A fault on the port's event thread is kept in Error; the process goes on.
                comm.MessageReceived += (s, e) => throw new InvalidOperationException("handler failed");
                peer.Write(new byte[] { 4 }, 0, 1);
                // Polling gives the event thread time to call the throwing handler; Error must
                // then hold exactly the exception's message.
                Assert.True(SpinWait.SpinUntil(() => comm.Error == "handler failed", 5000));

                Assert.True(comm.UnInitialization());
                Assert.False(comm.IsCommOnline);
            }
            finally
            {
                socat.Kill();
            }
        }
    }
}
