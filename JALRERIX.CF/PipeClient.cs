/*
 * Connects to a named pipe server as a line-based text channel and turns each received line back
 * into bytes for subscribers. Initialization connects synchronously, then starts a background
 * thread running recv, which blocks on ReadLine, appends the bytes to _result and raises
 * MessageReceived on a pool task. SendMessage writes one line per call. Read replaces _result with
 * a new list, sends, waits, and returns what the reader thread collected meanwhile. close is
 * reached from UnInitialization, from recv when the stream ends, or on a read error; it sets
 * _isQuit and releases the pipe and both streams under lockObj.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace JALRERIX.CF
{
    /// <summary>
    /// 管道通讯客户端
    /// </summary>
    class PipeClient : IProtocolComm
    {
        private NamedPipeClientStream _pipeClient = null;
        private StreamWriter _sw = null;
        private StreamReader _sr= null;
        Thread revThread = null;
        List<byte> _result = new List<byte>();
        /// <summary>
        /// Set by close; recv checks it on each loop pass and in its catch, to tell a requested
        /// shutdown from a failure.
        /// </summary>
        bool _isQuit = false;
        /// <summary>
        /// Lets only one close run at a time when recv and UnInitialization both reach it.
        /// </summary>
        private object lockObj = new object();
        private event EventHandler<CommArges> _messageReceived;
        public event EventHandler<CommArges> MessageReceived
        {
            add { this._messageReceived += value; }
            remove { this._messageReceived -= value; }
        }
        private String _error;
        public string Error
        {
            get { return _error; }
            private set { _error = value; }
        }

        private bool _isCommOnline = false;
        public bool IsCommOnline
        {
            get { return _isCommOnline; }
            private set { _isCommOnline = value; }
        }

        private CommType _commType;
        public CommType CommType
        {
            get { return _commType; }
            private set { _commType = value; }
        }

        private CommunicationProperty _portInfo;
        public CommunicationProperty PortInfo
        {
            get
            {
                return _portInfo;
            }

            set
            {
                _portInfo = value;
            }
        }
        public PipeClient()
        {
            CommType = CommType.PipeClient;
        }
        /// <summary>
        /// 初始化通讯
        /// </summary>
        /// <returns></returns>
        public bool Initialization()
        {
            try
            {
                // PortInfo must be set to a PipeProperty before this call.
                var info = (PipeProperty)PortInfo;
                _isQuit = false;
                _pipeClient = new NamedPipeClientStream(info.serverName, info.pipeName, PipeDirection.InOut, PipeOptions.None,
                                             TokenImpersonationLevel.Impersonation);
                // Connect with no timeout blocks the calling thread until a server with this pipe
                // name accepts the connection.
                _pipeClient.Connect();
                _sw = new StreamWriter(_pipeClient);
                _sr = new StreamReader(_pipeClient);
                // The reader starts only after both streams exist, because recv uses _sr right
                // away.
                revThread = new Thread(recv);
                revThread.IsBackground = true;
                revThread.Name = "PipeClient接收";
                revThread.Start();
                IsCommOnline = true;
                return true;
            }
            catch (Exception ex)
            {
                var info = (PipeProperty)PortInfo;
                Error = $"{Thread.CurrentThread.Name}：{CommType.PipeClient.GetDescription()}打开失败,{info.ToString()},{ex.Message}";
                Log.NLogError(Error);
                Log.Dispose();
                // Releases whatever was created before the failure, such as a pipe that was built
                // but never connected.
                this.DisposeReadThread();
                return false;
            }
        }
        /// <summary>
        /// 监听服务端返回
        /// </summary>
        private void recv()
        {
            try
            {
              
                while (true)
                {
                    if (_isQuit)
                    {
                        break;
                    }

                    // ReadLine blocks until a full line arrives and returns null once the server
                    // closes its end, which closes the channel; empty lines raise no event.
                    var result = _sr.ReadLine();
                    if (result == null)
                    {
                        close();
                        break;
                    }
                    if (!String.IsNullOrEmpty(result))
                    {
                        // The text goes back to bytes with the encoding SendMessage decodes with.
                        byte[] rec = Encoding.Default.GetBytes(result);
                        _result.AddRange(rec);
                        // Handlers run on pool tasks, so a slow handler does not hold up the
                        // reader, and events may run concurrently or out of order.
                        Task.Run(() => _messageReceived?.Invoke(this, new CommArges(rec, this)));
                    }
                    // The 50 ms pause after each line limits delivery to about 20 lines a second,
                    // even when lines are already buffered.
                    Thread.Sleep(50);
                }
            }
            catch (ObjectDisposedException)
            {
               
            }
            catch (Exception ex)
            {
                // An exception after _isQuit is set comes from close releasing the pipe under the
                // blocked read, so it is not logged.
                if (!_isQuit)
                {
                    Log.NLogError($"{CommType.GetDescription()},接收数据错误,{ex.Message}");
                    close();
                }
            }
        }
        /// <summary>
        /// 关闭通讯
        /// </summary>
        /// <returns></returns>
        public bool UnInitialization()
        {
            // Reports true in every case; close does no cleanup if no pipe was ever created.
            close();
            return true;
        }
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool SendMessage(byte[] stream)
        {
            try
            {
                // The bytes are decoded with the machine's default code page, and the reader side
                // encodes the line back to bytes with the same encoding.
                var str = System.Text.Encoding.Default.GetString(stream);
                // WriteLine adds the newline that the peer's ReadLine splits on, so a payload that
                // contains a newline arrives as several messages.
                _sw.WriteLine(str);
                _sw.Flush();
                // This wait plus the one in Read makes each Read take at least 200 ms.
                Thread.Sleep(100);
                return true;
            }
            catch (Exception ex)
            {
                String err = $"{_pipeClient?.ToString()}发送数据异常，原因：{ex}";
                Log.NLogDebug(err);
                return false;
            }
        }
        /// <summary>
        /// 发送请求数据，获取返回数据
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public byte[] Read(byte[] cmd)
        {
            // The reader thread adds what it receives to _result, so Read returns the bytes
            // collected into this fresh list after the wait.
            _result = new List<byte>();
            try
            {
                SendMessage(cmd);
                Thread.Sleep(100);
                // Only bytes that arrived within those waits are returned; an empty array means no
                // reply came in time.
                return _result.ToArray();
            }
            catch (Exception ex)
            {
                Log.NLogDebug($"{CommType.GetDescription()},发送数据错误,{ex.Message}");
                // null comes back only when an exception reaches this catch.
                return null;
            }
        }

        /// <summary>
        /// 释放管道，使阻塞在读取上的线程退出，并等待线程结束
        /// </summary>
        private void DisposeReadThread()
        {
            // 写入流先写出并释放（随之关闭管道），再释放管道
            _sw?.Dispose();
            _sw = null;
            _pipeClient?.Dispose();
            // Joining the current thread would block forever, so recv can call close on its own
            // thread. The 1 s limit keeps a stuck reader from holding close indefinitely.
            if (revThread != null && revThread != Thread.CurrentThread)
            {
                revThread.Join(1000);
            }
        }

        private void close()
        {
            Log.NLogDebug($"{CommType.GetDescription()},正在尝试关闭连接..");
            if(_pipeClient!=null)
            {
                lock (lockObj)
                {
                    // Set before the pipe is released, so that recv, woken by the release, takes
                    // the quiet exit paths.
                    _isQuit = true;
                    IsCommOnline = false;
                    this.DisposeReadThread();
                    if (_sw != null)
                    {
                        _sw.Dispose();
                        _sw = null;
                    }
                    if (_sr != null)
                    {
                        _sr.Dispose();
                        _sr = null;
                    }
                }
            }
        }
    }
}
