/*
 * Builds one HttpWebRequest per call from EndPoint plus an optional suffix, sends PostData as a
 * UTF-8 JSON body for POST and PUT, and returns the response body as text. The status code and
 * description land in fields that the caller reads after the call, and they keep the previous
 * call's values when a call throws.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace DalveLor
{
    /// <summary>
    /// Calls the remote server. An HTTP error status does not throw: statusCode and
    /// statusMessage tell the caller, and the body is returned as on success.
    /// </summary>
    public class RestClient
    {
        public string EndPoint { get; set; }
        public HttpVerb Method { get; set; }
        public string PostData { get; set; }
        public int statusCode;
        public string statusMessage;

        public RestClient()
        {
            Method = HttpVerb.GET;
            PostData = "";
        }

        public string MakeRequest()
        {
            return MakeRequest("");
        }

        public string MakeRequest(string parameters)
        {
            // The suffix is appended as is, so it must carry its own separator and encoding.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);
            request.Method = Method.ToString();
            request.ContentType = "application/json";
            if (Method == HttpVerb.POST || Method == HttpVerb.PUT)
            {
                byte[] body = Encoding.UTF8.GetBytes(PostData ?? "");
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                // Protocol errors such as 404 or 500 carry a response, which is then read like a
                // success. Timeouts and connection failures have none and are rethrown.
                response = ex.Response as HttpWebResponse;
                if (response == null) throw;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                statusCode = (int)response.StatusCode;
                statusMessage = response.StatusDescription;
                return reader.ReadToEnd();
            }
        }
    }
}
