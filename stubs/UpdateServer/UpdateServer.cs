// Stand-in for the update server: serves a content folder over HTTP on 127.0.0.1:<port>.
//   /ServerInfo/<LANG>/<Model>/<Model>_<OS>_<LANG>.xml  the catalog of a model, with "ALURC: 0";
//       where the content folder holds <catalog>.rseq instead, "ALURC: 302" and "RSEQ: <its text>"
//       send the client on to the servers that the digits name
//   /GDFiles/<path>?SN=...&VER=...                       a package
// Anything else is 404.  Usage: UpdateServer.exe [port [contentFolder]] (8089, ./content).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public sealed class UpdateServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string content;

        public UpdateServer(int port, string contentFolder)
        {
            content = Path.GetFullPath(contentFolder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                string file = Path.GetFullPath(Path.Combine(content, path));
                bool catalog = path.StartsWith("ServerInfo/", StringComparison.Ordinal);
                if (!file.StartsWith(content + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !(catalog || path.StartsWith("GDFiles/", StringComparison.Ordinal)))
                {
                    response.StatusCode = 404;
                }
                else if (catalog && File.Exists(file + ".rseq"))
                {
                    response.Headers["ALURC"] = "302";
                    response.Headers["RSEQ"] = File.ReadAllText(file + ".rseq").Trim();
                }
                else if (File.Exists(file))
                {
                    if (catalog)
                        response.Headers["ALURC"] = "0";
                    byte[] body = File.ReadAllBytes(file);
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
                Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.Url.PathAndQuery, response.StatusCode);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "content");
            using (new UpdateServer(port, folder))
            {
                Console.WriteLine("Update server on http://127.0.0.1:{0}/ serving {1}", port, folder);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
