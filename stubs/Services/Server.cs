// Stand-in for the maker's token service and error service (the servers behind ServiceToken and
// ServiceError), both on this machine:
//   Services.exe [port, 8088] [folder of the reports, "Reports"]
// POST /token/token/create answers {"token":"..."}. POST /error/error/create (multipart/form-data)
// keeps the report's fields in <folder>/<id>/form.txt (lines name=value, the value escaped as in a URL)
// and its file beside them, and answers {"id":<id>}; ids go on from the reports already in the folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Services
{
    public class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        public Server(int port, string folder)
        {
            this.folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(this.folder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Console.WriteLine("Token and error services on http://127.0.0.1:" + port + "/, reports kept in " + this.folder);
        }

        static void Main(string[] args)
        {
            new Server(args.Length > 0 ? int.Parse(args[0]) : 8088, args.Length > 1 ? args[1] : "Reports");
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine(context.Request.Url.AbsolutePath + ": " + e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            object answer = null;
            if (context.Request.HttpMethod == "POST" && path == "/token/token/create")
                answer = new Dictionary<string, object> { { "token", Guid.NewGuid().ToString("N") } };
            else if (context.Request.HttpMethod == "POST" && path == "/error/error/create")
                answer = new Dictionary<string, object> { { "id", KeepReport(context.Request) } };
            string json = answer == null ? "" : new JavaScriptSerializer().Serialize(answer);
            Console.WriteLine(context.Request.HttpMethod + " " + path + " -> " + (answer == null ? "404" : json));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            byte[] body = Encoding.UTF8.GetBytes(json);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Splits the multipart body by its boundary; Latin-1 keeps every byte of the file as one char.
        /// </summary>
        private int KeepReport(HttpListenerRequest request)
        {
            Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, latin1))
                body = reader.ReadToEnd();
            string boundary = "--" + request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + 9).Trim('"');
            int id;
            lock (listener)
            {
                id = Directory.GetDirectories(folder).Length + 1;
                Directory.CreateDirectory(Path.Combine(folder, id.ToString()));
            }
            StringBuilder form = new StringBuilder();
            foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int headersEnd = part.IndexOf("\r\n\r\n");
                if (headersEnd < 0)
                    continue;
                string headers = part.Substring(0, headersEnd);
                string content = part.Substring(headersEnd + 4, part.Length - headersEnd - 6);
                string name = Between(headers, "name=\"");
                string fileName = Between(headers, "filename=\"");
                if (fileName == null)
                    form.Append(name + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(latin1.GetBytes(content))) + "\n");
                else
                    File.WriteAllBytes(Path.Combine(folder, id.ToString(), Path.GetFileName(fileName)), latin1.GetBytes(content));
            }
            File.WriteAllText(Path.Combine(folder, id.ToString(), "form.txt"), form.ToString());
            return id;
        }

        private static string Between(string text, string start)
        {
            int i = text.IndexOf(start);
            return i < 0 ? null : text.Substring(i + start.Length, text.IndexOf('"', i + start.Length) - i - start.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
