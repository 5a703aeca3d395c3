/*
 * Requests a token by posting a fixed type field as form values to the configured service URL,
 * then reads the token member from the JSON reply and returns it.
 */
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Collections.Specialized;
using System.Web.Script.Serialization;
using System.Diagnostics;

namespace Fenletor.CalvaZa.Core.Service.Token
{
    public class ServiceToken
    {
        public static string GetToken()
        {
            Trace.WriteLine("Trying to get the token...", "INFO");
            var token = "";
            using (var net = new WebClient())
            {
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("type", "FENLETOR_CALVAZA");
                // No exception is caught, so a WebException from the request propagates to the
                // caller.
                byte[] responsebytes = net.UploadValues(Properties.Settings.Default.ServiceTokenUrl, parameters);
                // Decodes the reply bytes with the machine's default encoding.
                string responsebody = Encoding.Default.GetString(responsebytes);

                JavaScriptSerializer serializer = new JavaScriptSerializer();

                Dictionary<string, object> reply = serializer.DeserializeObject(responsebody) as Dictionary<string, object>;
                // A reply that is empty or not a JSON object returns the empty string. A reply
                // object without a "token" key throws KeyNotFoundException, and a non-string token
                // value yields null.
                if (reply != null && reply.Count > 0)
                {
                    token = reply["token"] as string;
                }

                Trace.WriteLine("Token created", "INFO");
            }
                
            return token;
        }
    }
}
