using System;
using System.Text;
using System.IO;
using System.IO.Pipes;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Principal;


namespace JALRERIX.CF
{
    /// <summary>
    /// 管道通讯服务端
    /// </summary>
    public class PipeServer : IProtocolComm
    {
        private NamedPipeServerStream _pipeServer = null;
        private StreamReader _sr = null;
        private StreamWriter _sw = null;
        private bool _isQuit = false;
        private bool _isWait = false;
        Thread revThread;
        Thread _waitThread;
        List<Byte> _result = new List<byte>();
        private object lockObj = new object();

        /// <summary>
        /// Static and shared by every PipeServer instance, created once in the static constructor.
        /// </summary>
        private static Dictionary<String, NamedPipeServerStream> _namedPipeServerStreamDic;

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
        static PipeServer()
        {
            _namedPipeServerStreamDic = new Dictionary<string, NamedPipeServerStream>();
        }
        public PipeServer()
        {
            CommType = CommType.PipeServer;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool Initialization()
        {
            try
            {
                var info = (PipeProperty)PortInfo;
                _isQuit = false;
                // Waiting for a client blocks, so it runs on its own thread; Initialization
                // returns true and reports online before any client has connected, and the wait
                // thread takes that back if the pipe cannot be made.
                IsCommOnline = true;
                _waitThread = new Thread(waitConnect);
                _waitThread.IsBackground = true;
                _waitThread.Name = "PipeServer";
                _waitThread.Start();
                return true;
            }
            catch (Exception ex)
            {
                var info = (PipeProperty)PortInfo;
                _error = $"{Thread.CurrentThread.Name}：{CommType.PipeServer.GetDescription()}打开失败,{info.ToString()},{ex.Message}";
                Log.NLogError(_error);
                Log.Dispose();
                this.DisposeReadThread();
                return false;
            }
        }

        /// <summary>
        /// 连接
        /// </summary>
        private void waitConnect()
        {
            var info = (PipeProperty)PortInfo;
            Log.NLogDebug("初始化PipeServer");
            // maxNumberOfServerInstances is 1, so a second server with the same pipe name on this
            // machine fails to construct while this one exists; the failure is kept in Error and
            // the channel goes offline. No pipe is made while close runs (it holds lockObj) or
            // after it.
            if (!Monitor.TryEnter(lockObj))
                return;
            try
            {
                if (_isQuit)
                    return;
                _pipeServer = new NamedPipeServerStream(info.pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            }
            catch (Exception ex)
            {
                _error = $"{Thread.CurrentThread.Name}：{CommType.PipeServer.GetDescription()}打开失败,{info.ToString()},{ex.Message}";
                Log.NLogError(_error);
                IsCommOnline = false;
                return;
            }
            finally
            {
                Monitor.Exit(lockObj);
            }
            //等待连接
            Log.NLogDebug($"等待连接..");
            // Blocks the wait thread until one client connects; only that single client is served.
            try
            {
                _pipeServer.WaitForConnection();
            }
            catch (Exception) when (_isQuit)
            {
                //关闭时释放管道，WaitForConnection 抛出异常，结束等待
                return;
            }
            Log.NLogDebug($"连接成功");
            revThread = new Thread(recv);
            revThread.Name = "PipeServer接收";
            revThread.IsBackground = true;
            revThread.Start();
        }
        /// <summary>
        /// 监听
        /// </summary>
        private void recv()
        {
            try
            {
                // The writer is created only after a client connects, so SendMessage before that
                // throws on a null _sw and returns false.
                _sw = new StreamWriter(_pipeServer);
                _sr = new StreamReader(_pipeServer);
                while (true)
                {
                    if (_isQuit)
                        break;
                    // Returns null when the client disconnects: the pipe is released and the
                    // server listens for the next client. A close running at the same time
                    // (holding lockObj) releases the pipe itself, and this thread ends.
                    var result = _sr.ReadLine();
                    if (result == null)
                    {
                        if (!Monitor.TryEnter(lockObj))
                            break;
                        try
                        {
                            if (_isQuit)
                                break;
                            this.DisposeReadThread();
                        }
                        finally
                        {
                            Monitor.Exit(lockObj);
                        }
                        waitConnect();
                        break;
                    }
                    if (!String.IsNullOrEmpty(result))
                    {
                        // The text goes back to bytes with the encoding SendMessage decodes with.
                        byte[] rec = Encoding.Default.GetBytes(result);
                        _result.AddRange(rec);
                        // Handlers run on pool threads, so events for successive lines may be
                        // delivered out of order.
                        Task.Run(() => _messageReceived?.Invoke(this, new CommArges(rec, this)));
                    }
                    Thread.Sleep(50);
                }
            }
            catch (ObjectDisposedException)
            {
                //强制关闭一个正在等待连接的进程会报异常，被忽略异常处理
                //_isQuit == false 重新监听连接
                if (!_isQuit)
                {
                    // Re-listening runs on this reader thread and builds a new pipe instance,
                    // which then starts yet another reader thread.
                    waitConnect();
                }
            }
            catch (Exception ex)
            {
                if (!_isQuit)
                {
                    Log.NLogError($"{CommType.PipeServer.GetDescription()},接收数据错误,{ex.Message}");
                    close();
                }
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void close()
        {
            Log.NLogDebug($"{CommType.PipeServer.GetDescription()},正在尝试关闭连接..");
            lock (lockObj)
            {
                // _isQuit is set first so exceptions raised by disposing the streams are taken as
                // shutdown rather than a fault to retry or log.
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
        /// <summary>
        /// 释放管道，使阻塞在等待连接或读取上的线程退出，并等待线程结束
        /// </summary>
        private void DisposeReadThread()
        {
            // 写入流先写出并释放（随之关闭管道），再释放管道
            _sw?.Dispose();
            _sw = null;
            _pipeServer?.Dispose();
            foreach (Thread thread in new[] { _waitThread, revThread })
            {
                if (thread != null && thread != Thread.CurrentThread)
                {
                    thread.Join(1000);
                }
            }
        }
        /// <summary>
        /// 发送请求获取返回
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public byte[] Read(byte[] cmd)
        {
            _result = new List<byte>();
            try
            {
                SendMessage(cmd);
                Thread.Sleep(100);
                return _result.ToArray();
            }
            catch (Exception ex)
            {
                Log.NLogDebug($"{CommType.GetDescription()},发送数据错误,{ex.Message}");
                return null;
            }
        }
        /// <summary>
        /// 关闭通讯
        /// </summary>
        /// <returns></returns>
        public bool UnInitialization()
        {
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
                // Default code page decoding pairs with the reader side, which encodes the line
                // back to bytes with the same encoding.
                var str = System.Text.Encoding.Default.GetString(stream);
                _sw.WriteLine(str);
                _sw.Flush();
                Log.NLogDebug(CommType.PipeServer.GetDescription() + " -->>" + str);
                return true;
            }
            catch (Exception ex)
            {
                String err = $"{_pipeServer?.ToString()}发送数据异常，原因：{ex}";
                Log.NLogDebug(err);
                return false;
            }
        }
    }
}
