using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;

namespace JALRERIX.CF
{
    /// <summary>
    /// 通讯协议接口
    /// </summary>
    public interface IProtocolComm
    {
        /// <summary>
        /// Holds the last failure message from this channel.
        /// </summary>
        string Error { get; }

        bool IsCommOnline { get; }

        CommType CommType { get; }

        CommunicationProperty PortInfo { get; set; }

        bool Initialization();

        bool UnInitialization();
        /// <summary>
        /// Returns true if the bytes were handed to the channel.
        /// </summary>
        bool SendMessage(byte[] stream);
        /// <summary>
        /// Sends cmd and returns the reply bytes.
        /// </summary>
        byte[] Read(byte[] cmd);

        event EventHandler<CommArges> MessageReceived;
    }
}
