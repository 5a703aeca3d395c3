/*
 * Sends a complete error report to a local HTTP server on a free loopback port. It requests a
 * token, builds the form the report posts (a type, the token encrypted with AES and a
 * description), zips a log folder, and reports twice: once with the archive and once without. Both
 * service URLs must point at the server before the first call, and both calls run while the server
 * is open. The test then reads back what the server kept under Received/1.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;
using Fenletor.CalvaZa.Core;
using Fenletor.CalvaZa.Core.Properties;
using Fenletor.CalvaZa.Core.Service.Error;
using Fenletor.CalvaZa.Core.Service.Token;
using Fenletor.CalvaZa.Core.Utils.Cryptography;

namespace Fenletor.CalvaZa.Tests
{
    /// <summary>
    /// Job 16: what ReportDialog sends, step by step, to the stand-in of the token and error services.
    /// </summary>
    public class ReportTests
    {
        [Fact]
        public void ReportWithTokenFormAndLogArchiveGetsAnId()
        {
            // A unique folder keeps runs apart; the delete at the end is skipped when an assertion
            // throws.
            string folder = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Report"));
            File.WriteAllText(Path.Combine(folder, "Report", "Timecoder.log"), "Add-in started.");
            File.WriteAllText(Path.Combine(folder, "Report", "ffmpeg.log"), "ffmpeg output");
            // Binding port 0 makes the system choose a free port, and stopping the listener frees
            // that port so the server can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Settings.Default["ServiceTokenUrl"] = "http://127.0.0.1:" + port + "/token/token/create";
            Settings.Default["ServiceErrorUrl"] = "http://127.0.0.1:" + port + "/error/error/create";

            using (new Services.Server(port, Path.Combine(folder, "Received")))
            {
                string token = ServiceToken.GetToken();
                Assert.NotEqual("", token);
                NameValueCollection form = new NameValueCollection();
                form.Add("type", "FENLETOR_CALVAZA");
                form.Add("encryptedToken", AesUtil.Encrypt(token, Messages.CryptographyKey, Messages.CryptographyIV));
                form.Add("description", "The export stops\nat slide 2 é");
                string zip = Path.Combine(folder, "logFile.zip");
                Tools.CompressDirectory(new DirectoryInfo(Path.Combine(folder, "Report")), zip);

                // The returned ids count up from 1. The second call passes an empty path and
                // false, so no archive is expected under Received/2.
                Assert.Equal(1, ServiceError.CreateError(zip, true, form));
                Assert.Equal(2, ServiceError.CreateError("", false, form));

                string kept = Path.Combine(folder, "Received", "1");
                // Each line is key=value with a percent-escaped value. The key is the text before
                // the first '=', and the value is everything after that '=', so '=' padding in the
                // encrypted token stays whole; for example "a%0Ab" becomes "a", a line break, then
                // "b".
                var received = File.ReadAllLines(Path.Combine(kept, "form.txt")).ToDictionary(l => l.Split('=')[0], l => Uri.UnescapeDataString(l.Substring(l.IndexOf('=') + 1)));
                Assert.Equal(token, AesUtil.Decrypt(received["encryptedToken"], Messages.CryptographyKey, Messages.CryptographyIV));
                Assert.Equal("The export stops\nat slide 2 é", received["description"]);
                ZipFile.ExtractToDirectory(Path.Combine(kept, "logFile.zip"), Path.Combine(folder, "Unzipped"));
                Assert.Equal("Add-in started.", File.ReadAllText(Path.Combine(folder, "Unzipped", "Timecoder.log")));
                Assert.Equal("ffmpeg output", File.ReadAllText(Path.Combine(folder, "Unzipped", "ffmpeg.log")));
                Assert.False(File.Exists(Path.Combine(folder, "Received", "2", "logFile.zip")));
            }
            Directory.Delete(folder, true);
        }
    }
}
