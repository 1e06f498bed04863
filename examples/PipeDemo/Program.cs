/*
 * Runs a named-pipe server and client in one process, sends one ASCII line each way with pauses in
 * between, closes both channels, then prints a BaseResponse as JSON. Open builds each channel from
 * a PipeProperty through the factory, attaches a console printer to MessageReceived, and throws
 * with the channel's Error when Initialization fails. The server is opened first, so it is already
 * up before the client opens.
 */
using System;
using System.Text;
using System.Threading;
using JALRERIX.BMData.Model;
using JALRERIX.CF;
using Newtonsoft.Json;

namespace PipeDemo
{
    /// <summary>
    /// A pipe server and client from CommSimpleFactory exchange a line each way; then a
    /// BaseResponse is printed as JSON.
    /// </summary>
    public static class Program
    {
        private static IProtocolComm Open(bool isServer, string pipeName)
        {
            var info = new PipeProperty(isServer) { serverName = ".", pipeName = pipeName };
            IProtocolComm comm = CommSimpleFactory.CreateComm(info);
            comm.PortInfo = info;
            comm.MessageReceived += (s, e) =>
                Console.WriteLine($"{comm.CommType.GetDescription()} received: {Encoding.ASCII.GetString(e.Stream)}");
            if (!comm.Initialization())
            {
                throw new InvalidOperationException(comm.Error);
            }
            return comm;
        }

        public static void Main()
        {
            // The process id keeps the pipe name apart from other runs of this demo on the same
            // machine.
            string pipeName = "JALRERIX-demo-" + Environment.ProcessId;
            IProtocolComm server = Open(true, pipeName);
            IProtocolComm client = Open(false, pipeName);
            // The sleeps give the client time to connect and give each message time to reach the
            // other side's handler before the next step.
            Thread.Sleep(200);

            client.SendMessage(Encoding.ASCII.GetBytes("hello from the client"));
            Thread.Sleep(300);
            server.SendMessage(Encoding.ASCII.GetBytes("hello from the server"));
            Thread.Sleep(300);

            client.UnInitialization();
            server.UnInitialization();

            var response = new BaseResponse { ResponseCode = (int)ResponseCodes.SUCCESS, Result = 1, ResultText = "ok" };
            Console.WriteLine(JsonConvert.SerializeObject(response));
        }
    }
}
