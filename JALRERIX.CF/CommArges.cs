/*
 * Carries one received message to event subscribers: the raw bytes and, optionally, the object
 * that received them. Both values can also be replaced after construction.
 */
using System;

namespace JALRERIX.CF
{
    /// <summary>
    /// 通讯回调函数
    /// </summary>
    public class CommArges : EventArgs
    {
        /// <summary>
        /// socketSource defaults to null; the pipe channels pass themselves here.
        /// </summary>
        public CommArges(byte[] stream, object socketSource = null)
        {
            Stream = stream;
            SocketSource = socketSource;
        }

        private byte[] _stream;
        public byte[] Stream
        {
            get { return _stream; }

            set { _stream = value; }
        }
        private object _socketSource;
        public object SocketSource
        {
            get
            {
                return _socketSource;
            }

            set
            {
                _socketSource = value;
            }
        }
    }
}
