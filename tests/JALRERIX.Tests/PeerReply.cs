using System;
using System.Text;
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
