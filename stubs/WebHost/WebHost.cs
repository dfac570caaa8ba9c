// Stand-in for the IIS web server: an HttpListener on 127.0.0.1 hands each request to ASP.NET (ApplicationHost + HttpRuntime.ProcessRequest).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    public static class Program
    {
        /// <summary>WebHost.exe SITE_FOLDER PORT: serves the site at http://127.0.0.1:PORT/ until killed.</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: WebHost.exe SITE_FOLDER PORT");
                return 2;
            }
            string site = Path.GetFullPath(args[0]);
            int port = int.Parse(args[1]);
            // ASP.NET loads the host's type from the site's bin folder.
            string self = typeof(Program).Assembly.Location;
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            string copy = Path.Combine(site, "bin", Path.GetFileName(self));
            if (!string.Equals(Path.GetFullPath(self), copy))
                File.Copy(self, copy, true);
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Serving " + site + " on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(host, context));
            }
        }

        private static void Serve(Host host, HttpListenerContext context)
        {
            try
            {
                HttpListenerRequest request = context.Request;
                RequestData data = new RequestData
                {
                    Verb = request.HttpMethod,
                    Path = request.Url.AbsolutePath,
                    Query = request.Url.Query.TrimStart('?'),
                    RemoteAddress = request.RemoteEndPoint.Address.ToString(),
                    LocalPort = request.LocalEndPoint.Port,
                    Headers = new List<string[]>()
                };
                foreach (string name in request.Headers.AllKeys)
                    data.Headers.Add(new[] { name, request.Headers[name] });
                using (MemoryStream body = new MemoryStream())
                {
                    request.InputStream.CopyTo(body);
                    data.Body = body.ToArray();
                }
                ResponseData result = host.Process(data);
                HttpListenerResponse response = context.Response;
                response.StatusCode = result.Status;
                foreach (string[] header in result.Headers)
                {
                    if (header[0].Equals("Content-Length", StringComparison.OrdinalIgnoreCase) || header[0].Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase)
                        || header[0].Equals("Connection", StringComparison.OrdinalIgnoreCase) || header[0].Equals("Keep-Alive", StringComparison.OrdinalIgnoreCase))
                        continue;
                    response.Headers.Add(header[0], header[1]);
                }
                response.ContentLength64 = result.Body.Length;
                response.OutputStream.Write(result.Body, 0, result.Body.Length);
                response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { context.Response.Abort(); } catch { }
            }
        }
    }

    [Serializable]
    public class RequestData
    {
        public string Verb, Path, Query, RemoteAddress;
        public int LocalPort;
        public List<string[]> Headers;
        public byte[] Body;
    }

    [Serializable]
    public class ResponseData
    {
        public int Status = 200;
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    /// <summary>Lives in the site's application domain and runs each request there.</summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }

        public ResponseData Process(RequestData data)
        {
            Worker worker = new Worker(data);
            HttpRuntime.ProcessRequest(worker);
            worker.Done.WaitOne();
            worker.Response.Body = worker.Output.ToArray();
            return worker.Response;
        }
    }

    internal class Worker : SimpleWorkerRequest
    {
        private readonly RequestData _data;
        public readonly ResponseData Response = new ResponseData();
        public readonly MemoryStream Output = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public Worker(RequestData data) : base(data.Path.TrimStart('/'), data.Query, TextWriter.Null) { _data = data; }

        public override string GetUriPath() { return _data.Path; }
        public override string GetQueryString() { return _data.Query; }
        public override string GetFilePath() { return _data.Path; }
        public override string GetPathInfo() { return ""; }
        public override string GetFilePathTranslated() { return Path.Combine(HttpRuntime.AppDomainAppPath, _data.Path.TrimStart('/')); }
        public override string GetRawUrl() { return _data.Query.Length > 0 ? _data.Path + "?" + _data.Query : _data.Path; }
        public override string GetHttpVerbName() { return _data.Verb; }
        public override string GetRemoteAddress() { return _data.RemoteAddress; }
        public override int GetLocalPort() { return _data.LocalPort; }
        public override string GetServerName() { return "127.0.0.1"; }
        public override byte[] GetPreloadedEntityBody() { return _data.Body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override string GetKnownRequestHeader(int index)
        {
            return Header(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name) { return Header(name); }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> unknown = new List<string[]>();
            foreach (string[] h in _data.Headers)
                if (GetKnownRequestHeaderIndex(h[0]) < 0)
                    unknown.Add(h);
            return unknown.ToArray();
        }

        private string Header(string name)
        {
            foreach (string[] h in _data.Headers)
                if (h[0].Equals(name, StringComparison.OrdinalIgnoreCase))
                    return h[1];
            return null;
        }

        public override void SendStatus(int statusCode, string statusDescription) { Response.Status = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { Response.Headers.Add(new[] { GetKnownResponseHeaderName(index), value }); }
        public override void SendUnknownResponseHeader(string name, string value) { Response.Headers.Add(new[] { name, value }); }
        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                byte[] buffer = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(buffer, 0, buffer.Length);
                Output.Write(buffer, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { Done.Set(); }
    }
}
