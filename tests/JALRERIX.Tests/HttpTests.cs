/*
 * Runs an HttpListener on a free loopback port as the server for the Http channel; it is built
 * fresh for each test and closed in Dispose. The listener echoes the method and the request body
 * as "METHOD:body", so a test can tell that both the verb and the payload arrived, and the path
 * /missing answers 404. Open builds a channel for one path and verb and requires Initialization to
 * succeed.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using JALRERIX.CF;
using Xunit;

namespace JALRERIX.Tests
{
    /// <summary>
    /// The server is an HttpListener on loopback that answers "METHOD:body", or 404 under /missing.
    /// </summary>
    public class HttpTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _url;

        public HttpTests()
        {
            _url = $"http://127.0.0.1:{SocketTests.FreePort()}/";
            _listener.Prefixes.Add(_url);
            _listener.Start();
            // Requests are served one at a time on a pool thread, and the loop stops once
            // IsListening turns false.
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context = await _listener.GetContextAsync();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                    byte[] answer = Encoding.UTF8.GetBytes($"{context.Request.HttpMethod}:{body}");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private IProtocolComm Open(string path, RequestMethod method)
        {
            var info = new HttpProperty { URL = _url + path, requestMethod = method };
            IProtocolComm comm = CommSimpleFactory.CreateComm(info);
            comm.PortInfo = info;
            Assert.True(comm.Initialization());
            return comm;
        }

        [Fact]
        public void PostAndGetReachTheServer()
        {
            IProtocolComm post = Open("api", RequestMethod.POST);
            Assert.True(post.IsCommOnline);
            Assert.Equal("POST:{\"a\":1}", Encoding.UTF8.GetString(post.Read(Encoding.UTF8.GetBytes("{\"a\":1}"))));

            byte[] received = null;
            post.MessageReceived += (s, e) => received = e.Stream;
            // received is checked at once with no wait, so the test expects SendMessage to raise
            // MessageReceived with the reply before it returns.
            Assert.True(post.SendMessage(Encoding.UTF8.GetBytes("sent")));
            Assert.Equal("POST:sent", Encoding.UTF8.GetString(received));

            // The expected "GET:" shows that the GET channel does not send the bytes given to Read
            // as a body.
            Assert.Equal("GET:", Encoding.UTF8.GetString(Open("api", RequestMethod.GET).Read(Encoding.UTF8.GetBytes("ignored"))));
            Assert.True(post.UnInitialization());
            Assert.False(post.IsCommOnline);
        }

        [Fact]
        public void NotFoundGivesNullAndError()
        {
            IProtocolComm comm = Open("missing", RequestMethod.POST);
            // A 404 must give a null Read result and an Error that names the status, and
            // SendMessage must then return false.
            Assert.Null(comm.Read(Encoding.UTF8.GetBytes("x")));
            Assert.Contains("404", comm.Error);
            Assert.False(comm.SendMessage(Encoding.UTF8.GetBytes("x")));
        }
    }
}
