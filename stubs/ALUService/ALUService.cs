// Stand-in for ALU's service, a separate program of the product that is not part of this project.
// It serves the pipe ALUServicePipe through AppModule's ServerPipeConnection, one client at a time:
// it reads one request, appends it with the time to the log file, answers with the request's own
// text and lets the client go.  Usage: ALUService.exe logFile
using System;
using System.IO;
using AppModule.NamedPipes;

namespace ALUService
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string log = args.Length > 0 ? args[0] : "ALUService.log";
            using (ServerPipeConnection pipe = new ServerPipeConnection("ALUServicePipe", 512, 512, 4096, false))
            {
                while (true)
                {
                    pipe.Connect();
                    try
                    {
                        string request = pipe.Read();
                        File.AppendAllText(log, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + request + Environment.NewLine);
                        pipe.Write(request);
                    }
                    catch (NamedPipeIOException e)
                    {
                        Console.Error.WriteLine(e.Message);
                    }
                    pipe.Disconnect();
                }
            }
        }
    }
}
