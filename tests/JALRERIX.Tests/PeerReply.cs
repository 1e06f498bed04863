using System;
using System.Text;
using System.Threading;
using JALRERIX.CF;

namespace JALRERIX.Tests
{
    /// <summary>
    /// Test helper: Read on one channel while its peer answers each message with a reply.
    /// </summary>
    public static class PeerReply
    {
        public static byte[] ReadFromPeerAnswering(this IProtocolComm reader, IProtocolComm peer, string cmd, string reply)
        {
            // The pipe readers pause 50 ms after each line and Read waits 100 ms: let both settle.
            Thread.Sleep(100);
            EventHandler<CommArges> answer = (s, e) =>
            {
                if (Encoding.ASCII.GetString(e.Stream) == cmd)
                {
                    peer.SendMessage(Encoding.ASCII.GetBytes(reply));
                }
            };
            peer.MessageReceived += answer;
            try
            {
                return reader.Read(Encoding.ASCII.GetBytes(cmd));
            }
            finally
            {
                peer.MessageReceived -= answer;
            }
        }
    }
}
