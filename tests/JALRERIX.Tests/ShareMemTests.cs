/*
 * Opens two 4096-byte shared-memory channels on one name. It checks that what one sends the other
 * reads, that each send replaces the last, and that a send larger than the memory fails.
 */
using System;
using System.IO;
using System.Text;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    public class ShareMemTests
    {
        private static IProtocolComm Open(string name)
        {
            var info = new ShareMemProperty();
            info.Reset();
            info.ShareMemName = name;
            info.MemSize = 4096;
            IProtocolComm comm = CommSimpleFactory.CreateComm(info);
            comm.PortInfo = info;
            Assert.True(comm.Initialization(), comm.Error);
            return comm;
        }

        [Fact]
        public void TwoChannelsOnOneNameShareTheLastBytes()
        {
            string name = "jalrerix-test-" + Guid.NewGuid().ToString("N");
            IProtocolComm writer = Open(name);
            IProtocolComm reader = Open(name);
            Assert.True(writer.IsCommOnline);

            Assert.True(writer.SendMessage(Encoding.ASCII.GetBytes("first message")));
            Assert.Equal("first message", Encoding.ASCII.GetString(reader.Read(null)));
            Assert.True(writer.SendMessage(Encoding.ASCII.GetBytes("second")));
            // The second, shorter message must read back alone, without the tail of the longer
            // first one.
            Assert.Equal("second", Encoding.ASCII.GetString(reader.Read(null)));

            // 8192 bytes exceed the 4096-byte size, so SendMessage must fail, and Error must start
            // with the channel's exception prefix.
            Assert.False(writer.SendMessage(new byte[8192]));
            Assert.StartsWith("通讯接口出现异常:", writer.Error);

            Assert.True(writer.UnInitialization());
            Assert.True(reader.UnInitialization());
            Assert.False(writer.IsCommOnline);
            // The shared memory is backed by a file in the temp folder named after the share, so
            // the test deletes that file.
            File.Delete(Path.Combine(Path.GetTempPath(), name));
        }
    }
}
