using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace Fenletor.CalvaZa.Core.Service.Error
{
    /// <summary>
    /// Sends a problem report to the remote error service with one blocking HTTP call.
    /// </summary>
    public class ServiceError
    {
        /// <summary>
        /// Posts the form, and with logs the archive, as multipart/form-data. Returns the "id" of
        /// the reply, or -1 when the reply has no integer "id". Network and HTTP errors from
        /// UploadData are not caught here and reach the caller.
        /// </summary>
        public static int CreateError(string archivePath, bool withLogs, NameValueCollection form)
        {
            Trace.WriteLine("Trying to send the error...", "INFO");
            string boundary = "----" + Guid.NewGuid().ToString("N");
            byte[] responsebytes;
            using (var net = new WebClient())
            using (var body = new MemoryStream())
            {
                foreach (string key in form.AllKeys)
                {
                    Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + key + "\"\r\n\r\n" + form[key] + "\r\n");
                }
                if (withLogs)
                {
                    Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(archivePath) + "\"\r\nContent-Type: application/zip\r\n\r\n");
                    byte[] archive = File.ReadAllBytes(archivePath);
                    body.Write(archive, 0, archive.Length);
                    Write(body, "\r\n");
                }
                Write(body, "--" + boundary + "--\r\n");
                net.Headers.Add(HttpRequestHeader.ContentType, "multipart/form-data; boundary=" + boundary);
                responsebytes = net.UploadData(Properties.Settings.Default.ServiceErrorUrl, body.ToArray());
            }

            Dictionary<string, object> reply = new JavaScriptSerializer().DeserializeObject(Encoding.UTF8.GetString(responsebytes)) as Dictionary<string, object>;
            object id;
            if (reply != null && reply.TryGetValue("id", out id) && id is int)
            {
                Trace.WriteLine("Error created", "INFO");
                return (int)id;
            }
            return -1;
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
