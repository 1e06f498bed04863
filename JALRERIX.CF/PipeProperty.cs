/*
 * Holds the settings for one named pipe endpoint: the server machine and pipe name, with CommType
 * chosen by the constructor's server flag. Clone makes a shallow member copy, and Reset leaves
 * every value unchanged.
 */
using System;

namespace JALRERIX.CF
{
    [Serializable]
    public class PipeProperty : CommunicationProperty
    {
        public PipeProperty(bool isServer)
        {
            if (isServer)
            {
                CommType = CommType.PipeServer;
            }
            else
            {
                CommType = CommType.PipeClient;
            }
        }
        /// <summary>
        /// 服务器名称
        /// </summary>
        public String serverName { get; set; }
        /// <summary>
        /// 消息管道名称
        /// </summary>
        public String pipeName { get; set; }
        /// <summary>
        /// Independent of the constructor flag, which sets only CommType.
        /// </summary>
        public bool IsServer { get; set; }

        public override object Clone()
        {
            return MemberwiseClone();
        }
        public override void Reset()
        {
        }
    }
}
